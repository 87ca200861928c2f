using System;
using Android.Animation;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Utils.Interfaces;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// Base of the logbook's start/stop pop-up screens: the alert text and submit button they share,
    /// the time picker panel that slides in from the top, the offline warning, the work day limit
    /// and period hours left, and the names of the extras they read and return.
    /// </summary>
    public abstract class BaseLogbookPopupScreenActivity : DialogWithLocationSupport
    {
        public const string INTENT_PARAM_CURRENT_TIME_TICKS = "current_time_ticks";
        public const string INTENT_PARAM_DRIVE = "drive";
        public const string INTENT_PARAM_END_TIME_TICKS = "end_time_ticks";
        public const string INTENT_PARAM_ENTRY_START_TIME_TICKS = "entry_start_time_ticks";
        public const string INTENT_PARAM_EVENT_TYPE = "eventType";
        public const string INTENT_PARAM_IS_ODOMETER_FROM_DEPOT = "is_odometer_from_depot";
        public const string INTENT_PARAM_MANUAL = "manual";
        public const string INTENT_PARAM_MESSAGE = "message";
        public const string INTENT_PARAM_MIN_BREAK_DAYPERIOD_MET = "min_break_dayperiod_met";
        public const string INTENT_PARAM_MIN_REQUIRED_BREAK = "minimumRequiredBreakMet";
        public const string INTENT_PARAM_NEW_DAY = "new_day";
        public const string INTENT_PARAM_NEW_PERIOD = "new_period";
        public const string INTENT_PARAM_NOTES = "notes";
        public const string INTENT_PARAM_ODOMETER = "odometer";
        public const string INTENT_PARAM_ODOMETER_FROM_DEPOT = "odometer_from_depot";
        public const string INTENT_PARAM_REST_DURATION = "rest_duration";
        public const string INTENT_PARAM_REST_START_TIME_TICKS = "rest_start_time_ticks";
        public const string INTENT_PARAM_RETURN = "return";
        public const string INTENT_PARAM_START_DRIVE = "start_drive";
        public const string INTENT_PARAM_START_TIME_TICKS = "start_time_ticks";
        public const string INTENT_PARAM_VALID_REST = "valid_rest";
        public const string INTENT_PARAM_VIOLATION = "violation";
        public const string INTENT_PARAM_VIOLATIONS = "violations";
        public const string INTENT_PARAM_VIOLATION_TYPE = "violation_type";
        public const string INTENT_PARAM_WORK_DURATION = "work_duration";

        protected IAppConfigurationManager AppConfigurationManager { get; private set; }

        /// <summary>
        /// Whether the work being started begins a new work day.
        /// </summary>
        protected bool IsNewDay { get; set; }

        /// <summary>
        /// Whether the odometer returned is the reading the depot filled in.
        /// </summary>
        protected bool IsDepotOdo { get; set; }

        /// <summary>
        /// The odometer reading the depot filled in, as shown.
        /// </summary>
        protected string DepotPopulatedOdo { get; set; }

        protected View PickerLayout { get; set; }

        /// <summary>
        /// Kept inverted, as the screens pass it to ToggleTimePicker on a tap to flip the panel.
        /// </summary>
        protected bool TimePickerVisible { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            AppConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
        }

        /// <summary>
        /// True slides the time picker panel in, false slides it out.
        /// </summary>
        protected void ToggleTimePicker(bool toggle)
        {
            var offset = (int)Resources.GetDimension(Resource.Dimension.logbook_form_time_picker_height);
            var animator = ObjectAnimator.OfFloat(PickerLayout, "y", toggle ? 0 : -offset);
            animator.SetDuration(500);
            animator.Start();
            TimePickerVisible = !toggle;
        }

        /// <summary>
        /// Shows the offline warning (the given text, or the standard one) while the device is
        /// offline.
        /// </summary>
        protected void ToggleOfflineWarningMessage(bool isOnline, string message = null)
        {
            var offlineTextView = FindViewById<TextView>(Resource.Id.LogbookOfflineAlertMessageText);
            if (offlineTextView == null)
                return;
            offlineTextView.Text = message ?? GetString(Resource.String.DeviceOfflinePopupMessage);
            offlineTextView.Visibility = isOnline ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Shows when the work day reaches its limit and how much of the work period is left,
        /// given the work already done in the day and in the period (seconds).
        /// </summary>
        protected void SetWorkDayLimitAndWorkPeriodDayHoursLeft(bool isNewDay, DateTime startTimeUtc, double totalShiftHours = 0, double totalWorkDayHours = 0)
        {
            var rule = Main.Current.DriverState.CurrentRule;
            if (rule == null)
                return;
            var workDayLimit = startTimeUtc.AddSeconds(rule.MaxWorkDayDuration - (isNewDay ? 0 : totalWorkDayHours));
            var workPeriodHoursLeft = Math.Max(0, rule.MaxWorkPeriodDuration - totalShiftHours);

            var workDayLimitTextView = FindViewById<TextView>(Resource.Id.LogbookWorkDayLimit);
            if (workDayLimitTextView != null)
                workDayLimitTextView.Text = Mvx.Resolve<ITimeManager>().ToLocalDateTime(workDayLimit).ToString(Main.TIME_FORMAT);
            var workPeriodTextView = FindViewById<TextView>(Resource.Id.LogbookWorkPeriodHours);
            if (workPeriodTextView != null)
                workPeriodTextView.Text = Mvx.Resolve<ICommonFunctions>().FormatDuration(workPeriodHoursLeft);
        }
    }
}
