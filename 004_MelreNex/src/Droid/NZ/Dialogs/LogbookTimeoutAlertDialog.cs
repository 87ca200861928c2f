/*
 * Shows a non-cancelable timeout alert. Its OK button restarts the app at MainActivity as the root
 * of a new task, clearing the activities behind it, and finishes the host activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using MelreNex.Droid.NZ.Activities;

namespace MelreNex.Droid.NZ.Dialogs
{
    public class LogbookTimeoutAlertDialog : DialogFragment
    {
        public LogbookTimeoutAlertDialog()
        {
            // With no cancel path, the user must press OK, which always leads back to
            // MainActivity.
            this.Cancelable = false;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.Activity.SetTheme(Resource.Style.de_dialog_theme);
            var dialogBuilder = new AlertDialog.Builder(this.Activity);
            dialogBuilder.SetTitle(Resource.String.logbook_timeout_title);
            dialogBuilder.SetMessage(Resource.String.logbook_timeout_message);
            dialogBuilder.SetPositiveButton(Resource.String.ok, (sender, args) =>
            {
                var intent = new Intent(this.Activity, typeof(MainActivity));
                // clear all activities behind this one
                intent.AddFlags(ActivityFlags.ClearTop);
                // ClearTask needs NewTask to take effect; together they leave MainActivity as the
                // only activity in the task.
                intent.AddFlags(ActivityFlags.ClearTask);
                intent.AddFlags(ActivityFlags.NewTask);
                this.Activity.StartActivity(intent);
                this.Activity.Finish();
            });

            return dialogBuilder.Create();
        }
    }
}
