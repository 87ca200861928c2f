/*
 * Runs the main screen fragment's stop-work sequence as an AsyncTask. The end time is passed to
 * all three fragment callbacks. The notes, break flag, location, odometer and depot flag go only
 * to the background callback, and the manual flag goes to the background and post-execute
 * callbacks. Pre-execute runs on the UI thread and post-execute only when the background step
 * succeeded. A failure is reported to App Center, logged and shown as a toast on the fragment's
 * activity.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core.Location;
using MelreNex.Core.Shared.Insights;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public class StopWorkTask : AsyncTask
    {
        private readonly Fragments.LogbookMainScreenFragment _context;
        /// <summary>
        /// The same end time is passed to the pre-execute, background and post-execute callbacks,
        /// so each phase sees one consistent moment.
        /// </summary>
        private readonly DateTime _endTime;
        private string _notes;
        private readonly bool _manual;
        /// <summary>
        /// Passed only to the background step, which receives whether the minimum break for the day
        /// or period was met.
        /// </summary>
        private bool _minBreakForDayOrPeriodMet;
        private DeviceLocation _location;
        /// <summary>
        /// The odometer entered at stop time; null when none was given.
        /// </summary>
        private double? _enteredOdo;
        private bool _isDepotOdo;

        public StopWorkTask(Fragments.LogbookMainScreenFragment context, DateTime endTime, string notes, bool manual, bool minBreakForDayOrPeriodMet, DeviceLocation location, double? enteredOdo, bool isDepotOdo)
        {
            _context = context;
            _endTime = endTime;
            _notes = notes;
            _manual = manual;
            _minBreakForDayOrPeriodMet = minBreakForDayOrPeriodMet;
            _location = location;
            _enteredOdo = enteredOdo;
            _isDepotOdo = isDepotOdo;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();

            // The fragment receives the end time before any background work begins.
            _context.OnStopWorkPreExecute(_endTime);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // Runs on a worker thread with every constructor value passed through unchanged.
                _context.OnStopWorkBackground(_endTime, _manual, _minBreakForDayOrPeriodMet, _notes, _location, _enteredOdo, _isDepotOdo);
                return new AsyncTaskResponse<bool>(true);
            }
            catch (Exception ex)
            {
                var logger = Mvx.Resolve<Driver.Core.ILogger>();
                var insightsService = Mvx.Resolve<IAppCenterUtils>();

                var appErrorProps = new Dictionary<string, string>();
                appErrorProps.Add("stacktrace", ex.StackTrace);
                insightsService.Report<Exception>("Error while executing StopWorkTask: " + ex.Message, appErrorProps, ReportSeverity.Error);

                logger.LogMessage("Error while executing StopWorkTask: " + ex.Message, Driver.Core.LogLevel.Error, "StopWorkTask");
                // Returning false lets OnPostExecute show the failure toast on the UI thread.
                return new AsyncTaskResponse<bool>(false);
            }
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {

            var taskResponse = result as AsyncTaskResponse<bool>;
            // Data is false only when the background callback threw.
            if (taskResponse.Data)
            {
                _context.OnStopWorkPostExecute(_endTime, _manual);
            }
            else
            {
                // On failure the post-execute callback is skipped and only the toast is shown.
                Toast.MakeText(_context.Activity, "Error encountered on finish work.", ToastLength.Long).Show();
            }
        }
    }
}
