/*
 * Decides at launch whether to show an update prompt. It shows a mandatory-update dialog when the
 * intent says so, an optional-update dialog once the reminder date has passed, or nothing, in
 * which case it finishes at once. A broadcast with ACTION_KILL_SELF closes the screen from outside
 * through a receiver that is registered in OnCreate and unregistered in OnStop.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Dialogs;
using MelreNex.Droid.NZ.Util;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Update Available", Theme = "@style/Theme.GarroTo.Transparent.Dialog", NoHistory = true, LaunchMode = LaunchMode.SingleTask)]
    public class UpdateScreenActivity : TrackedActivity
    {
        /// <summary>
        /// The action string the receiver listens for; broadcasting it finishes this activity.
        /// </summary>
        public const string ACTION_KILL_SELF = "com.garroto.driver.kill_update_screen";

        private KillSelfReceiver _killSelfReceiver;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate (bundle);

            var intentFilter = new IntentFilter();
            intentFilter.AddAction(ACTION_KILL_SELF);
            _killSelfReceiver = new KillSelfReceiver(this);
            RegisterReceiver(_killSelfReceiver, intentFilter);

            var logger = Mvx.Resolve<ILogger>();
            logger.LogMessage("Starting GARROTO Driver Update Available Screen - OnCreate.", LogLevel.Debug, "GARROTODriver.UpdateScreen");

            RequestWindowFeature (WindowFeatures.NoTitle);

            var isMandatory = Intent.GetBooleanExtra("GARROTODriver.AppUpdateMandatory", false);
            var deadline = Intent.GetStringExtra("GARROTODriver.AppUpdateDeadline");
            DateTime? appDeadline = null;

            // A missing or empty deadline leaves appDeadline null; otherwise it is parsed as ISO
            // 8601.
            if(!String.IsNullOrEmpty(deadline))
            {
                //parse date
                appDeadline = DateUtil.FromIso8601Format(deadline);
            }

            logger.LogMessage("Is Mandatory: " + isMandatory.ToString(), LogLevel.Debug, "GARROTODriver.UpdateScreen");

            // Mandatory Update
            DialogFragment fragment = null;
            // A mandatory update is shown regardless of the reminder date.
            if (isMandatory)
            {
                fragment = new UpdateMandatoryAlertDialogFragment();
            }
                // Non mandatory update and await for user confirmation
            else if (Mvx.Resolve<ITimeManager>().CurrentDateTime >= AppUtils.GetUpdateReminderDate(ApplicationContext))
            {
                // Reached only when the time manager's current time has reached the stored
                // reminder date. The dialog gets the parsed deadline, which may be null.
                fragment = new UpdateAvailableDialogFragment(appDeadline);
            }
            else
            {
                // Before the reminder date nothing is shown and the activity closes. The fragment
                // stays null, so the Show step below is skipped.
                Finish();
            }

            if (fragment != null) 
            {
                fragment.Show (FragmentManager, "updateAlertDialog");
            }
        }

        /// <summary>
        /// Holds the activity so OnReceive can finish it.
        /// </summary>
        private class KillSelfReceiver : BroadcastReceiver
        {
            private readonly UpdateScreenActivity _activity;

            public KillSelfReceiver(UpdateScreenActivity activity)
            {
                _activity = activity;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                _activity.Finish();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Unregisters only if OnCreate got as far as creating the receiver.
            if (_killSelfReceiver != null)
            {
                UnregisterReceiver(_killSelfReceiver);
            }
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            Finish();
        }
    }
}
