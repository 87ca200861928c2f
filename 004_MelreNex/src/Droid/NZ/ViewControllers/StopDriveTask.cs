/*
 * Runs the main screen fragment's stop-drive sequence as an AsyncTask. The location, current
 * odometer, depot odometer and depot flag given to the constructor are forwarded unchanged to the
 * fragment's background callback. Pre-execute runs on the UI thread before any work, and
 * post-execute runs only when the background step finished without an exception. A failure is
 * reported to App Center with its stack trace, logged, and shown as a toast on the fragment's
 * activity.
 */
using Cirrious.CrossCore;
using Driver.Core.Location;
using MelreNex.Core.Shared.Insights;
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Widget;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public class StopDriveTask : AsyncTask
    {
        private readonly Fragments.LogbookMainScreenFragment _context;
        private DeviceLocation _location;
        /// <summary>
        /// The reading at the end of the drive; null when none was entered.
        /// </summary>
        private double? _currentOdometerReading;
        /// <summary>
        /// The depot's reading, passed alongside the entered one.
        /// </summary>
        private double? _odoFromDepot;
        /// <summary>
        /// Forwarded as given; the fragment decides what it means for the two readings.
        /// </summary>
        private bool _isDepotOdo;

        public StopDriveTask(Fragments.LogbookMainScreenFragment context, DeviceLocation location, double? currentOdometerReading, double? odoFromDepot, bool isDepotOdo)
        {
            _context = context;
            _location = location;
            _currentOdometerReading = currentOdometerReading;
            _odoFromDepot = odoFromDepot;
            _isDepotOdo = isDepotOdo;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            _context.OnStopDrivePreExecute();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // Runs on a worker thread; the fragment's callback performs all of the stop-drive
                // work.
                _context.OnStopDriveBackground(_location, _currentOdometerReading, _odoFromDepot, _isDepotOdo);
                return new AsyncTaskResponse<bool>(true);
            }
            catch (Exception ex)
            {
                var logger = Mvx.Resolve<Driver.Core.ILogger>();
                var insightsService = Mvx.Resolve<IAppCenterUtils>();

                var appErrorProps = new Dictionary<string, string>();
                appErrorProps.Add("stacktrace", ex.StackTrace);
                insightsService.Report<Exception>("Error while executing StopDriveTask: " + ex.Message, appErrorProps, ReportSeverity.Error);

                logger.LogMessage("Error while executing StopDriveTask: " + ex.Message, Driver.Core.LogLevel.Error, "StopDriveTask");
                // Returning false lets OnPostExecute report the failure on the UI thread.
                return new AsyncTaskResponse<bool>(false);
            }
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            var taskResponse = result as AsyncTaskResponse<bool>;
            // Data is false only when the background callback threw.
            if (taskResponse.Data)
            {
                _context.OnStopDrivePostExecute();
            }
            else
            {
                // On failure the post-execute callback is skipped and only the toast is shown.
                Toast.MakeText(_context.Activity, "Error encountered on start drive.", ToastLength.Long).Show();
            }
        }
    }
}
