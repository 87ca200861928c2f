/*
 * Runs the main screen fragment's save-manual-entries work as an AsyncTask. The fragment's
 * pre-execute callback runs on the UI thread first, then its background callback runs on a worker
 * thread. Its post-execute callback runs only when that work succeeded. Any exception is reported
 * to App Center with its stack trace, logged, and turned into a false result that shows a toast on
 * the fragment's activity.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Insights;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public class SaveManualEntriesTask : AsyncTask
    {
        /// <summary>
        /// The fragment supplies all of the work; this task only orders the calls across threads.
        /// </summary>
        private readonly Fragments.LogbookMainScreenFragment _context;

        public SaveManualEntriesTask(Fragments.LogbookMainScreenFragment context)
        {
            _context = context;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            _context.OnSaveManualEntriesPreExecute();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // Runs on a worker thread, so the fragment's callback must not touch views
                // directly.
                _context.OnSaveManualEntriesBackground();
                return new AsyncTaskResponse<bool>(true);
            }
            catch (Exception ex)
            {
                var logger = Mvx.Resolve<ILogger>();
                var insightsService = Mvx.Resolve<IAppCenterUtils>();

                var appErrorProps = new Dictionary<string, string>();
                appErrorProps.Add("stacktrace", ex.StackTrace);
                insightsService.Report<Exception>("Error while executing SaveManualEntriesTask: " + ex.Message, appErrorProps, ReportSeverity.Error);

                logger.LogMessage("Error while executing SaveManualEntriesTask: " + ex.Message, LogLevel.Error, "SaveManualEntriesTask");
                // Returning false instead of rethrowing lets OnPostExecute show the toast on the
                // UI thread.
                return new AsyncTaskResponse<bool>(false);
            }
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            var taskResponse = result as AsyncTaskResponse<bool>;
            // Data is false only when the background callback threw.
            if (taskResponse.Data)
            {
                _context.OnSaveManualEntriesPostExecute();
            }
            else
            {
                // On failure the post-execute callback is skipped and only this message is shown.
                Toast.MakeText(_context.Activity, "Error encountered on save manual entries.", ToastLength.Long).Show();
            }
        }
    }
}
