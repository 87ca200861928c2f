/*
 * Shows a non-cancelable alert that the app is locked, with a remaining-minutes text appended to a
 * resource message. Its single Cancel button finishes the host activity.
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
    public class LockedAppAlertDialog : DialogFragment
    {
        /// <summary>
        /// This text is appended directly, with no separator, so "5" after a message ending in "in
        /// " reads "in 5".
        /// </summary>
        private string mins;

        public LockedAppAlertDialog()
        {
            this.mins = string.Empty;
            this.Cancelable = false;
        }

        public LockedAppAlertDialog(string mins)
        {
            this.mins = mins;
            this.Cancelable = false;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.Activity.SetTheme(Resource.Style.de_dialog_theme);
            // If the minutes are blank, they are read from saved state under
            // "lockedOutRemainingMinsText". If that key is missing too, GetString yields null, and
            // concatenating null adds nothing to the message.
            if (string.IsNullOrWhiteSpace(mins) && savedInstanceState != null)
            {
                mins = savedInstanceState.GetString("lockedOutRemainingMinsText");
            }
            var dialogBuilder = new AlertDialog.Builder(this.Activity);
            dialogBuilder.SetTitle(Resource.String.locked_title);
            dialogBuilder.SetMessage(this.Activity.GetString(Resource.String.locked_app_alert_message) + mins);
            dialogBuilder.SetNegativeButton(Resource.String.cancel, (sender, args) =>
            {
                this.Activity.Finish();
            });

            return dialogBuilder.Create();
        }
    }
}
