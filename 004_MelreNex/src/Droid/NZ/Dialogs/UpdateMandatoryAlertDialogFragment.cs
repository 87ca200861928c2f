/*
 * Shows a non-cancelable "update required" alert with one button. That button opens the app's Play
 * Store page and always finishes the host activity, so the user can only leave through it.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Cirrious.CrossCore;
using Driver.Core;


namespace MelreNex.Droid.NZ.Dialogs
{
    public class UpdateMandatoryAlertDialogFragment: DialogFragment
    {
        private ILogger _logger;

        public UpdateMandatoryAlertDialogFragment()
        {
            // Without a cancel path, Update is the only way to close this dialog.
            Cancelable = false;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            _logger = Mvx.Resolve<ILogger>();

            Activity.SetTheme(Resource.Style.de_dialog_theme_nodim);

            var alertDialogBuilder = new AlertDialog.Builder(Activity);
            alertDialogBuilder.SetTitle(Resource.String.update_mandatory_title);

            alertDialogBuilder.SetMessage(Resource.String.update_mandatory_body);

            alertDialogBuilder.SetPositiveButton(
                Resource.String.update,
                (sender, args) =>
                {
                    // The market: scheme is tried first; if starting it throws, the web address
                    // for the same package is started instead and the error is logged after that.
                    try
                    {
                        _logger.LogMessage($"Starting google play with search parameter id={Activity.PackageName}", LogLevel.Info, "MelreNex");
                        Activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + Activity.PackageName)));
                    }
                    catch (Exception e)
                    {
                        Activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + Activity.PackageName)));
                        _logger.LogMessage($"Error starting google play market app: {e.Message}", LogLevel.Error, "MelreNex");
                    }
                    finally
                    {
                        // The host is finished in every case, including when the fallback start
                        // throws.
                        Activity.Finish();
                    }
                });

            return alertDialogBuilder.Create();
        }
    }
}
