/*
 * Shows a non-cancelable alert whose only button restarts the app at SplashScreenActivity. The
 * splash screen becomes the root of a fresh task, and the hosting activity is finished too.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using MelreNex.Droid.NZ.Activities;

namespace MelreNex.Droid.NZ.Dialogs
{
    public class ForceLogoutDialog : DialogFragment
    {
        public ForceLogoutDialog()
        {
            // With no cancel path, the OK button is the only way out of this dialog.
            this.Cancelable = false;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.Activity.SetTheme(Resource.Style.de_dialog_theme);
            var dialogBuilder = new AlertDialog.Builder(this.Activity);
            dialogBuilder.SetTitle(Resource.String.force_logout_title);
            dialogBuilder.SetMessage(Resource.String.force_logout_message);
            dialogBuilder.SetPositiveButton(Resource.String.ok, (sender, args) =>
            {
                var intent = new Intent(this.Activity, typeof(SplashScreenActivity));

                // clear all activities behind this one
                intent.AddFlags(ActivityFlags.ClearTop);
                // ClearTask only takes effect together with NewTask; with both flags set, every
                // activity already in the task is removed before the splash screen starts.
                intent.AddFlags(ActivityFlags.ClearTask);
                intent.AddFlags(ActivityFlags.NewTask);
                this.Activity.StartActivity(intent);
                this.Activity.Finish();
            });

            return dialogBuilder.Create();
        }
    }
}
