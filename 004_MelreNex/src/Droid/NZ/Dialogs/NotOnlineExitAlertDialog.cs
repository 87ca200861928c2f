/*
 * Shows an offline alert whose only button, Exit, finishes the host activity, so the user cannot
 * stay on that screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MelreNex.Droid.NZ.Dialogs
{
    public class NotOnlineExitAlertDialog : DialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.Activity.SetTheme(Resource.Style.de_dialog_theme);
            // Cancelable is set here, not in a constructor, so it is applied every time the dialog
            // is created, before it is shown.
            this.Cancelable = false;
            return 
                new AlertDialog.Builder(this.Activity)
                .SetTitle(Resource.String.not_online_title)
                .SetMessage(Resource.String.not_online_settings_alert_message)
                .SetPositiveButton(Resource.String.exit, (sender, args) => {
                    this.Activity.Finish();
                })
                .Create();
        }
    }
}
