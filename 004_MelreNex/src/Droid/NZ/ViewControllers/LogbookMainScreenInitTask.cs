/*
 * Runs the logbook main screen's initialisation on a background thread while a progress dialog is
 * shown. OnPreExecute lets the fragment prepare and then shows the dialog. DoInBackground calls
 * the fragment's OnInitBackground, which hands back the last entry. OnPostExecute hides the dialog
 * and either passes that entry to the fragment or shows an error toast. The same fragment is used
 * in all three steps, so some of its methods run off the UI thread.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Widget;
using MelreNex.Droid.NZ.Fragments;
using MelreNex.Core.Shared.Insights;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Core.Shared.Models;
using Object = Java.Lang.Object;
using Plugin.CurrentActivity;
using Cirrious.CrossCore;
using Driver.Core;

namespace MelreNex.Droid.NZ.ViewControllers
{

    public class LogbookMainScreenInitTask : AsyncTask
    {
        readonly LogbookMainScreenFragment _context;
        /// <summary>
        /// Set by the background step through an out parameter and used only when that step returns
        /// true.
        /// </summary>
        private LogbookEntry _lastEntry;
        private readonly IAppCenterUtils _appCenterUtils;
        private IProgressDialogManager _progressDialogManager;

        public LogbookMainScreenInitTask(LogbookMainScreenFragment context)
        {

            _context = context;
            _appCenterUtils = Mvx.Resolve<IAppCenterUtils>();
            _progressDialogManager = Mvx.Resolve<IProgressDialogManager>();

        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            _context.OnInitPreExecute();
            _progressDialogManager.ShowProgressDialog(_context.GetString(MelreNex.Droid.NZ.Resource.String.initializing_logbook));
        }

        protected override Object DoInBackground(params Object[] @params)
        {
            try
            {
                _context.OnInitBackground(out _lastEntry);

                return new AsyncTaskResponse<bool>(true);

            }
            catch (Exception ex)
            {
                // The failure is reported as a warning and logged, and the false result lets the
                // UI step show the error toast.
                var logger = Mvx.Resolve<ILogger>();
                Dictionary<string, string> errorInfo = new Dictionary<string, string>
                {
                    { "stacktrace",  ex.StackTrace }
                };

                if (ex.InnerException != null)
                    errorInfo.Add("InnerException", ex.InnerException.StackTrace);

                _appCenterUtils.Report<Exception>($"Error while executing LogbookMainScreenInitTask: {ex.Message}", errorInfo, ReportSeverity.Warning);

                logger.LogMessage($"Error while executing LogbookMainScreenInitTask: {ex.Message}", LogLevel.ERROR, "LogbookMainScreenInitTask");

                return new AsyncTaskResponse<bool>(false);
            }
        }

        protected override void OnPostExecute(Object result)
        {
            _progressDialogManager?.HideProgressDialog();

            var responseData = result as AsyncTaskResponse<bool>;
            if (responseData.Data)
            {
                // The post-init callback runs only while the fragment is still attached to its
                // activity.
                if (_context.IsAdded)
                {
                    _context?.OnInitPostExecute(_lastEntry);
                }
            }
            else
            {
                // The toast needs an attached, visible fragment and a current activity to show on;
                // otherwise the user is not told of the failure.
                if (_context.IsAdded && _context.IsVisible && CrossCurrentActivity.Current?.Activity != null)
                {
                    Toast.MakeText(CrossCurrentActivity.Current.Activity, "Error encountered on logbook initialisation.", ToastLength.Long).Show();
                }
            }
        }
    }
}
