/*
 * Records the start of a rest on a background thread for the logbook main screen fragment. The
 * constructor captures every input, and the three AsyncTask steps forward them to the fragment.
 * OnStartRestPreExecute runs first, then OnStartRestBackground off the UI thread, then
 * OnStartRestPostExecute with the restart and manual flags. A failure in the background step is
 * reported, logged and shown as a toast instead.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Widget;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.Shared.Insights;
using MelreNex.Droid.NZ.Fragments;
using Object = Java.Lang.Object;
using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.ViewControllers
{

    public class StartRestTask : AsyncTask
    {
        readonly LogbookMainScreenFragment _context;
        readonly bool _restart;
        DeviceLocation _location;
        double? _enteredOdo;
        double? _odoFromDepot;
        readonly bool _manual;
        DateTime _startTime;
        bool _isDepotOdo;

        public StartRestTask(LogbookMainScreenFragment context, bool restart, DeviceLocation location, double? enteredOdo, double? odoFromDepot, bool manual, DateTime startTime, bool isDepotOdo)
        {
            _context = context;
            _restart = restart;
            _location = location;
            _enteredOdo = enteredOdo;
            _odoFromDepot = odoFromDepot;
            _manual = manual;
            _startTime = startTime;
            _isDepotOdo = isDepotOdo;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            _context.OnStartRestPreExecute();
        }

        protected override Object DoInBackground(params Object[] @params)
        {
            try
            {
                _context.OnStartRestBackground(_restart, _location, _enteredOdo, _odoFromDepot, _manual, _startTime, _isDepotOdo);
                // True is returned only after OnStartRestBackground finishes without throwing,
                // which lets OnPostExecute tell success from failure.
                return new AsyncTaskResponse<bool>(true);
            }
            catch (Exception ex)
            {
                // The exception is reported as a warning with its stack trace and logged under the
                // StartRestTask tag, and the false result leads to the toast.
                var logger = Mvx.Resolve<ILogger>();
                IAppCenterUtils _appCenterUtils = Mvx.Resolve<IAppCenterUtils>();
                Dictionary<string, string> errorInfo = new Dictionary<string, string>
                {
                    { "stacktrace",  ex.StackTrace }
                };

                _appCenterUtils.Report<Exception>($"Error while executing StartRestTask: {ex.Message}", errorInfo, ReportSeverity.Warning);
                logger.LogMessage($"Error while executing StartRestTask: {ex.Message}", LogLevel.ERROR, "StartRestTask");
                return new AsyncTaskResponse<bool>(false);
            }

        }

        protected override void OnPostExecute(Object result)
        {
            var responseData = result as AsyncTaskResponse<bool>;
            if (responseData.Data)
            {
                _context.OnStartRestPostExecute(_restart, _manual);
            }
            else if (!responseData.Data)
            {
                // The fragment may have been detached while the task ran; in that case Activity is
                // null and no toast is shown.
                var activity = _context.Activity;
                if (activity != null)
                    Toast.MakeText(activity, "Error encountered on start rest.", ToastLength.Long).Show();
            }
        }

    }
}
