/*
 * Covers driving, resting, the rest screen's location box and stopping work, all from the logbook.
 * Each test checks the result on screen, in GARROTODriverDatabase rows, or in the DepotServer's
 * state file. xUnit builds the class once per fact, so each test gets its own DepotServer. The
 * constructor starts the phone against that server and runs StartWork before the test body, and
 * Dispose stops the server afterwards. The Current helper re-reads the event type of the driver's
 * current entry on each call, so WaitFor conditions see state changes as the app makes them.
 */
using System;
using System.IO;
using System.Linq;
using Android.Views;
using Android.Widget;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.CustomRenders;
using MelreNex.Tests.Droid;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;

namespace MelreNex.Tests.Jobs
{
    /// <summary>Drive, rest and stop work from the logbook screen on the stand-in device, against the depot stand-in.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class DriveRestStopTests : IDisposable
    {
        /// <summary>
        /// Classes in the DEPOT_SERVER_URL collection do not run in parallel under xUnit, so each
        /// test has this server to itself.
        /// </summary>
        readonly DepotServer depot = new DepotServer();

        public DriveRestStopTests()
        {
            // The phone must be started against this server before StartWork can act on it.
            StartPhone(depot);
            StartWork();
        }

        public void Dispose() => Stop(depot);

        /// <summary>
        /// This is a property rather than a stored value, so every read goes back to Main.Current's
        /// live driver state.
        /// </summary>
        static LogbookEventType Current => Main.Current.DriverState.CurrentEntry.EventType;

        [Fact]
        public void DriveStartsWithTheChosenVehicleAndStopsWithTheOdometerTyped()
        {
            // The position is set before tapping so the drive entry gets the address for these
            // coordinates, and the final assertion expects "Te Rapa, Hamilton".
            StandIn.DeviceState.SetPosition(-37.747, 175.2335);
            Tap(Resource.Id.driveStatusButton);
            WaitFor(() => Phone.Top is ChangeVehicleScreenActivity);
            Ui(() =>
            {
                var vehicle = Phone.Top.FindViewById<AutoCompleteTextView>(Resource.Id.vehicle_to_change);
                // This scans the adapter for the index whose item text is KFT501 and clicks that
                // row; First throws if the list has no such registration, so the test fails here.
                vehicle.PerformItemClick(Enumerable.Range(0, vehicle.Adapter.Count).First(i => vehicle.Adapter.GetItem(i).ToString() == "KFT501"));
            });
            // The change-vehicle screen is still open after one submit (see
            // ChangeVehicleMakesTheChosenVehicleCurrent), so the second submit is needed before
            // MainActivity returns.
            Submit<ChangeVehicleScreenActivity>();
            Submit<ChangeVehicleScreenActivity>();
            WaitFor(() => Phone.Top is MainActivity && Current == LogbookEventType.Drive);
            Assert.Equal("Driving", Phone.Top.FindViewById<TextView>(Resource.Id.statusTextView).Text);

            Tap(Resource.Id.driveStatusButton);
            // The test waits for the stop screen to prefill 182346 before overwriting it, so a
            // late prefill cannot replace the typed value.
            WaitFor(() => Phone.Top is LogbookStopDriveScreenActivity && Phone.Top.FindViewById<EditText>(Resource.Id.current_odo_value).Text == "182346");
            // 182420 is 74 above the prefill, and the last assertion expects this typed value, not
            // the prefilled one, as the current entry's Odo.
            Ui(() => Phone.Top.FindViewById<EditText>(Resource.Id.current_odo_value).Text = "182420");
            Submit<LogbookStopDriveScreenActivity>();
            // After driving stops, the current entry becomes Work.
            WaitFor(() => Phone.Top is MainActivity && Current == LogbookEventType.Work);

            // The saved drive row keeps both the registration picked on the vehicle screen and the
            // address from the position set at the start.
            Assert.Contains(GARROTODriverDatabase.GetAllItems<LogbookEntry>(), e => e.EventType == LogbookEventType.Drive && e.VehicleRego == "KFT501" && e.Address == "Te Rapa, Hamilton");
            Assert.Equal(182420.0, Main.Current.DriverState.CurrentEntry.Odo);
        }

        [Fact]
        public void ARestShorterThanTheBreakTurnsIntoWork()
        {
            Tap(Resource.Id.logbookTakeARestLinearLayout);
            Submit<LogbookStartRestScreenActivity>();
            WaitFor(() => Phone.Top is MainActivity && Main.Current.DriverState.IsResting);
            // The rest entry is captured before stopping so its Id and Order can be compared with
            // the rows written when the rest ends.
            var rest = Main.Current.DriverState.CurrentEntry;
            Assert.Equal(LogbookEventType.Rest, rest.EventType);

            Tap(Resource.Id.logbookTakeARestLinearLayout);
            Submit<LogbookStopRestScreenActivity>();
            WaitFor(() => Phone.Top is MainActivity && !Main.Current.DriverState.IsResting);

            var entries = GARROTODriverDatabase.GetAllItems<LogbookEntry>().ToList();
            // A rest stopped straight away is not deleted; its row gets a
            // RevisionSupersededTimeStamp.
            Assert.NotNull(entries.Single(e => e.Id == rest.Id).RevisionSupersededTimeStamp);
            // A Work row that points back through OriginalEntry takes its place, with an Order
            // different from the rest's.
            Assert.Contains(entries, e => e.OriginalEntry == rest.Id && e.EventType == LogbookEventType.Work && e.Order != rest.Order);
            Assert.Equal("Take a rest", Phone.Top.FindViewById<TextView>(Resource.Id.logbookTakeARestTextView).Text);
        }

        [Fact]
        public void ARestAsLongAsTheBreakStaysARest()
        {
            Tap(Resource.Id.logbookTakeARestLinearLayout);
            Submit<LogbookStartRestScreenActivity>();
            WaitFor(() => Phone.Top is MainActivity && Main.Current.DriverState.IsResting);
            var rest = Main.Current.DriverState.CurrentEntry;
            // Every entry of the period is moved 31 minutes into the past and saved, which keeps
            // their order and gaps while making the rest about 31 minutes old when it is stopped.
            foreach (var entry in Main.Current.DriverState.PeriodEntryList)
            {
                entry.EntryTimeStamp = entry.EntryTimeStamp.Value.AddMinutes(-31);
                GARROTODriverDatabase.SaveItem(entry);
            }

            Tap(Resource.Id.logbookTakeARestLinearLayout);
            Submit<LogbookStopRestScreenActivity>();
            WaitFor(() => Phone.Top is MainActivity && !Main.Current.DriverState.IsResting);

            var entries = GARROTODriverDatabase.GetAllItems<LogbookEntry>().ToList();
            // Unlike the short rest, this row is not superseded and no revision row refers to it.
            Assert.Null(entries.Single(e => e.Id == rest.Id).RevisionSupersededTimeStamp);
            Assert.DoesNotContain(entries, e => e.OriginalEntry == rest.Id);
        }

        /// <summary>
        /// This searches the whole location_dialog_holder subtree and returns the first view of
        /// type T in Descendants order, so the EditText and the Button each resolve to the first of
        /// their kind.
        /// </summary>
        static T InLocationDialog<T>() where T : View => View<ViewGroup>(Resource.Id.location_dialog_holder).Descendants().OfType<T>().First();

        [Fact]
        public void ALocationTypedOnTheRestScreenIsTheRestsLocation()
        {
            StandIn.DeviceState.SetPosition(-37.747, 175.2335);
            Tap(Resource.Id.logbookTakeARestLinearLayout);
            // The condition holds only once the position set above has been turned into the
            // prefilled address.
            WaitFor(() => Phone.Top is LogbookStartRestScreenActivity && InLocationDialog<EditText>().Text == "Te Rapa, Hamilton");
            Assert.IsType<CustomEntryRenderer_Droid>(InLocationDialog<EditText>().Parent);
            // Typing goes into the same EditText that holds the prefill.
            Ui(() => InLocationDialog<EditText>().TypeText("Depot gate 3"));
            Submit<LogbookStartRestScreenActivity>();
            WaitFor(() => Phone.Top is MainActivity && Main.Current.DriverState.IsResting);

            var rest = Main.Current.DriverState.CurrentEntry;
            // The typed text lands in ManualAddress while Address keeps the geocoded place, so the
            // rest keeps both.
            Assert.Equal(("Te Rapa, Hamilton", "Depot gate 3"), (rest.Address, rest.ManualAddress));
        }

        [Fact]
        public void UpdateLocationShowsTheAddressTheLocationHasMovedTo()
        {
            Tap(Resource.Id.logbookTakeARestLinearLayout);
            // Any non-empty prefill is enough here; the position only moves after the dialog is
            // ready.
            WaitFor(() => Phone.Top is LogbookStartRestScreenActivity && InLocationDialog<EditText>().Text != "");
            StandIn.DeviceState.SetPosition(-36.9105, 174.8160);
            // The first Button in the dialog refreshes the location from the position just set.
            Ui(() => InLocationDialog<Button>().PerformClick());
            WaitFor(() => InLocationDialog<EditText>().Text == "Penrose, Auckland");
            Assert.Equal("Penrose, Auckland", InLocationDialog<EditText>().Text);
            Submit<LogbookStartRestScreenActivity>();
            WaitFor(() => Phone.Top is MainActivity && Main.Current.DriverState.IsResting);

            var rest = Main.Current.DriverState.CurrentEntry;
            // Both the address and the latitude follow the moved position, not the one the screen
            // opened with.
            Assert.Equal(("Penrose, Auckland", (double?)-36.9105), (rest.Address, rest.Latitude));
        }

        [Fact]
        public void StopWorkShowsItsSummaryAndSendsTheFinishToTheDepot()
        {
            Tap(Resource.Id.logbookStartStopWorkLinearLayout);
            Submit<LogbookStopWorkConfirmScreenActivity>();
            WaitFor(() => Phone.Top is LogbookStopWorkSummaryScreenActivity);

            Assert.IsType<LogbookStopWorkSummaryScreenActivity>(Phone.Top);
            // A summary for the stopped work reports zero violations on this freshly started day.
            Assert.Equal("0", Phone.Top.FindViewById<TextView>(Resource.Id.taskWorkdayViolationsTextView).Text);
            // The upload can finish after the summary screen is up, so the state file is polled
            // for the expected eventType value before the assertion.
            WaitFor(() => File.ReadAllText(depot.StateFile).Contains("\"eventType\":5"));
            Assert.Contains("\"eventType\":5", File.ReadAllText(depot.StateFile));
        }
    }
}
