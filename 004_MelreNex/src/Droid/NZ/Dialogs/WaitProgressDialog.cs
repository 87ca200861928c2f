/*
 * Shows an indeterminate progress spinner with a caller-given message or a default "please wait"
 * resource. It stays until the code that showed it dismisses it.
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
    public class WaitProgressDialog : DialogFragment
    {
        private string message;
        public WaitProgressDialog()
            : base()
        {
            this.Cancelable = false;
            // The full-screen, no-title style is set here, and the theme is applied to the
            // activity again in OnCreateDialog.
            this.SetStyle(DialogFragmentStyle.NoTitle, Resource.Style.de_dialog_theme_fullscreen);
        }

        /// <summary>
        /// Only the message is stored here, so dialogs built this way keep the default Cancelable
        /// and style.
        /// </summary>
        public WaitProgressDialog(string message)
        {
            this.message = message;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.Activity.SetTheme(Resource.Style.de_dialog_theme_fullscreen);
            var dialog = new ProgressDialog(this.Activity);

            // A null message falls back to the please_wait resource; an empty string is shown as
            // it is.
            if (message != null)
                dialog.SetMessage(message);
            else
                dialog.SetMessage(this.GetString(Resource.String.please_wait));

            dialog.Indeterminate = true;

            return dialog;
        }
    }
}
