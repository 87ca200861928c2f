/*
 * Asks the driver to confirm either logging out or finishing work, chosen by the boolean extra
 * "confirm_finishwork", and reports the answer as the activity result. Logout returns Result.Ok
 * with no data, and finish work returns Result.Ok with the extra "finishwork" set to true. Cancel
 * returns Result.Canceled with an empty intent, so a caller tells logout from finish work by
 * whether that extra is present. Only one of the logout and finish work buttons is visible at a
 * time.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Logout", Theme = "@style/eroadinputdialog")]
    public class LogoutScreenActivity : BaseActivity
    {
        private bool confirmFinishWork;

        private ILogger _logger;
        private IDeviceModel _deviceModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();
            _deviceModel = Mvx.Resolve<IDeviceModel>();
            _logger.LogMessage("Starting Logout Screen Activity - OnCreate.", LogLevel.Information, "GARROTODriver.LogoutScreen");

            SetContentView(Resource.Layout.LogoutScreen);
            SetFinishOnTouchOutside(false);

            var alertTitle = FindViewById<TextView>(Resource.Id.logoutAlertTitle);
            // A missing extra defaults to false, which shows the logout variant.
            confirmFinishWork = Intent.GetBooleanExtra("confirm_finishwork", false);

            var logoutButton = FindViewById<Button>(Resource.Id.logoutbutton);
            var cancelButton = FindViewById<Button>(Resource.Id.cancelbutton);
            var finishWorkButton = FindViewById<Button>(Resource.Id.finishWorkbutton);

            logoutButton.Click += (sender, e) =>
            {
                SetResult(Result.Ok);
                Finish();
            };

            cancelButton.Click += (sender, e) =>
            {
                //result code 0 represents canceling the logout dialog
                var backIntent = new Intent();
                SetResult(Result.Canceled, backIntent);
                Finish();
            };

            finishWorkButton.Click += (sender, e) =>
            {
                var backIntent = new Intent();
                backIntent.PutExtra("finishwork",true);
                SetResult(Result.Ok, backIntent);
                Finish();
            };

            // The title and the single visible confirm button switch together, so the result
            // returned matches the question shown.
            if (confirmFinishWork)
            {
                alertTitle.Text = GetString(Resource.String.finish_work_alert_title);
                finishWorkButton.Visibility = Android.Views.ViewStates.Visible;
                logoutButton.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                alertTitle.Text = GetString(Resource.String.logout_alert_title);
                finishWorkButton.Visibility = Android.Views.ViewStates.Gone;
                logoutButton.Visibility = Android.Views.ViewStates.Visible;
            }

            // The online state is read once at creation; the replaced message is not restored if
            // the connection comes back while the dialog is open.
            if (!_deviceModel.IsOnline)
            {
                var logoutMessage = FindViewById<TextView>(Resource.Id.logoutAlertMessage);
                var offlineMessage = "**IMPORTANT: In the future, an Internet connection will be required to log out of your device.";
                logoutMessage.Text = offlineMessage;
            }

        }
    }
}
