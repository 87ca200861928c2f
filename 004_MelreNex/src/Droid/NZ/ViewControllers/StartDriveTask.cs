/*
 * Runs the main screen fragment's start-drive sequence as an AsyncTask. The location and odometer
 * values given to the constructor are forwarded unchanged to the fragment's background callback.
 * Pre-execute runs on the UI thread and post-execute only after the background step succeeded. Any
 * exception is reported to App Center, logged and turned into a false result, and that result
 * shows a toast instead of the post-execute callback.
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
    public class StartDriveTask : AsyncTask
    {
        private readonly Fragments.LogbookMainScreenFragment _context;
        private DeviceLocation _location;
        /// <summary>
        /// The odometer the user entered; null when none was supplied.
        /// </summary>
        private double? _enteredOdo;
        /// <summary>
        /// The odometer obtained from the depot, forwarded alongside the entered value.
        /// </summary>
        private double? _odoFromDepot;
        /// <summary>
        /// Forwarded as given; the fragment decides how it affects the two readings.
        /// </summary>
        private bool _isDepotOdo;

        public StartDriveTask(Fragments.LogbookMainScreenFragment context, DeviceLocation location, double? enteredOdo, double? odoFromDepot, bool isDepotOdo)
        {
            _context = context;
            _location = location;
            _enteredOdo = enteredOdo;
            _odoFromDepot = odoFromDepot;
            _isDepotOdo = isDepotOdo;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            _context.OnStartDrivePreExecute();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // Runs on a worker thread; every constructor value is passed through as received.
                _context.OnStartDriveBackground(_location, _enteredOdo, _odoFromDepot, _isDepotOdo);
                return new AsyncTaskResponse<bool>(true);
            }
            catch (Exception ex)
            {
                var logger = Mvx.Resolve<Driver.Core.ILogger>();
                var insightsService = Mvx.Resolve<IAppCenterUtils>();

                var appErrorProps = new Dictionary<string, string>();
                appErrorProps.Add("stacktrace", ex.StackTrace);
                insightsService.Report<Exception>("Error while executing StartDriveTask: " + ex.Message, appErrorProps, ReportSeverity.Error);

                logger.LogMessage("Error while executing StartDriveTask: " + ex.Message, Driver.Core.LogLevel.Error, "StartDriveTask");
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
                _context.OnStartDrivePostExecute();
            }
            else
            {
                Toast.MakeText(_context.Activity, "Error encountered on start drive.", ToastLength.Long).Show();
            }
        }
    }
}
