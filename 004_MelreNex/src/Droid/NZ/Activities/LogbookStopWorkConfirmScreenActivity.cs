/*
 * Shows the finish-work confirmation dialog. It reads the entry start time, current time and an
 * optional message from the launching intent, lets the driver pick an end date and time, and asks
 * for an odometer reading when the current entry is work. Changes to the date spinner or time
 * picker mark the entry as manual and refresh the summary through calculateDuration and
 * getConfirmMessage. On submit, the chosen local time is converted to UTC and checked against the
 * start and current times. If it passes, it is returned as an OK result with notes, odometer data
 * and a location from LocationInputUtil. Back returns Canceled with no data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Exceptions;
using MelreNex.Core.Shared.Logging;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.Listeners;
using MelreNex.Droid.NZ.ViewControllers;
using MelreNex.Droid.NZ.Util;

namespace MelreNex.Droid.NZ.Activities
{

    [Activity(Label = "STOP WORK CONFIRMATION", Theme = "@style/eroadinputdialog", WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class LogbookStopWorkConfirmScreenActivity :
        BaseLogbookPopupScreenActivity

    {
        /// <summary>
        /// Message from the intent; when it is non-empty it replaces the computed work summary
        /// text.
        /// </summary>
        private string _message;
        private DateTime startTimeUtc;
        private DateTime _currentTimeUtc;
        private DateTime _currentTime;
        /// <summary>
        /// Becomes true once the driver changes the date or time, or when the current entry is a
        /// rest; it is returned to the caller as INTENT_PARAM_MANUAL.
        /// </summary>
        private bool manualEntry;
        /// <summary>
        /// Cleared by every odometer edit and updated through ref by ValidateOdometerValue on
        /// submit, so a confirmation only covers the reading as it was when confirmed.
        /// </summary>
        private bool distanceConfirmed;
        private bool minBreakForDayOrPeriodMet;

        /// <summary>
        /// Holds the negation of the last toggleTimePicker argument and is passed back as the next
        /// click's argument, so successive clicks on the end-time box alternate between hiding and
        /// showing.
        /// </summary>
        private bool timePickerVisible;
        /// <summary>
        /// Old value handed to the override callback when a depot-filled reading is replaced; it is
        /// only added to the result when it is non-empty.
        /// </summary>
        private String odometerFromDepot;

        private TimePicker timePicker;
        private Spinner endDateSpinner;
        private TextView messageTextView;
        private EditText odoTextView;
        private LocationInputUtil _locationInputHelper;
        private ICommonFunctions _commonFunctions;
        private ITimeManager _timeManager;
        private IVehicleManager _vehicleManager;
        private ILogger _logger;
        private IDeviceModel _deviceModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();
            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _timeManager = Mvx.Resolve<ITimeManager>();
            _vehicleManager = Mvx.Resolve<IVehicleManager>();
            _deviceModel = Mvx.Resolve<IDeviceModel>();

            IDeviceInfo deviceInfo = Mvx.Resolve<IDeviceInfo>();
            ILocationManager ogsManager = Mvx.Resolve<ILocationManager>();
            IMvxMessenger messenger = Mvx.Resolve<IMvxMessenger>();
            
            _locationInputHelper = new LocationInputUtil(this, deviceInfo, ogsManager, _deviceModel, messenger, this);

            _logger.LogMessage("Starting Logbook Stop Work Confirm Activity - OnCreate.", LogLevel.Debug, "GARROTODriver.LogbookStopWorkConfirmScreen");
            
            SetContentView(Resource.Layout.LogbookStopWorkConfirmScreenActivity);

            _locationInputHelper.Init(FragmentManager);

            // Touching outside the dialog does not close it, so only Back or a successful Submit
            // ends it.
            this.SetFinishOnTouchOutside(false);

            setupParentObjects();

            ToggleOfflineWarningMessage(_deviceModel.IsOnline, "Your device is currently offline. Ensure an online connection is reestablished before starting or re-starting work to avoid Logbook inconsistencies.");

            var labels = Main.Current.LogbookRulesStrategy.LogbookLabels;

            FindViewById<TextView>(Resource.Id.headerTxtView).Text = string.Format("{0} {1}",
                labels.GetEventTypeLabel(LogbookEventType.FinishWork), "Confirmation");

            // A missing tick extra reads as 0, which gives DateTime.MinValue; both times are kept
            // in UTC and converted to local time for display.
            startTimeUtc = new DateTime(Intent.GetLongExtra(INTENT_PARAM_ENTRY_START_TIME_TICKS, 0));
            var startTime = _timeManager.ToLocalDateTime(startTimeUtc);
            _message = Intent.GetStringExtra(INTENT_PARAM_MESSAGE);
            _currentTimeUtc = new DateTime(Intent.GetLongExtra(INTENT_PARAM_CURRENT_TIME_TICKS, 0));
            _currentTime = _timeManager.ToLocalDateTime(_currentTimeUtc);

            // Passed through unchanged into the result intent on submit.
            minBreakForDayOrPeriodMet = Intent.GetBooleanExtra(INTENT_PARAM_MIN_BREAK_DAYPERIOD_MET, false);

            var logbookManager = Mvx.Resolve<ILogbookManager>();
            var dayEntries = logbookManager.GetWorkDayLogbookEntries(Main.Current.DriverState.CurrentPeriod);
            var duration = logbookManager.CalculateWorkHours(dayEntries);
            var violations = logbookManager.CountLogbookViolations(dayEntries);
            manualEntry = false;

            EditText endTimeText = FindViewById<EditText>(Resource.Id.endTimeText);

            // The end-time box starts at the current local time; calculateDuration rewrites it
            // whenever the date or time selection changes.
            endTimeText.Text = _timeManager.ToLocalDateTime(_currentTimeUtc).ToString(Main.TIME_FORMAT);

            var finishWorkRestTextHeader = FindViewById<TextView>(Resource.Id.endWorkScreenRestTxtView);
            var finishWorkRestTextValue = FindViewById<TextView>(Resource.Id.endWorkScreenRestValue);

            // The required rest line is shown only when the rules strategy asks for it, and its
            // text depends on the current rule and the next nearest break type.
            if (Main.Current.LogbookRulesStrategy.ShowRequiredRestOnFinish())
            {
                finishWorkRestTextHeader.Visibility = ViewStates.Visible;
                finishWorkRestTextValue.Visibility = ViewStates.Visible;
                finishWorkRestTextValue.Text =
                    Main.Current.LogbookRulesStrategy.GetRequiredRestDurationText(Main.Current.DriverState.CurrentRule, Main.Current.DriverState.NextNearestBreakType);
            }
            else
            {
                finishWorkRestTextHeader.Visibility = ViewStates.Gone;
                finishWorkRestTextValue.Visibility = ViewStates.Gone;
            }

            messageTextView = FindViewById<TextView>(Resource.Id.messageTextView);

            timePicker = FindViewById<TimePicker>(Resource.Id.timePicker);

            endDateSpinner = FindViewById<Spinner>(Resource.Id.endDateSpinner);

            // Last known odometer reading, or 0 when there is no current vehicle; it is the
            // reference value for ValidateOdometerValue on submit.
            var currentOdo = _vehicleManager.CurrentVehicle != null ? _vehicleManager.CurrentVehicle.LastOdoReading : 0;

            //Odometer Reading
            odoTextView = FindViewById<EditText>(Resource.Id.editText_Odometer_StopWork);

            // The odometer field, its label and its unit are made visible only for a work entry;
            // for any other entry type they keep their layout visibility.
            if (Main.Current.DriverState.CurrentEntry.EventType == LogbookEventType.Work)
            {
                odoTextView.TextChanged += (sender, e) => { distanceConfirmed = false; };
                FindViewById<TextView>(Resource.Id.lblTxtView_Distance_StopWork).Visibility = ViewStates.Visible;
                var odoUnit = FindViewById<TextView>(Resource.Id.lblTxtView_DisUnit_StopWork);
                odoUnit.Visibility = ViewStates.Visible;
                odoUnit.Text = LocalisedDistance.GetDistanceUnit(AppConfigurationManager.CountryCode);
                odoTextView.Visibility = ViewStates.Visible;
            }
            // The override callback keeps the replaced value for INTENT_PARAM_ODOMETER_FROM_DEPOT.
            // The auto-populate callback stores the depot value in DepotPopulatedOdo, which submit
            // compares against the typed reading.
            OnDistanceReadingOverride onDistanceReadingOverride = (string oldValue, string newValue) => { odometerFromDepot = oldValue; };
            OnAutoPopulateDistanceReading onAutoPopulateDistanceReading = (string s) => { DepotPopulatedOdo = s; };
            var hasDepotModule = Mvx.Resolve<IAssociationManager>().AvailableModules.Contains(ApplicationModule.Depot);
            // Fills the odometer box from the vehicle's depot, passing a null depot id when there
            // is no current vehicle.
            new AutoPopulateDistanceReading(this, _vehicleManager.CurrentVehicle != null ? _vehicleManager.CurrentVehicle.DepotId : (long?)null, odoTextView, null,
                onDistanceReadingOverride, hasDepotModule, false, onAutoPopulateDistanceReading).Execute();

            // Shared by the spinner and focus handlers. The first spinner selection event, which a
            // Spinner raises by itself once its adapter is populated, is ignored. Only after that
            // event does focus on the end-time box open the picker.
            bool firstTimeHit = true;
            var driver = Mvx.Resolve<IDriverManager>().CurrentDriver;
            // Date and time inputs are locked only when the driver is barred from manual entries
            // and the depot module is also absent; the rest branch below can lock them again.
            if (driver.DisAllowManualEntries && !hasDepotModule)
            {
                endDateSpinner.Enabled = false;
                timePicker.Enabled = false;
                endTimeText.Enabled = false;
            }
            else
            {
                endDateSpinner.Enabled = true;
                timePicker.Enabled = true;
                endTimeText.Enabled = true;
            }

            // A real date change marks the entry as manual and refreshes the summary with
            // recalculated hours.
            endDateSpinner.ItemSelected += (sender, e) =>
            {
                if (!firstTimeHit)
                {
                    manualEntry = true;
                    duration = calculateDuration(dayEntries);
                    getConfirmMessage(labels, duration, violations);
                }
                firstTimeHit = false;
            };

            // Midnight of the current local date, used as the newest entry in the date list.
            var earliestDate = new DateTime(_currentTime.Year, _currentTime.Month, _currentTime.Day);
            var earliestSelectionDate = new DateTime(startTime.Year, startTime.Month, startTime.Day);

            var dates = new List<string>();

            // Walks back one day at a time from today to the start date, so the list is newest
            // first and index 0 (today) is selected by default. For example, a start on the 3rd
            // with today being the 5th gives 5th, 4th, 3rd.
            while (_commonFunctions.CompareDatePartOnly(earliestSelectionDate, earliestDate) <= 0)
            {
                dates.Add(earliestDate.ToString(Main.DATE_FORMAT));
                earliestDate = earliestDate.AddHours(-24);
            }

            // When the start date is later than today the loop adds nothing, so today's date,
            // still held in earliestDate, is added to keep the spinner non-empty.
            if (dates.Count == 0)
                dates.Add(earliestDate.ToString(Main.DATE_FORMAT));

            var spinnerArrayAdapter = new ArrayAdapter<string>(this, Resource.Layout.AutoDateSpinnerLayout, dates);
            spinnerArrayAdapter.SetDropDownViewResource(Resource.Layout.SpinnerDropDownLayout);

            endDateSpinner.Adapter = spinnerArrayAdapter;

            // The picker starts at the current local hour and minute, matching the end-time box.
            TimePickerUtil.SetHour(timePicker, _currentTime.Hour);
            TimePickerUtil.SetMinute(timePicker, _currentTime.Minute);

            // Any picker change marks the entry as manual and refreshes the summary text.
            timePicker.TimeChanged += (sender, e) =>
            {
                manualEntry = true;
                duration = calculateDuration(dayEntries);
                getConfirmMessage(labels, duration, violations);
            };

            // Passes the stored flag, which toggleTimePicker then negates, so repeated clicks
            // alternate the picker's position.
            endTimeText.Click += (sender, e) =>
            {
                toggleTimePicker(timePickerVisible);
            };

            // Focus only opens the picker after the first spinner event has passed, so focus
            // gained during setup does not slide it in.
            endTimeText.FocusChange += (sender, e) =>
            {
                if (!firstTimeHit)
                {
                    if (endTimeText.IsFocused)
                    {
                        toggleTimePicker(true);
                    }
                }
            };

            // For a rest entry, the end is fixed to the rest start time from the intent. The
            // spinner and picker are set to that time and disabled, all end date and time controls
            // are hidden, and the entry counts as manual.
            if (Main.Current.DriverState.CurrentEntry.EventType.IsRest())
            {
                timePicker.Enabled = false;
                endDateSpinner.Enabled = false;
                var actualRestEndTime = _timeManager.ToLocalDateTime(new DateTime(Intent.GetLongExtra(INTENT_PARAM_REST_START_TIME_TICKS, 0)));
                int pos = spinnerArrayAdapter.GetPosition(actualRestEndTime.ToString(Main.DATE_FORMAT));
                endDateSpinner.SetSelection(pos);
                TimePickerUtil.SetHour(timePicker, actualRestEndTime.Hour);
                TimePickerUtil.SetMinute(timePicker, actualRestEndTime.Minute);
                manualEntry = true;

                FindViewById<TextView>(Resource.Id.lbl_endDate).Visibility = ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.lbl_endTime).Visibility = ViewStates.Gone;
                timePicker.Visibility = ViewStates.Gone;
                endDateSpinner.Visibility = ViewStates.Gone;
                endTimeText.Visibility = ViewStates.Gone;
            }

            // The first summary uses the work hours computed from the day's entries before any
            // change.
            getConfirmMessage(labels, duration, violations);

            var goBackButton = FindViewById<Button>(Resource.Id.backButton);
            goBackButton.Click += (sender, e) =>
            {
                SetResult(Result.Canceled);
                this.Finish();
            };

            FindViewById<TextView>(Resource.Id.notesLabelTextView).Text = labels.GetNotesText();

            TextView noteTextView = FindViewById<TextView>(Resource.Id.noteTextView);
            noteTextView.Hint = labels.GetNotesHintText();
            noteTextView.SetOnKeyListener(new InputTextKeyListener());
            submitButton.Enabled = false;

            submitButton.Click += async (sender, e) =>
            {
                Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.FinishWork);

                timePicker.ClearFocus();
                Window.SetSoftInputMode(SoftInput.StateHidden);

                // The end is the selected date plus the picker's hour and minute, with the seconds
                // taken from the current UTC time. It is built as local time and then converted to
                // UTC.
                var date = DateTime.ParseExact(endDateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);
                var dt = new DateTime(date.Year, date.Month, date.Day, TimePickerUtil.GetHour(timePicker), TimePickerUtil.GetMinute(timePicker), _currentTimeUtc.Second);
                var dtUtc = _timeManager.ToUniversalTime(dt);

                // When the chosen end equals the start, the end is moved one second after the
                // start, so the start-after-end check below passes.
                if (_commonFunctions.CompareDateTime(startTimeUtc, dtUtc) == 0) // Time has not changed
                {
                    dtUtc = startTimeUtc.AddSeconds(1);
                }
                // The cleaned current time is the upper bound for the chosen end.
                var cleanedCurrentTime = _commonFunctions.CleanTime(_timeManager.CurrentDateTime);
                bool canContinue = true;
                string cancelReason = string.Empty;
                // A work entry must pass odometer validation, which can clear canContinue and
                // supply a reason. A rest entry in NZ instead takes its end straight from the
                // intent's rest start ticks, replacing the picked value.
                if (Main.Current.DriverState.CurrentEntry.EventType == LogbookEventType.Work)
                {
                    ViewHelper.ValidateOdometerValue(this, currentOdo, odoTextView.Text, ref canContinue,
                        ref distanceConfirmed, ref cancelReason);
                }
                else if (Main.Current.DriverState.CurrentEntry.EventType.IsRest() &&
                    AppConfigurationManager.CountryCode == CountryCode.NZ)
                {
                    dtUtc = new DateTime(Intent.GetLongExtra(INTENT_PARAM_REST_START_TIME_TICKS, 0));
                }

                if (!canContinue)
                {
                    alertTextView.Text = cancelReason;
                }
                if (canContinue)
                {
                    // An end later than the current time is rejected first; otherwise an end
                    // earlier than the start is rejected. Either case sets the alert text and
                    // blocks submission.
                    if (_commonFunctions.CompareDateTime(dtUtc, cleanedCurrentTime) > 0)
                    {
                        alertTextView.Text = GetString(Resource.String.err_logbook_manual_entry_gt_current_time);
                        canContinue = false;
                    }
                    else if (_commonFunctions.CompareDateTime(startTimeUtc, dtUtc) > 0)
                    {
                        alertTextView.Text = GetString(Resource.String.err_logbook_manual_entry_gt_start_time);
                        canContinue = false;
                    }
                }

                if (canContinue)
                {
                    string notes = noteTextView.Text.Trim();

                    Intent data = new Intent();
                    data.SetPackage(PackageName);
                    data.SetAction(CoreConstants.IntentFinishWork);
                    data.PutExtra(INTENT_PARAM_END_TIME_TICKS, dtUtc.Ticks);
                    data.PutExtra(INTENT_PARAM_NOTES, notes);
                    data.PutExtra(INTENT_PARAM_RETURN, 0);
                    data.PutExtra(INTENT_PARAM_MANUAL, manualEntry);
                    data.PutExtra(INTENT_PARAM_MIN_BREAK_DAYPERIOD_MET, minBreakForDayOrPeriodMet);
                    // The odometer extras are added only when the box has text. The typed value is
                    // converted from the user's unit to km and formatted, and it counts as a depot
                    // reading only when that formatted string equals DepotPopulatedOdo.
                    if (!string.IsNullOrEmpty(odoTextView.Text))
                    {
                        var odo = LocalisedDistance.ConvertToKmFromUserInput(AppConfigurationManager.CountryCode, Convert.ToDouble(odoTextView.Text));
                        data.PutExtra(INTENT_PARAM_ODOMETER, _commonFunctions.FormatOdometer(odo));
                        data.PutExtra(INTENT_PARAM_IS_ODOMETER_FROM_DEPOT, IsDepotOdo = DepotPopulatedOdo == _commonFunctions.FormatOdometer(odo));
                        data.PutExtra(INTENT_PARAM_ODOMETER_FROM_DEPOT, string.IsNullOrEmpty(odometerFromDepot) ? null : odometerFromDepot);
                    }

                    // The location is awaited before the result is set, so the dialog stays open
                    // until it arrives.
                    DeviceLocation location = await _locationInputHelper.GetLocationFromGpsAndInput();

                    data.PutExtra("location", JsonHelper.LocationToJson(location));

                    SetResult(Result.Ok, data);
                    this.Finish();
                }
                else
                {
                    // Every rejected submit animates the error so the alert text set above is
                    // noticed.
                    animateError();
                }
            };

            PickerLayout = FindViewById<RelativeLayout>(Resource.Id.pickerLayout);
            // The picker panel starts shifted up by its own height, out of view; toggleTimePicker
            // animates it between this position and 0.
            PickerLayout.SetY(-Resources.GetDimension(Resource.Dimension.pickers_height));

            timePickerVisible = false;

            // The hider button always slides the picker out of view.
            FindViewById<Button>(Resource.Id.stopWorkConfirmScreenHider).Click +=
                (sender, e) =>
                {
                    timePicker.ClearFocus();
                    toggleTimePicker(false);
                };

        }

        /// <summary>
        /// Rebuilds the selected end time the same way as submit and writes it into the end-time
        /// box, then returns the work hours recalculated from the day's entries.
        /// </summary>
        private double calculateDuration(IList<Core.Shared.Models.LogbookEntry> dayEntries)
        {
            var date = DateTime.ParseExact(endDateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);
            var dt = new DateTime(date.Year, date.Month, date.Day, TimePickerUtil.GetHour(timePicker), TimePickerUtil.GetMinute(timePicker), _currentTimeUtc.Second);
            FindViewById<EditText>(Resource.Id.endTimeText).Text = dt.ToString(Main.TIME_FORMAT);
            return Mvx.Resolve<ILogbookManager>().CalculateWorkHours(dayEntries);
        }


        /// <summary>
        /// A non-empty intent message is shown as HTML as-is. Otherwise the label's summary
        /// template is filled with the formatted duration and the violation count.
        /// </summary>
        private void getConfirmMessage(LogbookLabels logbookLabels, double duration, int violations)
        {
            if (string.IsNullOrEmpty(_message))
            {
                messageTextView.TextFormatted = HtmlUtil.FromHtml(string.Format(logbookLabels.GetFinishWorkSummaryMessage(), _commonFunctions.FormatDuration(duration), violations.ToString()));
            }
            else
            {
                messageTextView.TextFormatted = HtmlUtil.FromHtml(_message);
            }
        }

        /// <summary>
        /// Forwards resume to the location helper and hides any progress dialog that is still
        /// showing from the launching screen.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            _locationInputHelper.OnResume();
            Mvx.Resolve<IProgressDialogManager>().HideProgressDialog();
        }

        /// <summary>
        /// True slides the picker panel to y 0 and false slides it up by pickers_height, both over
        /// 500 ms. The negated argument is then stored for the next click.
        /// </summary>
        private void toggleTimePicker(bool toggle)
        {
            var y = (int)Resources.GetDimension(Resource.Dimension.pickers_height);
            var animation = Android.Animation.ObjectAnimator.OfFloat(PickerLayout, "y", toggle ? 0 : -y);
            animation.SetDuration(500);
            animation.Start();
            timePickerVisible = !toggle;
        }
    }
}
