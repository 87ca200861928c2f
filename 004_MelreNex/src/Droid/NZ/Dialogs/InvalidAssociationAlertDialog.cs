/*
 * Shows a non-cancelable alert saying an association is invalid, adding optional error detail
 * after a fixed resource text. Retry only closes the dialog; Cancel finishes the host activity.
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
    
    public class InvalidAssociationAlertDialog : DialogFragment
    {
        /// <summary>
        /// Holds the extra detail for the body; it is empty when the dialog is built through the
        /// parameterless constructor.
        /// </summary>
        private string errorMessage;
        public InvalidAssociationAlertDialog() : base()
        {
            this.Cancelable = false;
            this.errorMessage = string.Empty;
        }
        public InvalidAssociationAlertDialog(string errorMessage) : base()
        {
            this.Cancelable = false;
            this.errorMessage = errorMessage;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.Activity.SetTheme(Resource.Style.de_dialog_theme);

            // A blank field falls back to saved state under "failedAssociatonErrorMessage"; this
            // class only reads that key and never stores it.
            if (string.IsNullOrWhiteSpace(errorMessage) && savedInstanceState != null)
            {
                errorMessage = savedInstanceState.GetString("failedAssociatonErrorMessage");
            }

            var body = this.Activity.GetString(Resource.String.assocation_invalid_message);
            // A null or empty message adds nothing, but a whitespace-only one is still appended
            // after the separating space. For example, the resource text plus "Code 4" gives the
            // text followed by " Code 4".
            if (!string.IsNullOrEmpty(errorMessage))
            {
                body += string.Format(" {0}", errorMessage);
            }
            var dialogBuilder = new AlertDialog.Builder(this.Activity);
            dialogBuilder.SetTitle(Resource.String.association_invalid_title);
            dialogBuilder.SetMessage(body);
            // The handler does nothing, so clicking Retry only dismisses the dialog.
            dialogBuilder.SetPositiveButton(Resource.String.retry, (sender, args) =>
            {
                return;
            });
            dialogBuilder.SetNegativeButton(Resource.String.cancel, (sender, args) =>
            {
                this.Activity.Finish();
            });

            return dialogBuilder.Create();
        }
    }
}
