/*
 * Hosts driver login in one of two ways. When the starting intent carries a driver id, it logs
 * that driver in straight away through LoginFragment.LoginTask without setting any layout.
 * Otherwise it shows the login form inside a LoginFragment. While the activity is in the
 * foreground, it keeps the logbook sync broadcast receiver registered.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared;
using MelreNex.Droid.NZ.BroadcastReceivers;
using MelreNex.Droid.NZ.Fragments;
using MelreNex.Droid.NZ.Util;
using Object = Java.Lang.Object;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "  Driver Login", Icon = "@drawable/ic_launcher_garroto", Theme = "@style/eroadstandardscreen", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class LoginScreenActivity : BaseActivity
    {
        public const string INTENT_PARAM_AUTOLOGIN_DRIVER_ID = "auto_login_driver_id";

        private ILogger _logger;

        protected override void OnResume()
        {
            base.OnResume();
            // Paired with Destroy in OnPause, so the receiver is registered only between resume
            // and pause.
            LogbookSyncBroadcastReceiver.Init(this);
        }

        protected override void OnPause()
        {
            base.OnPause();
            LogbookSyncBroadcastReceiver.Destroy(this);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _logger = Mvx.Resolve<ILogger>();

            if (Intent.HasExtra(INTENT_PARAM_AUTOLOGIN_DRIVER_ID))
            {
                // Auto login
                new LoginFragment.LoginTask(this, Intent.GetLongExtra(INTENT_PARAM_AUTOLOGIN_DRIVER_ID, long.MinValue)).Execute();
            }
            else
            {
                _logger.LogMessage("Starting Login Screen Activity - OnCreate.", LogLevel.Information, "GARROTODriver.LoginActivity");

                SetContentView(Resource.Layout.LoginScreen);
                SetFinishOnTouchOutside(false);

                // CommitAllowingStateLoss lets the fragment replacement go through even if the
                // activity's state has already been saved, at the cost of that change possibly
                // being lost on restore.
                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.loginFragmentContainer, new LoginFragment()).CommitAllowingStateLoss();
            }
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            switch (item.ItemId)
            {
                case global::Android.Resource.Id.Home:
                    _logger.LogMessage("OnMenu Called - starting Landing Screen activity",LogLevel.Information,"GARROTODriver.MessageThreadScreen");
                    var intent = new Intent(this, typeof(MainActivity));
                    // ClearTop finishes the activities above an existing MainActivity in the task
                    // instead of adding a new one on top of this screen.
                    intent.AddFlags(ActivityFlags.ClearTop);
                    StartActivity(intent);
                    return true;
            }
            return base.OnMenuItemSelected(featureId, item);
        }
    }
}
