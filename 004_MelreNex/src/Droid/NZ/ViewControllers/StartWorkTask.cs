/*
 * Runs the main screen fragment's start-work sequence as an AsyncTask. One constructor rebuilds
 * its inputs from an Intent's extras; the other starts a restart from only a start time. The
 * background step fills three violation entries through out parameters, and OnPostExecute passes
 * them to the fragment only on success. On failure it shows a toast and hides the progress dialog,
 * provided the fragment and its activity still exist. Exceptions are reported to App Center and
 * logged.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Fragments;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public class StartWorkTask : AsyncTask
    {
        private readonly LogbookMainScreenFragment _mainScreenFragment;
        private readonly DateTime _startTime;
        private readonly bool _manual;
        /// <summary>
        /// Set to true only by the two-argument constructor; the Intent constructor leaves it
        /// false.
        /// </summary>
        private readonly bool _restart;
        private readonly bool _newPeriod;
        private readonly bool _newDay;
        private DeviceLocation _location;
        private readonly string _message;
        /// <summary>
        /// Read from the Intent only when the violation extra is true; otherwise it keeps the
        /// enum's default value.
        /// </summary>
        private LogbookViolationType _violationType;
        private double _restDuration;
        private bool _insufficientBreak;
        private DateTime _insufficientBreakTime;
        /// <summary>
        /// These three fields are filled by the background callback through out parameters and read
        /// later in OnPostExecute.
        /// </summary>
        private LogbookEntry _insufficientBreakViolation;
        private LogbookEntry _overworkViolation;
        private LogbookEntry _workDayLimitViolation;
		/// <summary>
		/// Parsed from the integer "eventType" extra, which defaults to 1 when absent; the restart
		/// constructor leaves it at its default.
		/// </summary>
		private LogbookEventType _eventType;
        private double? _enteredOdo;
        private double? _odoFromDepot;
        private IProgressDialogManager _progressDialogManager;

        /// <summary>
        /// Reads the extras set by the screen that returned this Intent. A missing start_time_ticks
        /// gives ticks 0, which is DateTime.MinValue. Missing boolean extras become false, and
        /// rest_duration becomes 0.0.
        /// </summary>
        public StartWorkTask(LogbookMainScreenFragment context, Intent data)
        {
            var commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _progressDialogManager = Mvx.Resolve<IProgressDialogManager>();
            _mainScreenFragment = context;
            _startTime = new DateTime(data.GetLongExtra("start_time_ticks", 0));
            _newDay = data.GetBooleanExtra("new_day", false);
            _newPeriod = data.GetBooleanExtra("new_period", false);
            _manual = data.GetBooleanExtra("manual", false);
            _message = data.GetStringExtra("message");
            _eventType = (LogbookEventType)data.GetIntExtra("eventType", 1);
            _location = JsonHelper.JsonToLocation(data.GetStringExtra("location"));
            // Both odometer strings go through ParseOdometerReading, which supplies the nullable
            // values forwarded to the fragment.
            _enteredOdo = commonFunctions.ParseOdometerReading(data.GetStringExtra("odometer"));
            _odoFromDepot = commonFunctions.ParseOdometerReading(data.GetStringExtra("odometer_from_depot"));
            _insufficientBreak = data.GetBooleanExtra("violation", false);
            _restDuration = data.GetDoubleExtra("rest_duration", 0.0);
            // The violation type and break time are read only when the incoming data flags an
            // insufficient break.
            if (_insufficientBreak)
            {
                _violationType = (LogbookViolationType) data.GetIntExtra("violation_type", 0);
                // Takes a copy of the start time's ticks, so it holds the same moment as
                // _startTime.
                _insufficientBreakTime = new DateTime(_startTime.Ticks);
            }
        }

        /// <summary>
        /// Used for a restart. The odometers, rest duration and violation fields keep their
        /// defaults, and _restart is the only flag set to true.
        /// </summary>
        public StartWorkTask(LogbookMainScreenFragment mainScreenFragment, DateTime startTime)
        {
            _progressDialogManager = Mvx.Resolve<IProgressDialogManager>();
            _mainScreenFragment = mainScreenFragment;
            _startTime = startTime;
            _message = null;
            _manual = false;
            _newPeriod = false;
            _newDay = false;
            _restart = true;
            _location = null;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();

            // Passes the restart flag so the fragment's UI preparation can differ for a restart.
            _mainScreenFragment.OnStartWorkPreExecute(_restart);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // The out arguments write straight into this task's fields; they are only
                // meaningful when the call returns without throwing.
                _mainScreenFragment.OnStartWorkBackground(_eventType, _newPeriod, _newDay, _startTime, _message, _manual, _restart, _insufficientBreak, 
                    out _insufficientBreakViolation, out _overworkViolation, out _workDayLimitViolation, _violationType, _restDuration, _location, _enteredOdo, _odoFromDepot);
                return new AsyncTaskResponse<bool>(true);
            }
            catch (Exception ex)
            {
                var logger = Mvx.Resolve<Driver.Core.ILogger>();
                var insightsService = Mvx.Resolve<IAppCenterUtils>();

                var appErrorProps = new Dictionary<string, string>();
                appErrorProps.Add("stacktrace", ex.StackTrace);
                insightsService.Report<Exception>("Error while executing StartWorkTask: " + ex.Message, appErrorProps, ReportSeverity.Error);

                logger.LogMessage("Error while executing StartWorkTask: " + ex.Message, Driver.Core.LogLevel.Error, "StartWorkTask");
                return new AsyncTaskResponse<bool>(false);
            }
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {

            var taskResponse = result as AsyncTaskResponse<bool>;
            if (taskResponse.Data)
            {
               // Passes the same flags and times used in the background step plus the three
               // violation entries it produced.
               _mainScreenFragment.OnStartWorkPostExecute(_newPeriod, _newDay, _startTime, _message, _manual, _restart, _insufficientBreakViolation, _overworkViolation, _workDayLimitViolation);
            }
            else if((_mainScreenFragment != null) && ( _mainScreenFragment.Activity != null))
            {
                Toast.MakeText(_mainScreenFragment.Activity, "Error encountered on start work.", ToastLength.Long).Show();
                // On success the fragment's post-execute callback is left to handle the progress
                // dialog; only the failure path hides it here.
                _progressDialogManager.HideProgressDialog();
            }
        }
    }
}
