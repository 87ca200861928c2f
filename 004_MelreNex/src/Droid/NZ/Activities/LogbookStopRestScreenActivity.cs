/*
 * Ends a logbook rest entry from a popup: the driver picks an end date and time, the rest length
 * is checked against the logbook rules strategy, and the result goes back to the caller as Intent
 * extras. OnCreate resolves the services and calls setupDateTime, which assigns dateSpinner and
 * timePicker. Only after that does it run validateRestDuration, which reads both controls. Date
 * and time changes rerun validateRestDuration, which refreshes isValidRest,
 * minimumRequiredBreakMet and the message text. On submit the end time and, when driving follows,
 * the odometer are validated; the activity then awaits a location, packs the extras, sets
 * Result.Ok and finishes.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Cirrious.CrossCore;
using MelreNex.Core.Shared;
using Driver.Core.Location;
using Android.Views;
using MelreNex.Core.Shared.Enums;
using Driver.Core;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Logging;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Models;
using MelreNex.Droid.NZ.Util;
using MelreNex.Droid.NZ.ViewControllers;
using MelreNex.Core.Shared.Utils.Interfaces;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "STOP REST", Theme = "@style/eroadinputdialog", WindowSoftInputMode = Android.Views.SoftInput.AdjustResize  | Android.Views.SoftInput.StateHidden)]
    public class LogbookStopRestScreenActivity : BaseLogbookPopupScreenActivity
    {

        #region Properties



        /// <summary>
        /// Cleared whenever the odometer text changes, and passed by ref to
        /// ViewHelper.ValidateOdometerValue, so a changed reading must be confirmed again on the
        /// next submit.
        /// </summary>
        bool distanceConfirmed;

        /// <summary>
        /// Holds the old value handed to the depot override callback; sent as null when empty.
        /// </summary>
        string odometerFromDepot;

        /// <summary>
        /// Set by validateRestDuration; true only when the minimum break is met and
        /// CheckForInsufficientBreak reports no insufficient break.
        /// </summary>
        bool isValidRest;

        LocationInputUtil _locationInputHelper;

        IAssociationManager _associationManager;

        ICommonFunctions _commonFunctions;

        ITimeManager _timeManager;

        IVehicleManager _vehicleManager;

        ILogger _logger;

        IDeviceModel _deviceModel;

        /// <summary>
        /// Taken once in OnCreate and used as "now" for the default picker time, the date list, the
        /// rule checks and the manual flag on submit.
        /// </summary>
        DateTime currentTimeUtc;

        bool timePickerVisible;

        TimePicker timePicker;

        /// <summary>
        /// Holds the last return value of validateRestDuration, which reflects only the
        /// minimum-break check, so it can be true while isValidRest is false.
        /// </summary>
        bool minimumRequiredBreakMet;

        Spinner dateSpinner;

        /// <summary>
        /// Read from the intent ticks; a missing extra gives 0 ticks, that is DateTime.MinValue, so
        /// validateEndTime's earlier-than check then never fails.
        /// </summary>
        private DateTime _PreviousEventTimeUtc;

        #endregion


        #region Lifecyle methods
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.LogbookStopRestScreen);
            // The popup is only dismissed through its buttons, not by a tap outside it.
            SetFinishOnTouchOutside(false);

            _PreviousEventTimeUtc = new DateTime(Intent.GetLongExtra(INTENT_PARAM_ENTRY_START_TIME_TICKS, 0));
            _associationManager = Mvx.Resolve<IAssociationManager>();
            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _timeManager = Mvx.Resolve<ITimeManager>();
            _vehicleManager = Mvx.Resolve<IVehicleManager>();
            _logger = Mvx.Resolve<ILogger>();
            _deviceModel = Mvx.Resolve<IDeviceModel>();

            var deviceOperations = Mvx.Resolve<IDeviceInfo>();
            var locationManager = Mvx.Resolve<ILocationManager>();
            var mvxMessenger = Mvx.Resolve<Cirrious.MvvmCross.Plugins.Messenger.IMvxMessenger>();
            _locationInputHelper = new LocationInputUtil(this, deviceOperations, locationManager, _deviceModel, mvxMessenger,this);
            _locationInputHelper.Init(FragmentManager);

            _logger.LogMessage("Starting Logbook Stop Rest Activity - OnCreate.", LogLevel.Information, "GARROTODriver.LogbookStopRestScreen");

            this.setupParentObjects();

            var driveAfterRest = Intent.GetBooleanExtra(INTENT_PARAM_DRIVE, false);

            LogbookLabels labels = Main.Current.LogbookRulesStrategy.LogbookLabels;

            FindViewById<TextView>(Resource.Id.txt_title).Text = string.Format("{0} {1} {2}", "Stop", labels.GetEventTypeLabel(LogbookEventType.Rest), labels.GetDialogHeaderOptionalText());

            // Must be set before setupDateTime, which builds the default time and the date list
            // from it.
            currentTimeUtc = _timeManager.CurrentDateTime;

            setupDateTime();

            ToggleOfflineWarningMessage(_deviceModel.IsOnline, null);

            // First check of the default end time, without the manual-rest advice that picker
            // changes append.
            minimumRequiredBreakMet = validateRestDuration(false);

            // Falls back to 0.0 when no vehicle is associated; this value is captured by the
            // submit handler below.
            double currentOdo = _vehicleManager.CurrentVehicle != null ? _vehicleManager.CurrentVehicle.LastOdoReading : 0.0;

            EditText odoTextView = FindViewById<EditText>(Resource.Id.tbOdoReading);
            // The odometer field's listener and its delta panel are only set up when the driver
            // will drive after the rest.
            if (driveAfterRest)
            {
                odoTextView.TextChanged += (sender, e) => { distanceConfirmed = false; };
                var odoDeltaView = FindViewById<FrameLayout>(Resource.Id.rl_odoDelta);
                odoDeltaView.Visibility = ViewStates.Visible;
            }

            // Keeps the replaced value so it can be sent as INTENT_PARAM_ODOMETER_FROM_DEPOT on
            // submit.
            OnDistanceReadingOverride depotDistanceOverride =
                (oldValue, newValue) => { odometerFromDepot = oldValue; };

            // Stores the depot-filled reading, which HandleSubmit compares with the submitted one
            // to set IsDepotOdo.
            OnAutoPopulateDistanceReading depotValueChanged = (s => { DepotPopulatedOdo = s; });

            ImageView autopopulateImageView = FindViewById<ImageView>(Resource.Id.iv_populate);

            var isWorkAssigned = _associationManager.AvailableModules.Contains(ApplicationModule.WorkManager);

            // Reads CurrentVehicle.DepotId, so the depot reading is only filled in when a
            // vehicle is associated.
            if (_vehicleManager.CurrentVehicle != null)
            {
                var autoPopulateDistanceReading = new AutoPopulateDistanceReading(this, _vehicleManager.CurrentVehicle.DepotId, odoTextView, autopopulateImageView,
                    depotDistanceOverride, isWorkAssigned, false, depotValueChanged);

                autoPopulateDistanceReading.Execute();
            }
            FindViewById<Button>(Resource.Id.cancelButton).Click += (sender, e) =>
            {
                SetResult(Result.Canceled);
                Finish();
            };

            submitButton.Enabled = false;

            // currentOdo and driveAfterRest are captured once here, so a later vehicle reading
            // does not change what submit validates against.
            submitButton.Click += (sender, e) => { HandleSubmit(driveAfterRest, currentOdo, odoTextView); };

            PickerLayout = FindViewById<RelativeLayout>(Resource.Id.rl_PickerLayout);
            // Moves the picker panel up by its content height, so it starts out of view, matching
            // timePickerVisible = false.
            PickerLayout.SetY(-Resources.GetDimension(Resource.Dimension.picker_content_height));
            timePickerVisible = false;


            FindViewById<Button>(Resource.Id.btn_done).Click += (sender, e) =>
            {
                timePicker.ClearFocus();
                ToggleTimePicker(false);
            };


        }

        /// <summary>
        /// Runs as an async void click handler. It returns early, leaving the activity open, when
        /// the end time or the odometer fails validation. Otherwise it finishes only after the
        /// location lookup completes.
        /// </summary>
        private async void HandleSubmit(bool driveAfterRest, double currentOdo, EditText odoTextView)
        {
            // Started on every tap, including taps that then fail validation.
            Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.StopRest);

            // Closes the picker first so the time it shows is the one that gets validated.
            timePicker.ClearFocus();
            ToggleTimePicker(false);

            if (!validateEndTime())
            {
                animateError();
                return;
            }

            if (driveAfterRest)
            {
                var errorMessage = string.Empty;
                var isValidOdometerValue = true;
                // The helper reports through the ref arguments: the validity flag, the
                // confirmation state and the message shown on failure.
                ViewHelper.ValidateOdometerValue(this, currentOdo, odoTextView.Text, ref isValidOdometerValue,
                    ref distanceConfirmed, ref errorMessage);

                if (!isValidOdometerValue)
                {
                    alertTextView.Text = errorMessage;
                    animateError();
                    return;
                }
            }

            Intent data = new Intent();

            data.PutExtra(INTENT_PARAM_VALID_REST, isValidRest);

            data.PutExtra(INTENT_PARAM_MIN_REQUIRED_BREAK, minimumRequiredBreakMet);
            data.PutExtra(INTENT_PARAM_DRIVE, driveAfterRest);

            // Awaited before any result is set, so the activity stays open until the GPS and input
            // location resolves.
            var location = await _locationInputHelper.GetLocationFromGpsAndInput();

            data.PutExtra("location", JsonHelper.LocationToJson(location));

            if (driveAfterRest && !string.IsNullOrEmpty(odoTextView.Text))
            {
                // The typed reading is converted to kilometres for the configured country before
                // it is formatted and sent.
                var updatedOdometer =LocalisedDistance.ConvertToKmFromUserInput(AppConfigurationManager.CountryCode, Convert.ToDouble(odoTextView.Text));
                data.PutExtra(INTENT_PARAM_ODOMETER, _commonFunctions.FormatOdometer(updatedOdometer));
                // True when the formatted submitted reading equals the depot-filled string, e.g. a
                // depot value left unedited.
                IsDepotOdo = DepotPopulatedOdo == _commonFunctions.FormatOdometer(updatedOdometer);
                data.PutExtra(INTENT_PARAM_IS_ODOMETER_FROM_DEPOT, IsDepotOdo);
                data.PutExtra(INTENT_PARAM_ODOMETER_FROM_DEPOT,
                    string.IsNullOrEmpty(odometerFromDepot) ? null : odometerFromDepot);
            }

            var date = DateTime.ParseExact(dateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);

            // Seconds come from the current time, so an unchanged pick lines up with now, not with
            // the start of the minute.
            DateTime selectedDateTime =
                new DateTime(date.Year, date.Month, date.Day, TimePickerUtil.GetHour(timePicker), TimePickerUtil.GetMinute(timePicker), _timeManager.CurrentDateTime.Second);

            DateTime unSpecifiedDateTimeUtc = _timeManager.ToUniversalTime(selectedDateTime, null);
            
            data.PutExtra(INTENT_PARAM_END_TIME_TICKS, unSpecifiedDateTimeUtc.Ticks);
            // Marked manual whenever CompareDateTime reports that the chosen UTC end time differs
            // from the time snapshot taken in OnCreate.
            data.PutExtra(INTENT_PARAM_MANUAL, _commonFunctions.CompareDateTime(unSpecifiedDateTimeUtc, this.currentTimeUtc) != 0);

            SetResult(Result.Ok, data);

            Finish();
        }


        /// <summary>
        /// Measures the rest from the cleaned start of the current entry to the chosen end time,
        /// then picks one message tier and sets isValidRest. It returns only whether the minimum
        /// break was met.
        /// </summary>
        private bool validateRestDuration(bool addManualRestAdvise)
        {
            LogbookLabels labels = Main.Current.LogbookRulesStrategy.LogbookLabels;

            TextView errorMessageTextView = FindViewById<TextView>(Resource.Id.txt_LogMessageContent);
            var restDurationText = string.Empty;

            var date = DateTime.ParseExact(dateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);

            DateTime selectedDateTime =
                new DateTime(date.Year, date.Month, date.Day, TimePickerUtil.GetHour(timePicker), TimePickerUtil.GetMinute(timePicker), _timeManager.CurrentDateTime.Second);

            DateTime selectedDateTimeUtc = _timeManager.ToUniversalTime(selectedDateTime, null);

            // A null entry timestamp becomes DateTime.MinValue, which makes the measured rest span
            // very long.
            DateTime startTimeStampCleaned = _commonFunctions.CleanTime(Main.Current.DriverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault());
            TimeSpan ts = selectedDateTimeUtc.Subtract(startTimeStampCleaned);
            double totalSeconds = ts.TotalSeconds;

            LogbookDriverState driverState = Main.Current.DriverState;

            bool breakEnough = Main.Current.LogbookRulesStrategy.HasMinimumRequiredBreakDurationMet(driverState.CurrentRule, ts);
            

            if (!breakEnough)
            {
                restDurationText = labels.GetRestInsufficientWarningMessage();
                isValidRest = false;
            }
            else
            {

                // The required break type depends on the driving, work-day and work-period
                // durations and on whether a work-day limit violation already exists.
                LogbookBreakType breakTypeRequired = Main.Current.LogbookRulesStrategy.GetBreakTypeRequired(driverState.CurrentRule, driverState.DrivingDuration, driverState.WorkDayDuration, driverState.WorkPeriodDuration,
                    driverState.WorkDayLimitViolation != null);

                var isBreakInsufficient = Mvx.Resolve<ILogbookViolationNzManager>().CheckForInsufficientBreak(driverState.CurrentRule,
                    breakTypeRequired, selectedDateTimeUtc, currentTimeUtc);

                // Even a break that meets the minimum is marked invalid when the violation manager
                // flags it as insufficient for the required break type.
                if (isBreakInsufficient)
                {
                    restDurationText = labels.GetRestInsufficientCreateViolationMessage();

                    isValidRest = false;
                }
                else
                {
                    // The period threshold is checked before the day threshold, so a rest meeting
                    // both shows the new-period message.
                    if (totalSeconds >= driverState.CurrentRule.MinBreakAfterPeriod)
                    {
                        restDurationText = labels.GetBreakEnoughForNewPeriodMessage();
                    }
                    else if (totalSeconds >= driverState.CurrentRule.MinBreakAfterDay)
                    {
                        restDurationText = labels.GetBreakEnoughForNewDayMessage();
                    }
                    else if (_commonFunctions.CompareDateTime(currentTimeUtc, driverState.WorkDayLimitDueTime) > 0)
                    {
                        restDurationText = labels.GetBreakPassedContinuousRestTimeMessage();
                    }
                    else
                    {
                        restDurationText = labels.GetRestSufficientMessage();
                    }

                    isValidRest = true;
                }
            }

            // The advice is appended only for calls made after the user changes the date or time.
            if(addManualRestAdvise)
            {
                restDurationText += " " + labels.GetModifyEndTimeManualRestAdviseMessage();
            }

            restDurationText += " " + GetString(Resource.String.LogMessageContentConclusion);
            

            errorMessageTextView.Text = restDurationText;

            // Returns breakEnough rather than isValidRest.
            return breakEnough;
        }


        /// <summary>
        /// Fills the time text and picker with the local snapshot time, sets whether manual edits
        /// are allowed, and builds the date list. It also wires the change handlers that revalidate
        /// the rest.
        /// </summary>
        private void setupDateTime()
        {
            DateTime currentEntryTimeStampUtc = Main.Current.DriverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault();
            DateTime currentEntryTimeStampLocal = _timeManager.ToLocalDateTime(currentEntryTimeStampUtc, null);

            DateTime currentTimeLocal = _timeManager.ToLocalDateTime(currentTimeUtc, null);

            EditText timeText = FindViewById<EditText>(Resource.Id.et_time);
            timeText.Text = currentTimeLocal.ToString(Main.TIME_FORMAT);

            dateSpinner = FindViewById<Spinner>(Resource.Id.spn_date);

            timePicker = FindViewById<TimePicker>(Resource.Id.tp_time);

            TimePickerUtil.SetHour(timePicker, currentTimeLocal.Hour);

            TimePickerUtil.SetMinute(timePicker, currentTimeLocal.Minute);

            // The first ItemSelected call is skipped, and until it happens focus changes do not
            // open the picker.
            bool firstTimeHit = true;

            var isWorkAssigned = _associationManager.AvailableModules.Contains(ApplicationModule.WorkManager);

            // Manual edits are locked only when the driver disallows them and the WorkManager
            // module is not available.
            if (Mvx.Resolve<IDriverManager>().CurrentDriver.DisAllowManualEntries && !isWorkAssigned)
            {
                dateSpinner.Enabled = false;
                timePicker.Enabled = false;
                timeText.Enabled = false;
            }
            else
            {
                dateSpinner.Enabled = true;
                timePicker.Enabled = true;
                timeText.Enabled = true;

            }

            dateSpinner.ItemSelected += (sender, e) =>
            {
                if (!firstTimeHit)
                {
                    var date = DateTime.ParseExact(dateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);

                    DateTime selectedDateTime =
                        new DateTime(date.Year, date.Month, date.Day, TimePickerUtil.GetHour(timePicker), TimePickerUtil.GetMinute(timePicker), _timeManager.CurrentDateTime.Second);


                    timeText.Text = selectedDateTime.ToString(Main.TIME_FORMAT);

                    minimumRequiredBreakMet = validateRestDuration(true);
                    
                }

                firstTimeHit = false;
            };

            //setup the date spinner values
            DateTime nowTime = new DateTime(currentTimeLocal.Year, currentTimeLocal.Month, currentTimeLocal.Day, currentTimeLocal.Hour, currentTimeLocal.Minute, 0);
            // Uses the entry's date with the current time of day; the loop below compares date
            // parts only.
            DateTime startTime = new DateTime(currentEntryTimeStampLocal.Year, currentEntryTimeStampLocal.Month, currentEntryTimeStampLocal.Day, currentTimeLocal.Hour, currentTimeLocal.Minute, 0);

            IList<string> dateList = new List<string>();

            // Lists days from today back to the entry's date, newest first, so the default
            // selection is today. For example, an entry on the 3rd and now on the 5th gives 5th,
            // 4th, 3rd.
            while (_commonFunctions.CompareDatePartOnly(startTime, nowTime) <= 0)
            {
                dateList.Add(nowTime.ToString(Main.DATE_FORMAT));
                nowTime = nowTime.AddHours(-24);
            }

            // If the entry's date is after today's, the loop adds nothing, so the list falls back
            // to today alone.
            if (dateList.Count == 0)
            {
                dateList.Add(nowTime.ToString(Main.DATE_FORMAT));
            }

            ArrayAdapter<string> dateAdapter = new ArrayAdapter<string>(this, Resource.Layout.LogbookScreenSpinner, dateList);
            dateAdapter.SetDropDownViewResource(Resource.Layout.LogbookScreenSpinnerDropDown);
            dateSpinner.Adapter = dateAdapter;

            // Each time change updates the text field and reruns validation with the manual
            // advice.
            timePicker.TimeChanged += (sender, e) =>
            {
                var date = DateTime.ParseExact(dateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);


                DateTime selectedDateTime =
                    new DateTime(date.Year, date.Month, date.Day, TimePickerUtil.GetHour(timePicker), TimePickerUtil.GetMinute(timePicker), _timeManager.CurrentDateTime.Second);

                timeText.Text = selectedDateTime.ToString(Main.TIME_FORMAT);

                minimumRequiredBreakMet = validateRestDuration(true);
                
            };

            timeText.Click += (sender, e) =>
            {
                ToggleTimePicker(timePickerVisible);
            };

            // Focusing the time field opens the picker, but only after the spinner's first
            // selection event.
            timeText.FocusChange += (sender, e) =>
            {
                if (!firstTimeHit)
                {
                    if (timeText.IsFocused)
                    {
                        ToggleTimePicker(true);
                    }
                }
            };

        }

        /// <summary>
        /// Rejects an end time later than the current time or earlier than _PreviousEventTimeUtc.
        /// It writes the reason to alertTextView and returns false.
        /// </summary>
        bool validateEndTime()
        {
            DateTime currentTimeLocal = this._timeManager.CurrentDateTime;

            var date = DateTime.ParseExact(dateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);

            // Seconds start at zero here, unlike the other builders, which take them from the
            // current time.
            DateTime selectedDateTime =
                new DateTime(date.Year, date.Month, date.Day, TimePickerUtil.GetHour(timePicker), TimePickerUtil.GetMinute(timePicker), 0);
            DateTime selectedDateTimeUtc = _timeManager.ToUniversalTime(selectedDateTime, null);

            // When the chosen hour and minute equal the current ones, the current seconds are
            // added. For example, 14:05 picked at 14:05:37 becomes 14:05:37 and is not seen as
            // future.
            if (selectedDateTimeUtc.Hour == currentTimeLocal.Hour && selectedDateTimeUtc.Minute == currentTimeLocal.Minute)
            {
                selectedDateTimeUtc = selectedDateTimeUtc.AddSeconds(currentTimeLocal.Second);
            }

            if (_commonFunctions.CompareDateTime(selectedDateTimeUtc, currentTimeLocal) > 0)
            {
                alertTextView.Text = GetString(Resource.String.LogMessage_Cannot_AddEventInFuture);
                return false;
            }

            if (_commonFunctions.CompareDateTime(this._PreviousEventTimeUtc, selectedDateTimeUtc) > 0)
            {
                alertTextView.Text = GetString(Resource.String.LogMessage_Cannot_AddEventAfterNextEventTime);
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// The location input helper is resumed along with the activity.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            _locationInputHelper.OnResume();
        }
    }
}
