/*
 * Collects the start time of a rest, an odometer reading when the current entry is a drive, and a
 * location, then returns them as result extras. The date comes from a spinner that lists local
 * dates from today back to the current entry's date, and the time comes from a time picker that
 * slides into view. The help text comes from the rules strategy's required break type. It is
 * rebuilt with manual-rest advice when the user changes the date or the time. Submit checks that
 * the chosen time is neither in the future nor before the previous event, checks the odometer when
 * driving, awaits a location, and returns UTC ticks with a flag set when the time differs from the
 * time captured at start.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Animation;
using MelreNex.Core.Shared.Managers.Interfaces;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Droid.NZ.ViewControllers;
using MelreNex.Core.Shared.Enums;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Logging;
using Driver.Core.Location;
using MelreNex.Droid.NZ.Util;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Converters;
using Android.Widget;
using MelreNex.Droid.NZ.Models;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "START REST", WindowSoftInputMode = SoftInput.AdjustResize, Theme="@style/eroadinputdialog")]
    public class LogbookStartRestScreenActivity : BaseLogbookPopupScreenActivity
    {
        bool distanceConfirmed;

	    string odometerFromDepot;

        /// <summary>
        /// Current UTC time captured once in OnCreate; it supplies the default picker time, the
        /// seconds of every chosen time and the reference for the manual flag.
        /// </summary>
        DateTime _currentTimeUtc;
        /// <summary>
        /// Holds the negation of the last ToggleTimePicker argument; the time field's click passes
        /// it back, so each click reverses the previous toggle.
        /// </summary>
        bool _timePickerVisible;
        TimePicker timePicker;
        Spinner dateSpinner;
        /// <summary>
        /// Lower bound for the chosen start time; a missing extra gives DateTime.MinValue, so that
        /// check never fails.
        /// </summary>
        DateTime _PreviousEventTimeUtc;
        IAssociationManager _associationManager;
        ICommonFunctions _commonFunctions;
        ITimeManager _timeManager;
        IVehicleManager _vehicleManager;
        ILogger _logger;
        IDeviceModel _deviceModel;
        LocationInputUtil _locationInputHelper;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _PreviousEventTimeUtc = new DateTime(Intent.GetLongExtra(INTENT_PARAM_ENTRY_START_TIME_TICKS, 0));

            SetContentView(Resource.Layout.DialogStartRest);
			SetFinishOnTouchOutside(false);

			var locationManager = Mvx.Resolve<ILocationManager>();
			var deviceInfo = Mvx.Resolve<IDeviceInfo>();
            var messenger = Mvx.Resolve<IMvxMessenger>();
			_associationManager = Mvx.Resolve<IAssociationManager>();
			_commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _timeManager = Mvx.Resolve<ITimeManager>();
			_vehicleManager = Mvx.Resolve<IVehicleManager>();
			_logger = Mvx.Resolve<ILogger>();
			_deviceModel = Mvx.Resolve<IDeviceModel>();

            _logger.LogMessage("Starting Logbook Start Rest Confirmation Activity - OnCreate.", LogLevel.Verbose, "GARROTODriver.LogbookStartRestScreen");

            setupParentObjects();

	        FindViewById<TextView>(Resource.Id.dialog_viewmodel_title).Text = $"{GetString(Resource.String.GenericOdometer)} ({LocalisedDistance.GetDistanceUnit(AppConfigurationManager.CountryCode)})";

            FindViewById<TextView>(Resource.Id.dialog_viewmodel_header).Text = $"{"Start"} {Main.Current.LogbookRulesStrategy.LogbookLabels.GetEventTypeLabel(LogbookEventType.Rest)} {"Confirmation"}";

            // Must be set before SetupDateTime and BuildMessage, which both read it.
            _currentTimeUtc = _timeManager.CurrentDateTime;

            // SetupDateTime assigns dateSpinner and timePicker, which HandleSubmit and the Done
            // button use later.
            SetupDateTime();

            // The first message has no manual-rest advice, because the default time is the current
            // time.
            BuildMessage(false);

            // Captured once here and passed to HandleSubmit, so validation uses the reading from
            // when the dialog opened.
            var currentOdo = _vehicleManager.CurrentVehicle != null ? _vehicleManager.CurrentVehicle.LastOdoReading : 0;

            var odoTextView = FindViewById<EditText>(Resource.Id.viewmodel_distance_reading);

            // The odometer frame and its text hook are only set up when the current entry is a
            // drive; for other event types the reading is neither validated nor returned.
            if(Main.Current.DriverState.CurrentEntry.EventType == LogbookEventType.Drive)
	        {
                odoTextView.TextChanged += delegate { distanceConfirmed = false; };
	            FindViewById<FrameLayout>(Resource.Id.frame_distance_reading).Visibility = ViewStates.Visible;
	        }

            var onDistanceReadingOverride = new OnDistanceReadingOverride((oldValue, newValue) =>
            {
                odometerFromDepot = oldValue;
            });

	        var toggleOdometerSearch = new OnAutoPopulateDistanceReading(s => DepotPopulatedOdo = s);
	        var showProgressBar = FindViewById<ImageView>(Resource.Id.button_progress_bar_loader);

	        bool isMultiLogEnabled = _associationManager.AvailableModules.Contains(ApplicationModule.MultiLog);
	        var depotId = _vehicleManager.CurrentVehicle != null ? _vehicleManager.CurrentVehicle.DepotId : (long?)null;
	        new AutoPopulateDistanceReading(this, depotId, odoTextView, showProgressBar, onDistanceReadingOverride,isMultiLogEnabled, toggleOdometerSearch: toggleOdometerSearch).Execute();

            ToggleOfflineWarningMessage(_deviceModel.IsOnline);

            var cancelBtn = FindViewById<Button>(Resource.Id.viewmodel_button_cancel);
            cancelBtn.Click += delegate
            {
                SetResult(Result.Canceled);
                Finish();
            };
            submitButton.Enabled = false;

            submitButton.Click += async delegate
            {
                await HandleSubmit(currentOdo, odoTextView);
            };

            PickerLayout = FindViewById<RelativeLayout>(Resource.Id.layout_pickerview);
			// The picker panel starts one picker height above its place, out of view;
			// ToggleTimePicker animates it between that offset and 0.
			PickerLayout.SetY(-Resources.GetDimension(Resource.Dimension.logbook_form_time_picker_height));
            _timePickerVisible = false;

            // Done drops the picker's focus and slides the panel away.
            FindViewById<Button>(Resource.Id.viewmodel_button_done).Click += delegate
            {
                timePicker.ClearFocus();
                ToggleTimePicker(false);
            };

			_locationInputHelper = new LocationInputUtil(this, deviceInfo, locationManager, _deviceModel, messenger, this);
            _locationInputHelper.Init(FragmentManager);
		}

        /// <summary>
        /// Steps run in order and stop at the first failure: time check, odometer check for a
        /// drive, then the location await, and only after that are the time extras built.
        /// </summary>
        async Task HandleSubmit(double currentOdo, EditText odoTextView)
	    {
	        // The timer starts before validation, so it also starts on a rejected submit.
	        Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.Logbook);

	        // Hide keyboard
	        timePicker.ClearFocus();
	        // Hides the soft keyboard.
	        Window.SetSoftInputMode(SoftInput.StateHidden);

	        // ValidateStartTime has already put the reason in alertTextView, so only the animation
	        // is left to run here.
	        if (!ValidateStartTime())
	        {
	            animateError();
	            return;
	        }

	        var distanceValid = true;
	        var distanceValidMessage = string.Empty;
	        // For non-drive entries distanceValid stays true and the odometer check is skipped.
	        if (Main.Current.DriverState.CurrentEntry.EventType == LogbookEventType.Drive)
	        {
	            ViewHelper.ValidateOdometerValue(this, currentOdo, odoTextView.Text, ref distanceValid, ref distanceConfirmed,
	                ref distanceValidMessage);
	        }

	        if (!distanceValid)
	        {
	            alertTextView.Text = distanceValidMessage;
	            animateError();
	            return;
	        }

            var intent = new Intent();

	        var location = await _locationInputHelper.GetLocationFromGpsAndInput();

	        intent.PutExtra("location", JsonHelper.LocationToJson(location));

	        // Odometer extras are added only for a drive with non-empty text; the comparison with
	        // DepotPopulatedOdo also stores the flag in IsDepotOdo.
	        if (Main.Current.DriverState.CurrentEntry.EventType == LogbookEventType.Drive && !string.IsNullOrEmpty(odoTextView.Text))
	        {
	            var odoText = Convert.ToDouble(odoTextView.Text);
	            var odo = LocalisedDistance.ConvertToKmFromUserInput(AppConfigurationManager.CountryCode, odoText);
	            intent.PutExtra(INTENT_PARAM_ODOMETER, _commonFunctions.FormatOdometer(odo));
	            intent.PutExtra(INTENT_PARAM_IS_ODOMETER_FROM_DEPOT, IsDepotOdo = DepotPopulatedOdo == _commonFunctions.FormatOdometer(odo));
	            intent.PutExtra(INTENT_PARAM_ODOMETER_FROM_DEPOT, string.IsNullOrEmpty(odometerFromDepot) ? null : odometerFromDepot);
	        }

	        // The spinner items were written with Main.DATE_FORMAT, so parsing with the same
	        // format gives back the listed day.
	        var date = DateTime.ParseExact(dateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);

	        // The picker's hour and minute are local time; the seconds are copied from the
	        // captured time, so an unchanged pick matches the start time down to the second.
	        var userSelectedDateTime = new DateTime(date.Year, date.Month, date.Day,
	            TimePickerUtil.GetHour(timePicker), TimePickerUtil.GetMinute(timePicker), _currentTimeUtc.Second);
	        var unTime = _timeManager.ToUniversalTime(userSelectedDateTime);

	        intent.PutExtra(INTENT_PARAM_START_TIME_TICKS, unTime.Ticks);
	        // Marked manual when CompareDateTime finds the chosen UTC time differs from the
	        // captured time; for example, moving the picker back fifteen minutes sets the flag.
	        intent.PutExtra(INTENT_PARAM_MANUAL, _commonFunctions.CompareDateTime(unTime, _currentTimeUtc) != 0);
	        SetResult(Result.Ok, intent);
	        Finish();
	    }

        /// <summary>
        /// Builds the HTML help text: a valid-break line with the rule's minimum break,
        /// required-rest and finish-work lines for some break types, optional manual-rest advice,
        /// and a closing continue prompt.
        /// </summary>
        private void BuildMessage(bool addManualRestAdvise)
        {
            var labels = Main.Current.LogbookRulesStrategy.LogbookLabels;
            
			var helpMessage = FindViewById<TextView>(Resource.Id.viewmodel_help_text);
            var driverState = Main.Current.DriverState;

			// The break type depends on the current rule, the driving, work-day and work-period
			// durations, and whether a work-day limit has been breached.
			var breakType = Main.Current.LogbookRulesStrategy.GetBreakTypeRequired(driverState.CurrentRule, driverState.DrivingDuration, driverState.WorkDayDuration, driverState.WorkPeriodDuration,  driverState.WorkDayLimitViolation != null);

            var breakTimeText = string.Format(labels.GetValidBreakMessage(), _commonFunctions.FormatSecondsToMinutes(driverState.CurrentRule.MinBreak));

            switch (breakType)
            {
                // A satisfied minimum break or a rest-time violation adds no required-rest text;
                // every other break type adds the minimum rest in hours.
                case LogbookBreakType.MinBreakSatisfied:
                case LogbookBreakType.RestTimeViolation:
                    break;
                default:
                    var restTime = Main.Current.LogbookRulesStrategy.GetMinimumRestRequired(driverState.CurrentRule, breakType);
                    var restTimeText = _commonFunctions.FormatSecondsToHours(restTime);
                    breakTimeText += " " + string.Format(labels.GetBreakRequiredMessage(), restTimeText) + " " + labels.GetFinishWorkMessage();
                    break;
            }

            if (addManualRestAdvise)
            {
                breakTimeText = breakTimeText + " " + labels.GetModifyStartTimeManualRestAdviseMessage();
            }

            breakTimeText += " " + GetString(Resource.String.LogbookConfirmContinueMessage);

#pragma warning disable 612, 618
            helpMessage.TextFormatted = HtmlUtil.FromHtml(breakTimeText);
#pragma warning restore 612, 618
        }

        private void SetupDateTime()
        {
            // With no entry timestamp, GetValueOrDefault gives DateTime.MinValue.
            var driveStartTime = Main.Current.DriverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault();

            var timeText = FindViewById<EditText>(Resource.Id.dialog_viewmodel_time_input);
            // The time field shows the current local time.
            timeText.Text = _timeManager.ToLocalDateTime(_currentTimeUtc).ToString(Main.TIME_FORMAT);

            dateSpinner = FindViewById<Spinner>(Resource.Id.viewmodel_input_dropdown);

            timePicker = FindViewById<TimePicker>(Resource.Id.dialog_viewmodel_timepicker);
            // Set default TimePicker to current time
            TimePickerUtil.SetHour(timePicker, _timeManager.ToLocalDateTime(_currentTimeUtc).Hour);
            TimePickerUtil.SetMinute(timePicker, _timeManager.ToLocalDateTime(_currentTimeUtc).Minute);

            // Stays true until the first ItemSelected event, which Android raises for the initial
            // selection; that event then skips the message rebuild, and focus changes do not open
            // the picker before it.
            bool isIgnoreSpinnerIndexChangeCalled = true;

            bool isMultiLogEnabled = _associationManager.AvailableModules.Contains(ApplicationModule.MultiLog);

            // Date and time controls are locked only when the driver may not make manual entries
            // and the MultiLog module is not available.
            if (Mvx.Resolve<IDriverManager>().CurrentDriver.DisAllowManualEntries && isMultiLogEnabled==false)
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
				if (!isIgnoreSpinnerIndexChangeCalled)
                {
                    // A real date change refreshes the time text and adds manual-rest advice to
                    // the help message.
                    var selectedDate = DateTime.ParseExact(dateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);

                    var userSelectedDateTime = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day,
						TimePickerUtil.GetHour(timePicker), TimePickerUtil.GetMinute(timePicker), _currentTimeUtc.Second);
					timeText.Text = userSelectedDateTime.ToString(Main.TIME_FORMAT);
                    BuildMessage(true);
				}
                isIgnoreSpinnerIndexChangeCalled = false;
            };

            var start = _timeManager.ToLocalDateTime(_currentTimeUtc);

            // The spinner list starts at local midnight today and steps back one day at a time
            // while the day is not before the drive's day.
            var iterativeDate = new DateTime(start.Year, start.Month, start.Day,0,0,0);

            var driveDate = new DateTime(driveStartTime.Year, driveStartTime.Month, driveStartTime.Day, 0, 0, 0);

            var dateCollection = new List<string>();

            // Example: today is day D and the drive started on D-2, so the list is D, D-1, D-2,
            // with today first and so selected by default.
            while (_commonFunctions.CompareDatePartOnly(driveDate, iterativeDate) <= 0) 
            {
                dateCollection.Add(iterativeDate.ToString(Main.DATE_FORMAT));
                iterativeDate = iterativeDate.AddHours(-24);
            } 

            // When the drive date is after today the loop never runs, so iterativeDate is still
            // today and becomes the only item.
            if (dateCollection.Count == 0) 
            {
                dateCollection.Add(iterativeDate.ToString(Main.DATE_FORMAT));
            }

            var adapter = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, dateCollection);

            adapter.SetDropDownViewResource(Resource.Layout.SpinnerDropDownItem);
            dateSpinner.Adapter = adapter;

            // Each time change rewrites the time field from the selected date and picker values
            // and rebuilds the message with manual-rest advice.
            timePicker.TimeChanged += (sender, e) =>
            {
                var date = DateTime.ParseExact(dateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);

                var userSelectedDateTime = new DateTime(date.Year, date.Month, date.Day,
					TimePickerUtil.GetHour(timePicker), TimePickerUtil.GetMinute(timePicker), _currentTimeUtc.Second);

                timeText.Text = userSelectedDateTime.ToString(Main.TIME_FORMAT);
                BuildMessage(true);
            };

            timeText.Click += delegate
            {
                ToggleTimePicker(_timePickerVisible);
            };

            // Gaining focus shows the picker, but only after the initial spinner selection has
            // been handled.
            timeText.FocusChange += delegate
			{
				if (!isIgnoreSpinnerIndexChangeCalled && timeText.IsFocused)
					ToggleTimePicker(true);
			};
		}

		private void ToggleTimePicker(bool toggle)
		{
			var offset = (int)Resources.GetDimension(Resource.Dimension.logbook_form_time_picker_height);

            // Animates the panel's y to 0 to show it, or to minus its height to hide it, over 500
            // ms.
            var animator = ObjectAnimator.OfFloat(PickerLayout, "y", toggle ? 0 : -offset);
            animator.SetDuration(500);
            animator.Start();

            _timePickerVisible = !toggle;
        }

		/// <summary>
		/// Rejects a chosen time after now or before the previous event, writing the reason into
		/// alertTextView.
		/// </summary>
		private bool ValidateStartTime()
		{
			var now = _timeManager.CurrentDateTime;

			var date = DateTime.ParseExact(dateSpinner.SelectedItem.ToString(), Main.DATE_FORMAT, null);

			// The local time is built with zero seconds and then converted to UTC for the
			// comparisons.
			var userSelectedDateTime = new DateTime(date.Year, date.Month, date.Day,
				TimePickerUtil.GetHour(timePicker), TimePickerUtil.GetMinute(timePicker), 0, DateTimeKind.Local);
			var userSelectedDateTimeInUtc = _timeManager.ToUniversalTime(userSelectedDateTime);

			// Example: the previous event was at 12:30:20, now is 12:30:45 and the user keeps
			// 12:30; without the added 45 seconds, 12:30:00 would fall before the previous event
			// and be rejected.
			if (userSelectedDateTimeInUtc.Hour == now.Hour && userSelectedDateTimeInUtc.Minute == now.Minute)
			{
			    userSelectedDateTimeInUtc = userSelectedDateTimeInUtc.AddSeconds(now.Second);
			}

			if (_commonFunctions.CompareDateTime(userSelectedDateTimeInUtc, now) > 0)
			{
				alertTextView.Text = GetString(Resource.String.LogbookValidityCheckStartTimeFuture);
				return false;
			}
			if (_commonFunctions.CompareDateTime(_PreviousEventTimeUtc, userSelectedDateTimeInUtc) > 0)
			{
				alertTextView.Text = GetString(Resource.String.LogbookValidityCheckStartTimeBeforePreviousEvent);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Resumes location input and hides any progress dialog left showing.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

            _locationInputHelper.OnResume();

            Mvx.Resolve<IProgressDialogManager>().HideProgressDialog();
        }
    }
}
