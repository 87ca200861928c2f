/*
 * Pushes logbook sync data on a background thread. The menu item is disabled and a progress dialog
 * is shown in OnPreExecute, and both are restored in OnPostExecute. The push outcome travels back
 * inside a SyncTaskResponse, and a failed push shows that response's message as a toast on the
 * current activity.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Droid.NZ.Sync;
using Plugin.CurrentActivity;
using MelreNex.Droid.NZ.Activities;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public class LogbookSyncPushTask : AsyncTask
    {
        private IMenuItem _menuItem;
        private IProgressDialogManager _progressDialogManager;

        public LogbookSyncPushTask(IMenuItem menuItem)
        {
            _progressDialogManager = Mvx.Resolve<IProgressDialogManager>();
            _menuItem = menuItem;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();

            _menuItem.SetEnabled(false);
            _progressDialogManager.ShowProgressDialog();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            var successSync = false;
            string errorMessage = null;

            // The push result decides success; errorMessage keeps the value set above.
            successSync = Mvx.Resolve<ISyncPush>().Push();

            return new AsyncTaskResponse<SyncTaskResponse>(new SyncTaskResponse(successSync, errorMessage));
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            _menuItem.SetEnabled(true);
            _progressDialogManager.HideProgressDialog();

            // Unlike the sibling tasks, this uses a direct cast rather than "as".
            var taskResponse = (AsyncTaskResponse<SyncTaskResponse>)result;
            if (!taskResponse.Data.Success)
            {
                // Uses the current foreground activity, since this task holds no activity or
                // fragment reference.
                Toast.MakeText(CrossCurrentActivity.Current.Activity, taskResponse.Data.Message, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Carries the push outcome and message from DoInBackground to OnPostExecute inside an
        /// AsyncTaskResponse.
        /// </summary>
        private class SyncTaskResponse
        {
            public bool Success { get; set; }

            public string Message { get; set; }

            public SyncTaskResponse(bool success, string message)
            {
                Success = success;
                Message = message;
            }
        }
    }
}
