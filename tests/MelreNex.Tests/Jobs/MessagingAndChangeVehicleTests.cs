/*
 * Covers two flows, each against its own DepotServer: fetching depot messages and replying with a
 * quick message, and changing the current vehicle. StartTests members are called by class name
 * here. The reply is checked in the JSON the DepotServer writes to its state file, and the vehicle
 * change is checked through IVehicleManager.
 */
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Tests.Droid;
using StandIn.Host;
using Xunit;

namespace MelreNex.Tests.Jobs
{
    /// <summary>Messaging and change vehicle on the stand-in device, against the depot stand-in.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class MessagingAndChangeVehicleTests : IDisposable
    {
        readonly DepotServer depot = new DepotServer();

        public MessagingAndChangeVehicleTests()
        {
            StartTests.StartPhone(depot);
        }

        public void Dispose()
        {
            StartTests.Stop(depot);
        }

        [Fact]
        public void DepotMessagesAreFetchedAndAQuickReplyReachesTheDepot()
        {
            StartTests.Associate("KAURI-8842");
            var main = (MainActivity)Phone.Top;
            // The messaging fragment is shown by its full type name.
            StartTests.Ui(() => main.ShowFragment("MelreNex.Droid.NZ.Fragments.MessagingMainScreenFragment"));
            // Clicking the refresher starts the message fetch.
            StartTests.Ui(() => main.FindViewById<Android.Support.V4.Widget.SwipeRefreshLayout>(Resource.Id.refresher).PerformClick());
            var list = main.FindViewById<ListView>(Resource.Id.mtMessagesList);
            StartTests.WaitFor(() => list.Adapter.Count > 0);
            // The reply goes on the first row whose thread text mentions "Truck 502".
            var row = list.ItemViews().First(v => v.FindViewById<TextView>(Resource.Id.txt_thread_message).Text.Contains("Truck 502"));

            StartTests.Ui(() => row.FindViewById<Button>(Resource.Id.btn_thread_reply).PerformClick());
            var reply = Phone.Top;
            Assert.IsType<NewMessageScreenActivity>(reply);
            // This clicks the quick message at position 1, the second in the list.
            StartTests.Ui(() => reply.FindViewById<ListView>(Resource.Id.quick_messages_list_view).PerformItemClick(null, 1, 1));
            // Sending is done through the options menu item, after the menu has been built.
            StartTests.Ui(() => reply.OnMenuItemSelected(0, reply.EnsureOptionsMenu().FindItem(Resource.Id.send_message_menu_item)));

            // The state file may not exist until the server first writes it, so the test checks
            // that it exists before reading it.
            StartTests.WaitFor(() => File.Exists(depot.StateFile) && File.ReadAllText(depot.StateFile).Contains("\"toAlias\":\"Workshop\""));
            // The reply carries the id of the message it answers, 7004.
            Assert.Contains("\"originalMessageId\":7004", File.ReadAllText(depot.StateFile));
        }

        [Fact]
        public void ChangeVehicleMakesTheChosenVehicleCurrent()
        {
            StartTests.Associate("KAURI-7731");
            // The third argument gives the position an altitude of 0.
            StandIn.DeviceState.SetPosition(-37.787, 175.279, 0);
            // The screen is opened directly from the current top activity with the ChangeVehicle
            // request code, not through a logbook button.
            StartTests.Ui(() => Phone.StartActivity(Phone.Top, new Intent(Phone.Top, typeof(ChangeVehicleScreenActivity)), (int)MelreNex.Core.Shared.Enums.RequestCode.ChangeVehicle));
            var screen = Phone.Top;
            Assert.IsType<ChangeVehicleScreenActivity>(screen);
            StartTests.Ui(() =>
            {
                var vehicle = screen.FindViewById<AutoCompleteTextView>(Resource.Id.vehicle_to_change);
                vehicle.PerformItemClick(Enumerable.Range(0, vehicle.Adapter.Count).First(i => vehicle.Adapter.GetItem(i).ToString() == "KFT501"));
            });
            StartTests.Ui(() => screen.FindViewById<Button>(Resource.Id.LogbookSubmitButton).PerformClick());
            // One submit leaves the screen open; only the second one finishes it.
            Assert.False(screen.IsFinishing);
            StartTests.Ui(() => screen.FindViewById<Button>(Resource.Id.LogbookSubmitButton).PerformClick());

            StartTests.WaitFor(() => screen.IsFinishing);
            Assert.Equal("KFT501", Mvx.Resolve<IVehicleManager>().CurrentVehicle.Registration);
        }
    }
}
