/*
 * Ends a rest on a background thread for the logbook main screen fragment. OnStopRestBackground
 * receives the captured inputs and returns, through out parameters, whether a new period or day
 * began, plus any insufficient-break and work-day-limit entries. These results are kept in fields
 * so OnPostExecute can pass them to OnStopRestPostExecute on the UI thread. On failure the
 * exception is reported and logged, and a toast is shown.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Widget;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.Fragments;
using Object = Java.Lang.Object;
using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.ViewControllers
{

    public class StopRestTask : AsyncTask
    {
        readonly LogbookMainScreenFragment _context;
        DeviceLocation _location;
        /// <summary>
        /// Set by the background step through out parameters and read only after that step
        /// succeeds.
        /// </summary>
        LogbookEntry _insufficientBreakViolation;
        LogbookEntry _workDayLimitViolation;
        readonly bool _validRest;
        /// <summary>
        /// Cleared in the constructor and then overwritten by the background step, which reports
        /// whether the rest started a new period or a new day.
        /// </summary>
        bool _newPeriod;
        bool _newDay;
        bool _minimumRequiredBreakMet;
        readonly bool _manual;
        bool _drive;
        DateTime _endTime;
        double? _enteredOdo; 
        double? _odoFromDepot;

        public StopRestTask(LogbookMainScreenFragment context, bool validRest, bool minimumRequiredBreakMet, DeviceLocation location, double? enteredOdo, double? odoFromDepot, bool manual, bool drive, DateTime endTime)
        {
            _context = context;
            _location = location;
            _validRest = validRest;
            _minimumRequiredBreakMet = minimumRequiredBreakMet;
            _manual = manual;
            _endTime = endTime;
            _drive = drive;
            _newPeriod = false;
            _newDay = false;
            _enteredOdo = enteredOdo;
            _odoFromDepot = odoFromDepot;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            _context.OnStopRestPreExecute();
        }

        protected override Object DoInBackground(params Object[] @params)
        {
            try
            {
                // The out arguments write straight into this task's fields, and OnPostExecute
                // reads them afterwards.
                _context.OnStopRestBackground(_validRest, out _newPeriod, out _newDay, _minimumRequiredBreakMet, _location, _enteredOdo, _odoFromDepot, out _insufficientBreakViolation, out _workDayLimitViolation, _manual, _drive, _endTime);
                return new AsyncTaskResponse<bool>(true);
            }
            catch (Exception ex)
            {
                var logger = Mvx.Resolve<ILogger>();
                IAppCenterUtils _appCenterUtils = Mvx.Resolve<IAppCenterUtils>();
                Dictionary<string, string> errorInfo = new Dictionary<string, string>
                {
                    { "stacktrace",  ex.StackTrace }
                };

                _appCenterUtils.Report<Exception>($"Error while executing StopRestTask: {ex.Message}", errorInfo, ReportSeverity.Warning);

                logger.LogMessage($"Error while executing StopRestTask: {ex.Message}", LogLevel.ERROR, "StopRestTask");

                return new AsyncTaskResponse<bool>(false);
            }

        }
        protected override void OnPostExecute(Object result)
        {
            var responseData = result as AsyncTaskResponse<bool>;
            if (responseData.Data)
            {
                // The drive flag, end time, location and odometer values are used only by the
                // background step. The UI step gets the validity, new-period, new-day, violation
                // and manual values.
                _context.OnStopRestPostExecute(_validRest, _newPeriod, _newDay, _insufficientBreakViolation, _workDayLimitViolation, _manual);
            }
            else
            {
                Toast.MakeText(_context.Activity, "Error encountered on stop rest.", ToastLength.Long).Show();
            }
        }

    }
}
