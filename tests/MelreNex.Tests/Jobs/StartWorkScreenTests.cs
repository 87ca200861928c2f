/*
 * Tests the Start Work screen with back-dated start times. Each test starts the phone against a
 * new DepotServer and stops it in Dispose. StartWorkAt associates, logs in, sets a position and
 * opens the screen. It then picks the day and the hour and minute, submits, and waits until
 * MainActivity holds a current entry. Other tests reuse it and then check violations, the timeline
 * title or a later rest.
 */
using System;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Tests.Droid;
using StandIn;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;

namespace MelreNex.Tests.Jobs
{
    /// <summary>Work started at an earlier time chosen on the Start Work screen, on the stand-in device against the depot stand-in.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class StartWorkScreenTests : IDisposable
    {
        readonly DepotServer depot = new DepotServer();

        public StartWorkScreenTests() => StartPhone(depot);

        public void Dispose() => Stop(depot);

        /// <summary>
        /// Reads the app's ITimeManager rather than the system clock, so the chosen times line up
        /// with the clock the app checks against.
        /// </summary>
        static DateTime Now => Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;

        internal static void StartWorkAt(DateTime start)
        {
            Associate("KAURI-7731");
            LogInToTheLogbook();
            DeviceState.SetPosition(-36.85, 174.76);
            Tap(Resource.Id.logbookStartStopWorkLinearLayout);
            WaitFor(() => Phone.Top is LogbookStartWorkScreenActivity);
            // The spinner offers today at index 0 or the earlier day at index 1. With Now at
            // 09:00, a start six hours back is 03:00 on the same date and picks 0. Now.Date minus
            // one hour is 23:00 on the day before and picks 1.
            Ui(() => View<Spinner>(Resource.Id.logbook_start_work_date_spinner).SetSelection(start.Date < Now.Date ? 1 : 0));
            // Only the hour and minute are set, so the seconds of start play no part.
            Ui(() => View<TimePicker>(Resource.Id.logbook_start_work_time_picker).Hour = start.Hour);
            Ui(() => View<TimePicker>(Resource.Id.logbook_start_work_time_picker).Minute = start.Minute);
            Submit<LogbookStartWorkScreenActivity>();
            // The wait ends only once DriverState has a current entry, not merely when
            // MainActivity is back on top.
            WaitFor(() => Phone.Top is MainActivity && Main.Current.DriverState.CurrentEntry != null);
        }

        [Fact]
        public void WorkingSixHoursWithoutARestShowsTheOverworkViolation()
        {
            // Six hours back is past the 5.5 h limit before a break, so the badge should show one
            // violation.
            StartWorkAt(Now.AddHours(-6));
            // The view may update after the start returns, so the test polls it first.
            WaitFor(() => View<TextView>(Resource.Id.workPeriodViolationTextView).Text == "1");

            Assert.Equal("1", View<TextView>(Resource.Id.workPeriodViolationTextView).Text);
            Assert.Equal("OVERWORK\nVIOLATION", View<TextView>(Resource.Id.overworkTextView).Text);
            Assert.True(View<RelativeLayout>(Resource.Id.violationBadgeLayout).IsShown);
        }

        [Fact]
        public void WorkStartedTheDayBeforeTitlesTheMainTimelineWithToday()
        {
            // Now.Date.AddHours(-1) is 23:00 on the previous day, so the work period spans
            // midnight.
            StartWorkAt(Now.Date.AddHours(-1));

            Assert.Equal(Now.ToString(LocalisedDateFormats.GetDateNoYearFormat()), View<TextView>(Resource.Id.timelineTitle).Text);
        }

        [Fact]
        public void AGpsFixDatedTomorrowOpensTheInvalidDeviceTimeScreenWithTheGpsDate()
        {
            Associate("KAURI-7731");
            LogInToTheLogbook();
            // The system clock is used here, not the time manager, so the fix is dated a day ahead
            // of the device.
            var fixTime = DateTimeOffset.Now.AddDays(1);
            DeviceState.SetPosition(-36.85, 174.76, 0, fixTime);
            Tap(Resource.Id.logbookStartStopWorkLinearLayout);
            WaitFor(() => Phone.Top is LogbookInvalidDeviceTimeActivity);
            // The position is reset once the screen is open; the expected text still uses fixTime,
            // the date from the fix that opened the screen.
            DeviceState.SetPosition(-36.85, 174.76);

            Assert.Equal("The device date is wrong. The correct date is " + fixTime.ToString(Main.DATE_FORMAT) + ".", View<TextView>(Resource.Id.instruction).Text);
        }

        [Fact]
        public void TakeARestStoresTheRestInAWorkPeriodStartedTheDayBefore()
        {
            StartWorkAt(Now.Date.AddHours(-1));
            Tap(Resource.Id.logbookTakeARestLinearLayout);
            Submit<LogbookStartRestScreenActivity>();
            // The wait ends only once DriverState reports resting.
            WaitFor(() => Phone.Top is MainActivity && Main.Current.DriverState.IsResting);

            // Reads the saved entries straight from the database, so a rest stored in a period
            // started before midnight is found.
            Assert.Contains(GARROTODriverDatabase.GetAllItems<LogbookEntry>(), e => e.EventType == LogbookEventType.Rest);
        }
    }
}
