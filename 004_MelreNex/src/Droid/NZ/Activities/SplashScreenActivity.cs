/*
 * Launches the app. OnCreate starts crash and analytics reporting, resolves services, and then
 * either shows a lockout dialog or calls GetStartActivity. Offline mode goes straight to
 * MainActivity. Otherwise the code checks this device's association, tries to restore a lapsed one
 * when online, and then opens MainActivity, SetupScreenActivity or a not-online dialog. On the
 * main path it also starts the app status service and runs the settings update, forced-logout
 * check and association refresh as background tasks that are not awaited.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Driver.Core;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Dialogs;
using MelreNex.Droid.NZ.Services;

using Cirrious.CrossCore;
using HockeyApp.Android;
using HockeyApp.Android.Metrics;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// Splash screen activity.
    /// </summary>
    [
        Activity(Label = "@string/ApplicationName", MainLauncher = true, NoHistory = true, 
            Icon = "@drawable/ic_launcher_garroto", Theme = "@style/Theme.Splash"
        )
    ]
    public class SplashScreenActivity : TrackedActivity
    {
        #region Attributes
        /// <summary>
        /// Remaining lockout time text, kept across state save and restore.
        /// </summary>
        String remainingLockOutTimeText;
        IAssociationManager _associationManager;
        ILogger _logger;
        IDeviceModel _deviceModel;
        IAppSettingsManager _appSettingsManager;
        ILoginValidator _loginValidator;
        #endregion

        public async Task GetStartActivity()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // Preference that defaults to false; when set, every association check is skipped.
            bool useOfflineMode = prefs.GetBoolean("offline_mode", false);
            if (useOfflineMode)
            {
                StartActivity(typeof(MainActivity));
                Finish();
            }
            else 
            {
                // Device key: the Android ID and Build.Serial joined by a hyphen.
                string buildSerial = Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId) + "-" + Build.Serial;
                var hasAssociation = _associationManager.HasActiveAssociation(buildSerial);
                // A restore is tried only when no association is active but a previous one exists.
                // With no previous one, the flow goes to the setup screen.
                if (!hasAssociation && _associationManager.GetPreviousAssociation() != null)
                {
                    bool activeAssociation = _deviceModel.IsOnline;
                    // When offline, no refresh is tried and the not-online dialog follows.
                    if (activeAssociation)
                        activeAssociation = await _associationManager.AttemptAssociationRefresh();

                    // ResetState runs only after a successful refresh, which then marks the
                    // device as paired so the flow continues to the main screen.
                    if (activeAssociation)
                    {
                        Main.Current.ResetState();
                        hasAssociation = true;
                    }
                    else {
                        var fragment = new NotOnlineExitAlertDialog();
                        fragment.Show(FragmentManager, "notOnlineExitAlertDialog");
                        // Returning here skips Finish, so the splash screen stays behind the
                        // dialog.
                        return;
                    }
                }

                if (hasAssociation)
                {
                    // This second refresh is not awaited; its result is only logged and navigation
                    // does not wait for it.
                    if (_deviceModel.IsOnline)
                        Task.Run(async () => 
                        {
                            bool associationRefreshAttemptResult = await _associationManager.AttemptAssociationRefresh();
                            _logger.LogMessage("Attempt to refresh association was " + (associationRefreshAttemptResult ? "successful" : "unsuccessful"), LogLevel.Full);
                        });

                    var intent = new Intent(this, typeof(CheckAppStatusIntentService));
                    // SetPackage limits the service intent to this app's own package.
                    intent.SetPackage(ApplicationContext.PackageName);
                    intent.PutExtra("GARROTODriver.ResetBackoff", true);
                    StartService(intent);

					UpdateSettingsInBackground();
                    CheckIfForceLogoutIsRequired();

					var previousVersionNumber = _appSettingsManager.GetAppSettings();
					// The version is stored only when settings exist and none was recorded before,
					// so the first launch saves the current VersionNumber and later launches keep
					// that value.
					if(previousVersionNumber != null && string.IsNullOrEmpty(previousVersionNumber.PreviousAppVersion))
						_appSettingsManager.SavePreviousAppVersionNumber(GetString(Resource.String.VersionNumber));

                    StartActivity(typeof(MainActivity));

                }
                else
                {
                    StartActivity(typeof(SetupScreenActivity));
                }

                // Both branches finish the splash screen so it is not left in the back stack.
                Finish();
            }
        }

        private void UpdateSettingsInBackground()
        {
            Task.Run(async () =>
            {
                // Not awaited, so startup does not wait for the settings update.
                await Mvx.Resolve<ISettingsUpdateService>().UpdateSettings();
            });
        }

        private void CheckIfForceLogoutIsRequired()
        {
            Task.Run(async () => 
            {
                var driverLoginStatus = await _loginValidator.GetDriverLoginStatus();
                if (driverLoginStatus.IsShouldForceLogout)
                {
                    var newIntent = new Intent(this, typeof(ForceLogoutScreenActivity));
                    newIntent.AddFlags(ActivityFlags.NewTask);
                    // The login check completes on a worker thread, so the activity launch is
                    // moved to the UI thread.
                    RunOnUiThread(() => { StartActivity(newIntent); });
                }
            });
        }

        /// <summary>
        /// Handling the back press so that the splash screen does not jump back to the associate/check point launcher.
        /// </summary>
        public override void OnBackPressed()
        {

        }

        /// <summary>
        /// OnCreate is async void because it overrides a void method; GetStartActivity is awaited
        /// only after every service is resolved.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Xamarin.Forms.Forms.Init(this, bundle);
            AppCenter.Start("YOUR_APP_CENTER_SECRET", typeof(Analytics), typeof(Crashes));
            // HockeyApp registration runs on a worker thread and is not awaited.
            Task.Run(() => {
                RegisterHockeyAppManagers(); 
            });

            _logger = Mvx.Resolve<ILogger>();
            _deviceModel = Mvx.Resolve<IDeviceModel>();
            _associationManager = Mvx.Resolve<IAssociationManager>();
            _appSettingsManager = Mvx.Resolve<IAppSettingsManager>();
            _loginValidator = Mvx.Resolve<ILoginValidator>();

            SetContentView(Resource.Layout.SplashScreen);

            _logger.LogMessage("Starting GARROTO Driver Splash Screen - OnCreate.", LogLevel.Full, "GARROTODriver.SplashScreen");

            // A non-null span means the app is locked out; only the lockout dialog is shown and no
            // navigation happens.
            TimeSpan? lockOutTimeSpan = _associationManager.CheckLockApp();
            if (lockOutTimeSpan != null)
            {
                remainingLockOutTimeText = Main.Current.LockoutRemainingString(lockOutTimeSpan);

                var fragment = new LockedAppAlertDialog(remainingLockOutTimeText);
                fragment.Show(FragmentManager, "lockedAppAlertDialog");
            }
            else
            {
                await GetStartActivity();
            }
        }

        /*
		 * Save the state of the locked out time
		 */
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString("lockedOutRemainingMinsText", remainingLockOutTimeText);
        }

        /*
		 * Restore the state of the locked out time
		 */
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            // Falls back to an empty string when nothing was saved.
            remainingLockOutTimeText = savedInstanceState.GetString("lockedOutRemainingMinsText", string.Empty);
        }

        private void RegisterHockeyAppManagers()
        {
            // The HockeyApp app identifier is read from the manifest's application meta-data.
            var appID = PackageManager.GetApplicationInfo(PackageName, PackageInfoFlags.MetaData).MetaData.GetString("net.hockeyapp.android.appIdentifier");

            CrashManager.Register(this, appID, new CrashListener());
            MetricsManager.Register(Application, appID);
            MetricsManager.EnableUserMetrics();

        }
    }
}
