using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Com.Pribevo.Slidingmenu.Lib;
using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Fragments;
using MelreNex.Droid.NZ.ViewControllers;
using Fragment = Android.Support.V4.App.Fragment;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// The screen after association and login: shows one of the logbook, messaging, inspection and
    /// help fragments, chosen from the sliding menu, and handles the login and logout screens'
    /// results.
    /// </summary>
    [Activity(Label = "@string/ApplicationName", Icon = "@drawable/ic_launcher_garroto", Theme = "@style/eroadstandardscreen", LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class MainActivity : BaseActivity
    {
        /// <summary>
        /// Extra naming the fragment class to show, e.g. the messaging screen from a notification.
        /// </summary>
        public const string INTENT_PARAM_REDIRECT_PAGE = "MainRedirectPage";

        SlidingMenu slidingMenu;
        ILogger _logger;
        IDriverManager _driverManager;
        IAssociationManager _associationManager;

        public SlidingMenuFragment SlidingMenuFragment { get; private set; }

        /// <summary>
        /// Set when the logout screen's Finish work comes back while another page shows: the
        /// logbook shown for it finishes work once it has loaded.
        /// </summary>
        public bool FinishWorkOnLogbookLoad { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _logger = Mvx.Resolve<ILogger>();
            _driverManager = Mvx.Resolve<IDriverManager>();
            _associationManager = Mvx.Resolve<IAssociationManager>();

            SetContentView(Resource.Layout.slidingmenumain);

            slidingMenu = new SlidingMenu(this);
            slidingMenu.TouchModeAbove = SlidingMenu.TouchmodeMargin;
            slidingMenu.SetFadeDegree(0.35f);
            slidingMenu.AttachToActivity(this, SlidingMenu.SlidingContent);
            slidingMenu.SetMenu(Resource.Layout.SlidingMenuLayout);

            SlidingMenuFragment = new SlidingMenuFragment();
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.slidingmenu, SlidingMenuFragment).Commit();

            ShowFragment(Intent.GetStringExtra(INTENT_PARAM_REDIRECT_PAGE) ?? StartPage());
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            var page = intent.GetStringExtra(INTENT_PARAM_REDIRECT_PAGE);
            if (page != null)
                ShowFragment(page);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SlidingMenuFragment.ReloadMenu();
        }

        /// <summary>
        /// The logbook for a logged in logbook driver, otherwise the dashboard.
        /// </summary>
        string StartPage()
        {
            if (_driverManager.CurrentDriver != null && _associationManager.AvailableModules.Contains(ApplicationModule.Logbook))
                return typeof(LandingPageFragment).Namespace + ".LogbookMainScreenFragment";
            return typeof(LandingPageFragment).FullName;
        }

        /// <summary>
        /// Shows the fragment of the given class name in the content and closes the menu. A screen
        /// that is not part of this build is reported and the current one stays.
        /// </summary>
        public void ShowFragment(string fragmentClassName)
        {
            var type = GetType().Assembly.GetType(fragmentClassName);
            if (type == null)
            {
                _logger.LogMessage("Screen " + fragmentClassName + " is not available.", LogLevel.Warning, "GARROTODriver.MainActivity");
                Toast.MakeText(this, "This screen is not available.", ToastLength.Short).Show();
                if (SupportFragmentManager.FindFragmentById(Resource.Id.MainContent) == null && type != typeof(LandingPageFragment))
                    ShowFragment(typeof(LandingPageFragment).FullName);
                return;
            }
            var fragment = (Fragment)Activator.CreateInstance(type);
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.MainContent, fragment).CommitAllowingStateLoss();
            slidingMenu.ShowContent();
        }

        public void ToggleMenu()
        {
            slidingMenu.Toggle();
        }

        public void LoginDriver()
        {
            StartActivityForResult(new Intent(this, typeof(LoginScreenActivity)), Convert.ToInt16(RequestCode.Login));
        }

        public void Logout()
        {
            new LogoutTask(this).Execute();
        }

        /// <summary>
        /// Ends the driver's session here and at the depot, and goes back to the dashboard.
        /// forced is true when the depot already ended the session.
        /// </summary>
        public void LogoutDriver(bool forced, DateTime logoutTime)
        {
            _logger.LogMessage("Logging out driver at " + logoutTime.ToString(Main.DATETIME_FORMAT), LogLevel.Info, "GARROTODriver.MainActivity");
            if (forced)
            {
                ClearDriver();
                return;
            }
            // The depot is told on a worker thread while the driver is still the current one.
            var progressDialogManager = Mvx.Resolve<IProgressDialogManager>();
            progressDialogManager.ShowProgressDialog();
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    await Mvx.Resolve<IDepotLogoutService>().LogoutAsync();
                }
                catch (Exception e)
                {
                    _logger.LogMessage("Depot logout failed: " + e.Message, LogLevel.Error, "GARROTODriver.MainActivity");
                }
                RunOnUiThread(() =>
                {
                    progressDialogManager.HideProgressDialog();
                    ClearDriver();
                });
            });
        }

        void ClearDriver()
        {
            _driverManager.CurrentDriver = null;
            Main.Current.ResetState();
            Main.CancelAllNotifications(this);
            ShowFragment(typeof(LandingPageFragment).FullName);
            SlidingMenuFragment.ReloadMenu();
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                ToggleMenu();
                return true;
            }
            return base.OnMenuItemSelected(featureId, item);
        }

        public override void OnBackPressed()
        {
            if (slidingMenu.IsMenuShowing)
                slidingMenu.ShowContent();
            else
                base.OnBackPressed();
        }

        /// <summary>
        /// The logout screen answers Ok when the driver chose to log out, Ok with the finishwork
        /// extra when work has to be finished first (the logbook finishes it, shown first when
        /// another page shows), and Canceled when it was dismissed.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            switch ((RequestCode)requestCode)
            {
                case RequestCode.Logout:
                    if (resultCode != Result.Ok)
                        break;
                    if (data == null || !data.GetBooleanExtra("finishwork", false))
                        LogoutDriver(false, Mvx.Resolve<ITimeManager>().CurrentDateTime);
                    else
                    {
                        var logbook = SupportFragmentManager.FindFragmentById(Resource.Id.MainContent) as LogbookMainScreenFragment;
                        if (logbook != null)
                            logbook.FinishWorkFromLogout();
                        else
                        {
                            FinishWorkOnLogbookLoad = true;
                            ShowFragment(StartPage());
                        }
                    }
                    break;
                case RequestCode.Login:
                    if (resultCode == Result.Ok)
                        ShowFragment(StartPage());
                    SlidingMenuFragment.ReloadMenu();
                    break;
            }
        }
    }
}
