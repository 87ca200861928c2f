/*
 * Runs a start-work or start-driving popup in which the driver picks a start date and time, sees
 * how that choice fits the logbook rules, and returns the outcome to the calling activity. Every
 * change to the date or time runs CheckPeriodData, which measures the rest since the last
 * finish-work entry of the current period. From that rest it decides whether the start opens a new
 * day or a new period, flags any short break and builds the message text. Its results stay in
 * fields: duration, IsNewDay, isNewPeriod, isBreakInsufficient, violationType, isBackdated,
 * backdatedTimeLocal, _message and lastElog. The submit handler re-runs it on the final time,
 * reads those fields into the result Intent and then calls ReportInsufficientRestBreaks, so that
 * check must finish before the fields are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Logging;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.Util;
using MelreNex.Droid.NZ.ViewControllers;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// The soft keyboard starts hidden and the window resizes when it opens, so the odometer field
    /// and buttons stay reachable above the keyboard.
    /// </summary>
    [Activity(
        Label                  = "Start Work",
        Theme                  = "@style/eroadinputdialog",
        WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize
    )]
    public class LogbookStartWorkScreenActivity : BaseLogbookPopupScreenActivity
    {
        /// <summary>
        /// Set only by CheckPeriodData when a break is too short; it is sent with the result even
        /// when no violation was found in the latest check.
        /// </summary>
        private LogbookViolationType violationType;
        private LogbookPeriod currentPeriod;
        /// <summary>
        /// Last finish-work entry of the current work day, captured by CheckPeriodData; the submit
        /// handler rejects any start at or before its timestamp.
        /// </summary>
        private LogbookEntry lastElog;

        private bool isBreakInsufficient = false;
        /// <summary>
        /// Rest length in seconds between lastElog and the chosen start, as measured by the latest
        /// CheckPeriodData call; it stays 0 until a finish-work entry is found.
        /// </summary>
        private double duration;
        private bool isNewPeriod;

        private bool isManual;
        /// <summary>
        /// True until the date spinner raises its first ItemSelected event, so the selection made
        /// when the adapter is attached does not count as a manual edit.
        /// </summary>
        private bool isInit = true;
        /// <summary>
        /// Set when an NZ start follows a rest shorter than the minimum; from then on the start is
        /// pinned to backdatedTimeLocal and the date and time inputs are hidden. Nothing clears it
        /// again during the life of the activity.
        /// </summary>
        private bool isBackdated = false;

        /// <summary>
        /// Plain note returned to the caller in the result, while formattedMessage is the HTML text
        /// shown in messageTextView; the two are built in step but often differ.
        /// </summary>
        private string _message;
        private string formattedMessage;
        /// <summary>
        /// Reference time in UTC ticks from the launching Intent; a missing extra gives
        /// DateTime.MinValue. Starts later than this are rejected as future times.
        /// </summary>
        private DateTime currentTime;
        private DateTime backdatedTimeLocal;

        private LogbookLabels logbookLabels;
        private LogbookEventType eventType;
        private TextView messageTextView;
        private Spinner startDateSpinner;
        private TimePicker startTimePicker;
        /// <summary>
        /// Passed by ref to the odometer check so that a reading the driver has already confirmed
        /// is not questioned twice; any edit to the reading resets it.
        /// </summary>
        private bool distanceConfirmed = false;

        /// <summary>
        /// Depot odometer value reported through the auto-populate callback, sent with the result
        /// so the caller can tell it apart from the entered reading.
        /// </summary>
        private string odometerFromDepot;

        private LocationInputUtil _locationInputHelper;

        private ICommonFunctions _commonFunctions;
        private ILogbookEntryManager _logbookEntryManager;
        private ITimeManager _timeManager;
        private IVehicleManager _vehicleManger;
        private ILogger _logger;
        private IDeviceModel _deviceModel;
        private View _fragmentView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();
            _deviceModel = Mvx.Resolve<IDeviceModel>();
            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _logbookEntryManager = Mvx.Resolve<ILogbookEntryManager>();
            _timeManager = Mvx.Resolve<ITimeManager>();
            _vehicleManger = Mvx.Resolve<IVehicleManager>();
            var associationManager = Mvx.Resolve<IAssociationManager>();
            var messenger = Mvx.Resolve<IMvxMessenger>();

            _logger.LogMessage("Starting Logbook Start Work Activity - OnCreate.", LogLevel.Minimal, "GARROTODriver.LogbookStartWorkScreen");

            SetContentView(Resource.Layout.logbook_start_work_screen);

            // Touching outside the dialog does not dismiss it, so it closes only through Cancel or
            // a successful submit, and each exit sets a result.
            SetFinishOnTouchOutside(false);

            var deviceInfo = Mvx.Resolve<IDeviceInfo>();
            var locationManager = Mvx.Resolve<ILocationManager>();
            // The location helper needs the fragment manager before use; its GPS and manual
            // location is awaited only at submit.
            _locationInputHelper = new LocationInputUtil(this, deviceInfo, locationManager, _deviceModel, messenger, this);
            _locationInputHelper.Init(FragmentManager);

            setupParentObjects();

            // The caller chooses the event; with no extra the dialog acts as Start Work. The
            // StartDriving value also turns on the odometer inputs below.
            eventType = (LogbookEventType)Intent.GetIntExtra(INTENT_PARAM_EVENT_TYPE, (int)LogbookEventType.StartWork);

            logbookLabels = Main.Current.LogbookRulesStrategy.LogbookLabels;
            FindViewById<TextView>(Resource.Id.logbook_start_work_title).Text = $"{ string.Empty } { logbookLabels.GetEventTypeLabel(eventType) } {logbookLabels.GetDialogHeaderOptionalText()}";

            currentTime = new DateTime(Intent.GetLongExtra(INTENT_PARAM_CURRENT_TIME_TICKS, 0));
            
            messageTextView = FindViewById<TextView>(Resource.Id.logbook_start_work_message);
            formattedMessage = string.Empty;
            
            currentPeriod = Main.Current.DriverState.CurrentPeriod;
            
            isManual = false;
            isInit = true;

            var startTimeText = FindViewById<EditText>(Resource.Id.logbook_start_work_edit_start_time);
            startTimePicker = FindViewById<TimePicker>(Resource.Id.logbook_start_work_time_picker);
            startDateSpinner = FindViewById<Spinner>(Resource.Id.logbook_start_work_date_spinner);

            // Hour and minute are pushed into the picker before the TimeChanged handler is
            // attached, so this preset neither marks the entry manual nor runs CheckPeriodData.
            startTimeText.Text = _timeManager.ToLocalDateTime(currentTime).ToString(Main.TIME_FORMAT);

            TimePickerUtil.SetHour(startTimePicker, _timeManager.ToLocalDateTime(currentTime).Hour);
            TimePickerUtil.SetMinute(startTimePicker, _timeManager.ToLocalDateTime(currentTime).Minute);

            var isVirginCompanyWithManualEntriesModule = associationManager.AvailableModules.Contains(ApplicationModule.ManualEntriesModule);

            // Manual time editing is locked only when the driver is barred from manual entries and
            // the company lacks the manual-entries module; otherwise all three inputs stay
            // editable.
            if (Mvx.Resolve<IDriverManager>().CurrentDriver.DisAllowManualEntries && !isVirginCompanyWithManualEntriesModule)
            {
                startTimePicker.Enabled = false;
                startTimeText.Enabled = false;
                startDateSpinner.Enabled = false;
            }
            else
            {
               startTimePicker.Enabled = true;
               startTimeText.Enabled = true;
               startDateSpinner.Enabled = true;
            }

            ToggleOfflineWarningMessage(_deviceModel.IsOnline, null);

            // Any picker change marks the start as manual and re-checks the period rules against
            // the selected date plus the new hour and minute. The seconds come from the device
            // clock.
            startTimePicker.TimeChanged += (sender, e) =>
            {
                isManual = true;

                var selectedDate = DateTime.ParseExact(startDateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);
                var modifiedStart = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, TimePickerUtil.GetHour(startTimePicker), TimePickerUtil.GetMinute(startTimePicker), DateTime.Now.Second);

                modifiedStart = DateTime.SpecifyKind(modifiedStart, DateTimeKind.Local);
                startTimeText.Text = modifiedStart.ToString(Main.TIME_FORMAT);

                var startTime = _timeManager.ToUniversalTime(modifiedStart);
                CheckPeriodData(startTime);
            };

            // Tapping the text field passes the current visibility to ToggleTimePicker.
            startTimeText.Click += (sender, e) =>
            {
               ToggleTimePicker(TimePickerVisible);
            };

            // Focus opens the picker only after initial setup, so the focus given when the layout
            // first loads does not pop it open.
            startTimeText.FocusChange += (sender, e) =>
            {
                if (!isInit)
                {
                    if (startTimeText.IsFocused)
                    {
                        ToggleTimePicker(true);
                    }
                }
            };

            // The first event is skipped and clears isInit; later selections re-check the rules
            // with the chosen date and the picker's hour and minute.
            startDateSpinner.ItemSelected += (sender, e) =>
            {
                if (!isInit)
                {
                    isManual = true;

                    var selectedDate = DateTime.ParseExact(startDateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT ,null);
                    var modifiedStart = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, TimePickerUtil.GetHour(startTimePicker), TimePickerUtil.GetMinute(startTimePicker), DateTime.Now.Second);
                    var startTime = _timeManager.ToUniversalTime(modifiedStart);
                    CheckPeriodData(startTime);
                }
                isInit = false;
            };

            var currentDateTime = _timeManager.CurrentDateTimeLocal;

            // The list starts at today's local midnight and steps back one day at a time until it
            // passes lowerLimit, one day earlier. With a compare-style result the spinner offers
            // today and then yesterday, newest first, and the first item is the default selection.
            var dateIterator = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0);
            var lowerLimit = dateIterator.AddHours(-24);
            IList<string> dateList = new List<string>();

            while (_commonFunctions.CompareDatePartOnly(lowerLimit, dateIterator) <= 0)
            {
                dateList.Add(dateIterator.ToString(Main.DATE_FORMAT));

                dateIterator = dateIterator.AddHours(-24);
            }

            var adapter = new ArrayAdapter<string>(this, Resource.Layout.skeleton_spinner_shift_type, dateList);
            adapter.SetDropDownViewResource(Resource.Layout.spinner_shift_type);
            startDateSpinner.Adapter = adapter;

            // With no active period the start always opens a new day and a new period, and the
            // limits are reset from the reference time rather than a user choice.
            if (currentPeriod == null)
            {
                IsNewDay = true;
                isNewPeriod = true;
                _message = GetString(Resource.String.no_active_period_dialog_new_period_warning_message);
                formattedMessage = logbookLabels.GetNoActiveWorkPeriodMessage();
                
                messageTextView.TextFormatted = HtmlUtil.FromHtml(formattedMessage);

                SetWorkDayLimitAndWorkPeriodDayHoursLeft(true, currentTime);
            }
            else
            {
                CheckPeriodData(currentTime);
            }
            
            // Without a current vehicle the baseline for odometer validation is 0.
            double currentOdo = _vehicleManger.CurrentVehicle != null ? _vehicleManger.CurrentVehicle.LastOdoReading : 0;

            var odoTextView = FindViewById<EditText>(Resource.Id.logbook_start_work_odometer_text);
            // Odometer editing applies only to Start Driving; changing the text drops any earlier
            // confirmation so the new value is validated afresh on submit.
            if (eventType == LogbookEventType.StartDriving)
            {
                odoTextView.TextChanged += (sender, e) =>
                {
                    distanceConfirmed = false;
                };

                var changeDistanceButton = FindViewById<FrameLayout>(Resource.Id.controlEditDistanceInputButton);
                changeDistanceButton.Visibility = ViewStates.Visible;
            }

            // Stores only the old value from the override callback; the new value reaches the
            // result through the text field.
            OnDistanceReadingOverride setOdometerValues = delegate (string oldValue, string newValue)
            {
                this.odometerFromDepot = oldValue;
            };

            var loadingImageView = FindViewById<ImageView>(Resource.Id.controlLoginOdometerLoading);

            // Fills the odometer field for the vehicle's depot and shows the loading image
            // meanwhile; the manual-entries flag is passed on unchanged.
            new AutoPopulateDistanceReading(
                    this,
                    _vehicleManger.CurrentVehicle?.DepotId,
                    odoTextView,
                    loadingImageView,
                    setOdometerValues,
                    isVirginCompanyWithManualEntriesModule
            ).Execute();

            var cancelButton = FindViewById<Button>(Resource.Id.logbook_start_work_cancel_button);
            cancelButton.Click += (sender, e) =>
            {
                SetResult(Result.Canceled);
                Finish();
            };

            submitButton.Enabled = false;
            // Submit runs in two stages. First it picks the start time and checks it, then it
            // validates the odometer, waits for the location and returns every computed field in
            // the result Intent.
            submitButton.Click += async (sender, e) =>
            {
                Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.LogbookSave);
                startTimePicker.ClearFocus();

                var canSave = true;
                DateTime modifiedStart;
                DateTime modifiedStartUtc;
                // A backdated start ignores the pickers and always records a manual,
                // insufficient-break start at the last finish time, with no violation type.
                if (isBackdated)
                {
                    modifiedStart = backdatedTimeLocal;
                    modifiedStartUtc = _timeManager.ToUniversalTime(modifiedStart);
                    isManual = true;
                    isBreakInsufficient = true;
                    violationType = LogbookViolationType.NoViolation;
                }
                else
                {
                    var selectedDate = DateTime.ParseExact(startDateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);
                    // The local date and time are rebuilt from the controls, and seconds are taken
                    // from the time manager's clock.
                    modifiedStart = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, TimePickerUtil.GetHour(startTimePicker), TimePickerUtil.GetMinute(startTimePicker), _timeManager.CurrentDateTime.Second);
                    var modifiedStartTimeLocal = DateTime.SpecifyKind(modifiedStart, DateTimeKind.Local);
                    modifiedStartUtc = _timeManager.ToUniversalTime(modifiedStartTimeLocal);

                    if (lastElog != null)
                    {
                        // The start must fall strictly after the last finish-work timestamp; an
                        // equal time is also rejected.
                        if (_commonFunctions.CompareDateTime(modifiedStartUtc, lastElog.EntryTimeStamp.Value) <= 0)
                        {
                            alertTextView.Text = this.GetString(Resource.String.alert_shift_start_mismatch);
                            canSave = false;
                        }
                    }

                    // Both checks run, so if the time fails both, the future-time text replaces
                    // the mismatch text in the alert.
                    if (_commonFunctions.CompareDateTime(modifiedStartUtc, currentTime) > 0)
                    {
                        alertTextView.Text = this.GetString(Resource.String.future_time_message);
                        canSave = false;
                    }

                    if (currentPeriod != null)
                    {
                        // Re-running the check on the exact saved time makes the flags and message
                        // in the result match that time, not the last picker change.
                        CheckPeriodData(modifiedStartUtc);
                    }
                }

                if (canSave)
                {
                    if (eventType == LogbookEventType.StartDriving)
                    {
                        var alertMessage = string.Empty;

                        // May clear canSave and fill alertMessage; distanceConfirmed is updated by
                        // ref, so a repeat submit can pass once the driver has confirmed.
                        MelreNex.Droid.NZ.Controls.ViewHelper.ValidateOdometerValue(this, currentOdo, odoTextView.Text, ref canSave, ref distanceConfirmed, ref alertMessage);

                        if (!canSave)
                        {
                            alertTextView.Text = alertMessage;
                            animateError();
                            // Returning here leaves the dialog open with the alert shown and no
                            // result set.
                            return;
                        }
                    }

                    var data = new Intent();
                    data.PutExtra(INTENT_PARAM_START_TIME_TICKS, modifiedStartUtc.Ticks);
                    data.PutExtra(INTENT_PARAM_NEW_DAY, IsNewDay);
                    data.PutExtra(INTENT_PARAM_NEW_PERIOD, isNewPeriod);
                    data.PutExtra(INTENT_PARAM_MANUAL, isManual);
                    data.PutExtra(INTENT_PARAM_MESSAGE, _message);
                    data.PutExtra(INTENT_PARAM_VIOLATION, isBreakInsufficient);
                    data.PutExtra(INTENT_PARAM_VIOLATION_TYPE, (int)violationType);
                    data.PutExtra(INTENT_PARAM_REST_DURATION, duration);
                    data.PutExtra(INTENT_PARAM_EVENT_TYPE, (int)eventType);

                    // The Intent is built before this await, but SetResult runs only after the
                    // location arrives, so the location is always part of the result.
                    var location = await _locationInputHelper.GetLocationFromGpsAndInput();

                    data.PutExtra("location", JsonHelper.LocationToJson(location));

                    if (eventType == LogbookEventType.StartDriving && !string.IsNullOrEmpty(odoTextView.Text))
                    {
                        var odoText = LocalisedDistance.ConvertToKmFromUserInput(AppConfigurationManager.CountryCode, Convert.ToDouble(odoTextView.Text));
                        data.PutExtra(INTENT_PARAM_ODOMETER, _commonFunctions.FormatOdometer(odoText));
                        data.PutExtra(INTENT_PARAM_ODOMETER_FROM_DEPOT, string.IsNullOrEmpty(odometerFromDepot) ? null : odometerFromDepot);
                    }

                    // Called before finishing so that tracking uses the duration from the check
                    // just run on the submitted time.
                    ReportInsufficientRestBreaks();

                    SetResult(Result.Ok, data);
                    Finish();
                }
                else
                {
                    animateError();
                }
            };

            PickerLayout = FindViewById<RelativeLayout>(Resource.Id.logbook_edit_start_time_layout);
            // The picker panel is shifted up by the configured offset and starts hidden;
            // ToggleTimePicker shows and hides it.
            PickerLayout.SetY(-Resources.GetDimension(Resource.Dimension.logbook_manual_entry_picker_position));
            TimePickerVisible = false;

            var finishTimePickerButton = FindViewById<Button>(Resource.Id.logbook_start_work_finish_button);
            finishTimePickerButton.Click += (sender, e) =>
            {
                ToggleTimePicker(false);
            };
        }

        /// <summary>
        /// Sends a tracking event when the rest falls within 30 minutes of the 10-hour or 24-hour
        /// mark. It reads only the duration field and ignores the violation flags.
        /// </summary>
        private void ReportInsufficientRestBreaks()
        {
            //If the duration is less than 10 hours i.e 10 hours is needed for a new day
            var haveInsufficientRestDay = duration < TimeSpan.FromHours(10).TotalSeconds;
            // A rest of at least 10 hours is measured against 24 hours instead. For example,
            // 23h45m leaves a 15-minute gap, reported as "15 Minutes", while any rest of 24 hours
            // or more gives a gap of zero or less and nothing is sent.
            var timeDiff = haveInsufficientRestDay ? TimeSpan.FromHours(10).Subtract(TimeSpan.FromSeconds(duration)) : TimeSpan.FromHours(24).Subtract(TimeSpan.FromSeconds(duration));
            // atMostMinutes builds an inclusive "at most this many minutes" test, so a gap of
            // exactly 5 minutes falls in the "5 Minutes" bucket.
            Func<float, Func<TimeSpan, bool>> atMostMinutes = (float limit) => { return ((input) => input <= TimeSpan.FromMinutes(limit)); };

            var limits = new List<Tuple<string, Func<TimeSpan, bool>>>()
            {
                Tuple.Create<string, Func<TimeSpan, bool>>("1 Minute", atMostMinutes(1)),
                Tuple.Create<string, Func<TimeSpan, bool>>("5 Minutes", atMostMinutes(5)),
                Tuple.Create<string, Func<TimeSpan, bool>>("15 Minutes", atMostMinutes(15)),
                Tuple.Create<string, Func<TimeSpan, bool>>("30 Minutes", atMostMinutes(30))
            };

            // Gaps above 30 minutes are not reported. With duration still 0 the gap is 10 hours,
            // so nothing is sent.
            if (timeDiff > TimeSpan.Zero && atMostMinutes(30).Invoke(timeDiff))
            {
                // limits is in ascending order, so First returns the smallest bucket that holds
                // the gap. The atMostMinutes(30) test above guarantees at least the last entry
                // matches, so First cannot throw. For example, a rest of 9h50m leaves a 10-minute gap, which
                // is reported as "15 Minutes".
                var interval = limits.Select(x => Tuple.Create<string, bool>(x.Item1, x.Item2.Invoke(timeDiff))).First(x => x.Item2).Item1;

                // The rest-limit label shows which mark was used: the 10-hour one for rests under
                // 10 hours, and the 24-hour one otherwise.
                Mvx.Resolve<IAppCenterTrackUtils>().TrackWthArgs("Violation created at start of day or period",
                 new Dictionary<string, string>
                {
                   { "Rest Limit", haveInsufficientRestDay ? "10 Hour" : "24 hour" },
                   { "Less than:", interval },
                });
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Lets the location helper resume its own work along with the activity, and dismisses
            // any progress dialog still showing from an earlier screen.
            _locationInputHelper.OnResume();

            Mvx.Resolve<IProgressDialogManager>().HideProgressDialog();
        }

        /// <summary>
        /// Works out the effect of starting at startTimeUtc and leaves the results in the shared
        /// fields, then refreshes the hours-left limits and the displayed message. Callers pass
        /// UTC, and it may be called many times as the user edits the time.
        /// </summary>
        public void CheckPeriodData(DateTime startTimeUtc)
        {
            // The early return leaves the message text and flags as they were; OnCreate sets the
            // no-period message itself before taking this path.
            if (currentPeriod == null)
            {
                SetWorkDayLimitAndWorkPeriodDayHoursLeft(true, startTimeUtc);
                return;
            }

            var _logbookManager = Mvx.Resolve<ILogbookManager>();
            var allElogsForPeriod = _logbookEntryManager.GetLogbookEntriesByPeriod(currentPeriod);
            var workElogsForPeriod = _logbookManager.GetWorkDayLogbookEntries(currentPeriod);

            // Flags and messages are reset on each call so a previous selection cannot leak into
            // this one. duration, violationType, lastElog and isBackdated are not reset.
            _message = string.Empty;
            formattedMessage = string.Empty;
            isBreakInsufficient = false;
            IsNewDay = false;
            isNewPeriod = false;

            if (allElogsForPeriod.Count > 0)
            {
                var currentRuleEntry = Main.Current.DriverState.CurrentRule;
                // Shift hours come from every entry in the period, while work-day hours and
                // driving hours use only the current work day's entries.
                var totalShiftHours = _logbookManager.CalculateWorkHours(allElogsForPeriod);
                var totalWorkDayHours = _logbookManager.CalculateWorkHours(workElogsForPeriod);
                var totalDriveTime = _logbookManager.CalculateDrivingHours(workElogsForPeriod);
                var hasMetMinBreak = true;

                lastElog = _logbookManager.GetLastWorkDayFinishWork(currentPeriod);

                // When starting work, the previous log must be a finish work because we need a break between logs
                if (lastElog != null && lastElog.EventType == LogbookEventType.FinishWork)
                {
                    // Both timestamps pass through CleanTime before subtraction, and the result is
                    // in seconds. For example, a finish at 18:00 and a start at 05:00 the next day
                    // give 39600.
                    duration = _commonFunctions.CleanTime(startTimeUtc).Subtract(_commonFunctions.CleanTime(lastElog.EntryTimeStamp.GetValueOrDefault())).TotalSeconds;
                    IsNewDay = false;
                    isNewPeriod = false;
                    isBreakInsufficient = false;

                    var minBreakDurationMet = Main.Current.LogbookRulesStrategy.HasMinimumRequiredBreakDurationMet(currentRuleEntry, TimeSpan.FromSeconds(duration));
                    hasMetMinBreak = minBreakDurationMet;
                    _message = string.Format(logbookLabels.GetRestTimeDurationNote(), _commonFunctions.FormatDuration(duration));
                    formattedMessage = string.Format(logbookLabels.GetRestTimeDurationMessage(), _commonFunctions.FormatDuration(duration));

                    // A rest below the rule's minimum break skips the break-type analysis. In NZ
                    // the start is pinned to the last finish time and the time inputs are hidden;
                    // elsewhere only the rest message is kept.
                    if (hasMetMinBreak == false)
                    {
                        if (AppConfigurationManager.CountryCode == CountryCode.NZ)
                        {
                            isBackdated = true;
                            backdatedTimeLocal = _timeManager.ToLocalDateTime(lastElog.EntryTimeStamp.GetValueOrDefault());
                            _message = string.Format(logbookLabels.GetRestInsufficientStartWorkNote(), backdatedTimeLocal.ToString(LocalisedDateFormats.GetDateTimeFormat()));
                            formattedMessage = string.Format(logbookLabels.GetRestInsufficientStartWorkMessage(), backdatedTimeLocal.ToString(LocalisedDateFormats.GetDateTimeFormat()));
                            startDateSpinner.Visibility = ViewStates.Gone;
                            FindViewById<TextView>(Resource.Id.logbook_manual_entry_start_date_text).Visibility = ViewStates.Gone;
                            FindViewById<TextView>(Resource.Id.logbook_start_work_start_time_text).Visibility = ViewStates.Gone;
                            FindViewById<TextView>(Resource.Id.logbook_start_work_edit_start_time).Visibility = ViewStates.Gone;

                            if (TimePickerVisible)
                            {
                                ToggleTimePicker(false);
                            }
                        }
                    }
                    else
                    {
                        // Gather break time violation
                        var breakTypeRequired = Main.Current.LogbookRulesStrategy.GetBreakTypeRequired(currentRuleEntry, totalDriveTime, totalWorkDayHours, totalShiftHours, Main.Current.DriverState.WorkDayLimitViolation != null);

                        switch (breakTypeRequired)
                        {
                            // Standard or Work Day
                            case LogbookBreakType.MinBreakForPeriod:
                            case LogbookBreakType.MinBreakForPeriodOverrideWorkDayLimit:
                                _message = $"{_message} {string.Format(logbookLabels.GetBreakRequiredNote(), _commonFunctions.FormatSecondsToHours(currentRuleEntry.MinBreakAfterPeriod))}";
                                formattedMessage = $"{formattedMessage} {string.Format(logbookLabels.GetBreakRequiredMessage(), _commonFunctions.FormatSecondsToHours(currentRuleEntry.MinBreakAfterPeriod))}";

                                // A rest shorter than the period break makes this start open a new
                                // period and day that carries a missing-work-period violation.
                                if (duration < currentRuleEntry.MinBreakAfterPeriod)
                                {
                                    isNewPeriod = true;
                                    IsNewDay = true;
                                    violationType = LogbookViolationType.MissingWorkPeriod;
                                    isBreakInsufficient = true;
                                    _message = $"{_message} {logbookLabels.GetNewWorkPeriodWithViolationMessage()}";
                                }

                                break;

                            // Alt or Work Day Break
                            case LogbookBreakType.MinBreakForDay:
                            case LogbookBreakType.MinBreakForDayOverrideWorkDayLimit:
                            case LogbookBreakType.MinBreakForPeriodOrDayOverrideAfterTenHoursWorked:
                                _message = $"{_message} {string.Format(logbookLabels.GetBreakRequiredNote(), _commonFunctions.FormatSecondsToHours(currentRuleEntry.MinBreakAfterDay))}";
                                formattedMessage = $"{formattedMessage} {string.Format(logbookLabels.GetBreakRequiredMessage(), _commonFunctions.FormatSecondsToHours(currentRuleEntry.MinBreakAfterDay))}";

                                // A rest shorter than the day break opens a new day with a
                                // missing-work-day violation, but the period stays current.
                                if (duration < currentRuleEntry.MinBreakAfterDay)
                                {
                                    IsNewDay = true;
                                    violationType = LogbookViolationType.MissingWorkDay;
                                    isBreakInsufficient = true;
                                    _message = $"{_message} {logbookLabels.GetNewWorkDayWithViolationMessage()}";
                                }

                                break;
                        }

                        if (isBreakInsufficient)
                        {
                            formattedMessage = $"{formattedMessage} {logbookLabels.GetRestTimeInsufficientMessage()}";
                        }
                        else if (duration >= currentRuleEntry.MinBreakAfterPeriod)
                        {
                            isNewPeriod = true;
                            IsNewDay = true;

                            if (lastElog != null)
                            {
                                _message = string.Format(logbookLabels.GetRestTimeDurationAndPeriodDateTimeNoteMessage(), _commonFunctions.FormatDuration(duration), _timeManager.ToLocalDateTime(lastElog.EntryTimeStamp.GetValueOrDefault()).ToString(LocalisedDateFormats.GetDateTimeFormat()));
                                formattedMessage = string.Format(logbookLabels.GetRestTimeDurationAndPeriodDateTimeNoteMessage(), _commonFunctions.FormatDuration(duration), _timeManager.ToLocalDateTime(lastElog.EntryTimeStamp.GetValueOrDefault()).ToString(LocalisedDateFormats.GetDateTimeFormat()));
                            }

                            formattedMessage = $"{formattedMessage} {logbookLabels.GetNewWorkPeriodMessage()}";
                            _message = $"{_message} {logbookLabels.GetNewWorkPeriodNoteMessage()}";
                        }
                        else if (duration >= currentRuleEntry.MinBreakAfterDay && duration < currentRuleEntry.MinBreakAfterPeriod)
                        {
                            IsNewDay = true;
                            _message = $"{_message} {logbookLabels.GetNewWorkDayNote()}";
                            formattedMessage = $"{formattedMessage} {logbookLabels.GetNewWorkDayMessage()}";
                        }
                        else if (AppConfigurationManager.CountryCode == CountryCode.NZ)
                        {
                            _message = string.Empty;
                            formattedMessage = $"{formattedMessage} {logbookLabels.GetCurrentWorkDayMessage()}";
                        }
                    }

                    // Within the same day, with a valid due time and no existing work-day limit
                    // violation, starting after that due time adds a limit-exceeded warning to
                    // both messages.
                    if (!IsNewDay && _commonFunctions.ValidDate(Main.Current.DriverState.WorkDayLimitDueTime) && Main.Current.DriverState.WorkDayLimitViolation == null)
                    {
                        if (_commonFunctions.CompareDateTime(startTimeUtc, Main.Current.DriverState.WorkDayLimitDueTime) > 0)
                        {
                            var workDayLimitExceedWarning = string.Format(logbookLabels.GetWorkDayLimitExceededMessage(), _commonFunctions.FormatSecondsToHours(currentRuleEntry.MinBreakAfterDay));
                            _message = $"{_message} {workDayLimitExceedWarning}";
                            formattedMessage = $"{formattedMessage} {workDayLimitExceedWarning}";
                        }
                    }

                    var lastEntryManual = false;
                    // A missing or unparsable USER_ENTERED attribute leaves lastEntryManual false.
                    bool.TryParse(_commonFunctions.GetAttributeValue(lastElog.Attributes, "USER_ENTERED"), out lastEntryManual);

                    // A manually entered last finish overrides the analysis above. It forces a new
                    // day, clears the violation flag and replaces both messages; only a backdated
                    // start keeps a displayed line.
                    if (lastEntryManual)
                    {
                        IsNewDay = true;
                        isBreakInsufficient = false;
                        formattedMessage = string.Empty;
                        _message = logbookLabels.GetNewWorkDayManualEntriesNote();

                        if (isBackdated)
                        {
                            formattedMessage = string.Format(GetString(Resource.String.logbook_start_work_backdated_text), backdatedTimeLocal.ToString(LocalisedDateFormats.GetDateTimeFormat()));
                        }
                    }
                }
                else
                {
                    IsNewDay = true;
                    _message = $"{_message} {logbookLabels.GetNewWorkDayNote()}";
                    formattedMessage = $"{formattedMessage} {logbookLabels.GetNewWorkDayMessage()}";
                }


                // A new day restarts work-day hours. A same-day start after a short rest counts
                // that rest as time worked in both the day and shift totals.
                if (IsNewDay)
                {
                    totalWorkDayHours = 0;
                }
                else if (hasMetMinBreak == false)
                {
                    totalWorkDayHours = totalWorkDayHours + duration;
                    totalShiftHours = totalShiftHours + duration;
                }

                if (isNewPeriod)
                {
                    totalShiftHours = 0;
                }

                // A backdated start resets the limits from the last finish time, converted back to
                // UTC, instead of the chosen time.
                SetWorkDayLimitAndWorkPeriodDayHoursLeft(IsNewDay, isBackdated ? _timeManager.ToUniversalTime(backdatedTimeLocal) : startTimeUtc, totalShiftHours, totalWorkDayHours);
            }
            else
            {
                IsNewDay = true;
                _message = logbookLabels.GetNewWorkDayNote();
                formattedMessage = logbookLabels.GetNewWorkDayMessage();

                SetWorkDayLimitAndWorkPeriodDayHoursLeft(true, startTimeUtc);
            }

            // Only the formatted text is displayed; _message travels back to the caller in the
            // result.
            messageTextView.TextFormatted = HtmlUtil.FromHtml(formattedMessage);
        }
    }
}
