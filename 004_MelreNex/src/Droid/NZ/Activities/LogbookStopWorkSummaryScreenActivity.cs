/*
 * Shows the end-of-workday summary. Work duration, rest duration and violations arrive as intent
 * extras, while period hours, the period violation count and both limits come from the driver
 * state and its current rule. Remaining time is each limit minus the hours used, and two progress
 * wheels show the hours used as a fraction of each limit. When the driver state or its current
 * period is missing, it is reloaded before the logbook manager is queried. The back button closes
 * the dialog with an OK result that echoes the end time it received.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Core.Shared.Logging;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared;

namespace MelreNex.Droid.NZ.Activities
{

    [Activity(Label = "STOP WORK SUMMARY", Theme = "@style/eroadinputdialog")]
    public class LogbookStopWorkSummaryScreenActivity : DialogWithLocationSupport
    {

        /// <summary>
        /// Extra keys callers use to pass the summary values; any missing extra reads as 0.
        /// </summary>
        public const string INTENT_PARAM_WORK_DURATION = "work_duration";
        public const string INTENT_PARAM_REST_DURATION = "rest_duration";
        public const string INTENT_PARAM_VIOLATIONS = "violations";
        public const string INTENT_PARAM_END_TIME_TICKS = "end_time_ticks";

        /// <summary>
        /// Start and finish entries of the last work day in the current period, looked up on
        /// create.
        /// </summary>
        private LogbookEntry startWorkEntry;
        private LogbookEntry finishWorkEntry;
        private double workDayDuration;
        private double workDayRestDuration;
        private int workDayViolations;
        private ILogger _logger;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();

            _logger.LogMessage("Starting Logbook Stop Work Summary Activity - OnCreate.", LogLevel.Debug, "GARROTODriver.LogbookStopWorkSummaryScreen");

            SetContentView(Resource.Layout.LogbookStopWorkSummaryScreenActivity);

            this.SetFinishOnTouchOutside(false);

            // The reload must happen before CurrentPeriod and CurrentRule are read below.
            if (Main.Current.DriverState == null || Main.Current.DriverState.CurrentPeriod == null)
            {
                Main.ReloadDriverStateCurrentPeriod();
            }

            var logbookManager = Mvx.Resolve<ILogbookManager>();
            startWorkEntry = logbookManager.GetLastWorkDayStartWork(Main.Current.DriverState.CurrentPeriod);
            finishWorkEntry = logbookManager.GetLastWorkDayFinishWork(Main.Current.DriverState.CurrentPeriod);

            workDayDuration = Intent.GetDoubleExtra(INTENT_PARAM_WORK_DURATION, 0);
            workDayRestDuration = Intent.GetDoubleExtra(INTENT_PARAM_REST_DURATION, 0);
            workDayViolations = Intent.GetIntExtra(INTENT_PARAM_VIOLATIONS, 0);

            var rule = Main.Current.DriverState.CurrentRule;

            FindViewById<TextView>(Resource.Id.taskWorkdayTimeTextView).Text = Main.GetDurationText(workDayDuration);
            // Remaining time is the rule maximum minus the time used, so it is negative once the
            // limit has been passed.
            FindViewById<TextView>(Resource.Id.taskWorkdayTimeRemainingTextView).Text = Main.GetDurationText(rule.MaxWorkDayDuration - workDayDuration);
            FindViewById<TextView>(Resource.Id.taskWorkdayViolationsTextView).Text = workDayViolations.ToString();
            FindViewById<TextView>(Resource.Id.taskWorkingHoursLastSevenDaysTextView).Text = Main.GetDurationText(Main.Current.DriverState.WorkPeriodDuration);
            FindViewById<TextView>(Resource.Id.taskWorkingHoursLastSevenDaysRemainingTextView).Text = Main.GetDurationText(rule.MaxWorkPeriodDuration - Main.Current.DriverState.WorkPeriodDuration);
            FindViewById<TextView>(Resource.Id.taskWorkingHoursLastSevenDaysViolationsTextView).Text = Main.Current.DriverState.ViolationCount.ToString();

            LocalisedDateFormats.GetDateTimeFullFormat();

            RelativeLayout progressHolderForTodaysHours = FindViewById<RelativeLayout>(Resource.Id.progressHolder);
            RelativeLayout progressHolderForPeriodHours = FindViewById<RelativeLayout>(Resource.Id.progressHolderPeriodHours);

            int progressWheelSize = (int)Resources.GetDimension(Resource.Dimension.progress_wheel_size);
            int progressWheelWidth = (int)Resources.GetDimension(Resource.Dimension.progress_wheel_width);
            int progressWheelTextSize = (int)Resources.GetDimension(Resource.Dimension.progress_wheel_progress_percentage_text_size);
            // A single layout params object sizes both wheels as squares with progress_wheel_size
            // sides.
            RelativeLayout.LayoutParams progessWheelLayout = new RelativeLayout.LayoutParams(progressWheelSize, progressWheelSize);

            var progHourUsed = new ProgressWheel(this, Resource.Color.eroadgreen, progressWheelWidth, "0%", progressWheelTextSize, true);
            progressHolderForTodaysHours.AddView(progHourUsed, progessWheelLayout);

            var progHourRemaining = new ProgressWheel(this, Resource.Color.eroadgreen, progressWheelWidth, "0%", progressWheelTextSize, true);
            progressHolderForPeriodHours.AddView(progHourRemaining, progessWheelLayout);

            // Fraction of each limit already used; for example, 6 hours against a 12-hour maximum
            // gives 0.5.
            var todaysHoursRatio = workDayDuration / rule.MaxWorkDayDuration;
            var periodHoursRatio = Main.Current.DriverState.WorkPeriodDuration / rule.MaxWorkPeriodDuration;

            // Fractions over 1.0 are capped, so 14 hours against 12 shows a full wheel rather than
            // overflowing it.
            if (todaysHoursRatio > 1.0d)
            {
                todaysHoursRatio = 1.0d;
            }
            if (periodHoursRatio > 1.0d)
            {
                periodHoursRatio = 1.0d;
            }

            progHourUsed.setProgressPercent((float)todaysHoursRatio, "0%");
            progHourRemaining.setProgressPercent((float)periodHoursRatio, "0%");

            // Missing ticks give DateTime.MinValue, which is returned unchanged.
            DateTime endTime = new DateTime(Intent.GetLongExtra(INTENT_PARAM_END_TIME_TICKS, 0));

            var goBackButton = FindViewById<Button>(Resource.Id.backButton);
            // Back reports OK rather than Canceled, returning the finish-work action and the end
            // time ticks to the caller.
            goBackButton.Click += (sender, e) =>
            {
                Intent data = new Intent();
                data.SetPackage(PackageName);
                data.SetAction(CoreConstants.IntentFinishWork);
                data.PutExtra(INTENT_PARAM_END_TIME_TICKS, endTime.Ticks);
                SetResult(Result.Ok, data);
                this.Finish();
            };

        }

    }
}
