/*
 * Shows a non-cancelable validation alert whose OK button only closes it.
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
    public class ValidationAlertDialog : DialogFragment
    {
        public ValidationAlertDialog()
        {
            this.Cancelable = false;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.Activity.SetTheme(Resource.Style.de_dialog_theme);
            var dialogBuilder = new AlertDialog.Builder(this.Activity);

            dialogBuilder.SetTitle(Resource.String.validation_title);
            dialogBuilder.SetMessage(Resource.String.validation_message);
            // The handler is empty; clicking OK just dismisses the dialog, which is its only exit.
            dialogBuilder.SetPositiveButton(Resource.String.ok, (sender, args) => {
                return;
            });

            return dialogBuilder.Create();
        }
    }
}
