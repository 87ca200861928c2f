/*
 * Shows a non-cancelable web-service error alert whose OK button only closes it.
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
    public class WebServiceErrorAlertDialog : DialogFragment
    {
        public WebServiceErrorAlertDialog()
        {
            this.Cancelable = false;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.Activity.SetTheme(Resource.Style.de_dialog_theme);
            var dialogBuilder = new AlertDialog.Builder(this.Activity);

            dialogBuilder.SetTitle(Resource.String.web_service_error_title);
            dialogBuilder.SetMessage(Resource.String.web_service_error_message);
            // The handler does nothing, so OK only dismisses the dialog, and it is the only way to
            // close it.
            dialogBuilder.SetPositiveButton(Resource.String.ok, (sender, args) => {
                return;
            });

            return dialogBuilder.Create();
        }
    }

}
