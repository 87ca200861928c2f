/*
 * Shows a non-cancelable network-problem alert whose OK button only closes it, with no navigation
 * and no retry.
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
    public class ServerDownAlertDialog : DialogFragment
    {

        public ServerDownAlertDialog()
        {
            this.Cancelable = false;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.Activity.SetTheme(Resource.Style.de_dialog_theme);
            var dialogBuilder = new AlertDialog.Builder(this.Activity);
            dialogBuilder.SetTitle(Resource.String.network_alert_title);
            dialogBuilder.SetMessage(Resource.String.network_alert_message);
            // The handler returns at once; pressing OK simply dismisses the dialog, which is the
            // only way to close it.
            dialogBuilder.SetPositiveButton(Resource.String.ok, (sender, args) =>
            {
                return;
            });

            return dialogBuilder.Create();
        }
    }
}
