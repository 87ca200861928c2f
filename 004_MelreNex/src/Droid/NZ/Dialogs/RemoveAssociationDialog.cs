/*
 * Shows a non-cancelable alert about a removed association. Its OK button restarts the app at
 * SplashScreenActivity as the root of a fresh task and finishes the host activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using MelreNex.Droid.NZ.Activities;

namespace MelreNex.Droid.NZ.Dialogs
{
    public class RemoveAssociationDialog : DialogFragment
    {
        public RemoveAssociationDialog()
        {
            // Without a cancel path, OK is the only exit, so leaving this dialog always restarts
            // the app.
            this.Cancelable = false;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.Activity.SetTheme(Resource.Style.de_dialog_theme);
            var dialogBuilder = new AlertDialog.Builder(this.Activity);
            dialogBuilder.SetTitle(Resource.String.remove_asscociation_title);
            dialogBuilder.SetMessage(Resource.String.remove_asscociation_message);
            dialogBuilder.SetPositiveButton(Resource.String.ok, (sender, args) =>
            {
                var intent = new Intent(this.Activity, typeof(SplashScreenActivity));

                // clear all activities behind this one
                intent.AddFlags(ActivityFlags.ClearTop);
                // ClearTask only takes effect together with NewTask; with both, every activity in
                // the task is removed before the splash screen starts.
                intent.AddFlags(ActivityFlags.ClearTask);
                intent.AddFlags(ActivityFlags.NewTask);
                this.Activity.StartActivity(intent);
                this.Activity.Finish();
            });

            return dialogBuilder.Create();
        }
    }
}
