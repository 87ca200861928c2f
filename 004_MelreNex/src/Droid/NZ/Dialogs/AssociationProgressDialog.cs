/*
 * Shows an indeterminate spinner dialog with a title and message from string resources. The user
 * cannot close it; it stays until the code that showed it dismisses it.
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
    public class AssociationProgressDialog : DialogFragment
    {
        public AssociationProgressDialog()
            : base()
        {
            // With Cancelable false, neither the back key nor a touch outside closes the dialog,
            // so only a Dismiss call removes it.
            this.Cancelable = false;
            this.SetStyle(DialogFragmentStyle.NoTitle, Resource.Style.de_dialog_theme);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // This sets the theme on the host activity itself, before the ProgressDialog is built
            // with that activity as its context.
            this.Activity.SetTheme(Resource.Style.de_dialog_theme);
            var dialog = new ProgressDialog(this.Activity);
            dialog.SetTitle(Resource.String.association_progress_title);
            dialog.SetMessage(this.GetString(Resource.String.association_progress_message));
            dialog.Indeterminate = true;

            return dialog;
        }
    }
}
