using Android.App;
using Android.OS;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Dialogs;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// Opened when the depot has ended the driver's session: the driver is logged out on this
    /// device and told so; OK restarts the app at the splash screen.
    /// </summary>
    [Activity(Label = "@string/force_logout_title", Theme = "@style/eroadinputdialog")]
    public class ForceLogoutScreenActivity : TrackedActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Mvx.Resolve<ILogger>().LogMessage("Starting Force Logout Screen - OnCreate.", LogLevel.Info, "GARROTODriver.ForceLogoutScreen");

            Mvx.Resolve<IDriverManager>().CurrentDriver = null;
            Main.Current.ResetState();
            Main.CancelAllNotifications(this);

            if (bundle == null)
                new ForceLogoutDialog().Show(FragmentManager, "forceLogoutDialog");
        }

        public override void OnBackPressed()
        {
        }
    }
}
