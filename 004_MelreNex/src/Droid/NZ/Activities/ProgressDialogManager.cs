/*
 * Keeps a single ProgressDialog reference. Every overload funnels into ShowProgressDialog(title,
 * message), which dismisses any dialog still showing before it creates the new one on the current
 * activity's UI thread.
 */
using Android.App;
using Plugin.CurrentActivity;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// One progress dialog at a time, shown over the current activity; showing another replaces it.
    /// </summary>
    public class ProgressDialogManager : IProgressDialogManager
    {
        ProgressDialog progressDialog;

        public void ShowProgressDialog()
        {
            ShowProgressDialog(null, string.Empty);
        }

        public void ShowProgressDialog(int messageStringRes)
        {
            ShowProgressDialog(Application.Context.GetString(messageStringRes));
        }

        public void ShowProgressDialog(int titleStringRes, int messageStringRes)
        {
            ShowProgressDialog(Application.Context.GetString(titleStringRes), Application.Context.GetString(messageStringRes));
        }

        public void ShowProgressDialog(string messageStringRes)
        {
            ShowProgressDialog(null, messageStringRes);
        }

        public void ShowProgressDialog(string title, string message)
        {
            var activity = CrossCurrentActivity.Current.Activity;
            // Without a current activity, nothing is shown and no error is raised.
            if (activity == null)
                return;
            activity.RunOnUiThread(() =>
            {
                HideProgressDialog();
                progressDialog = new ProgressDialog(activity);
                // Not cancelable, so the dialog stays until HideProgressDialog runs.
                progressDialog.SetCancelable(false);
                if (title != null)
                    progressDialog.SetTitle(title);
                progressDialog.SetMessage(message);
                progressDialog.Show();
            });
        }

        public void HideProgressDialog()
        {
            // The field is cleared before dismissing, so a second Hide call finds null and does
            // nothing.
            var dialog = progressDialog;
            progressDialog = null;
            // The IsShowing check skips dismissing a dialog that is already gone.
            if (dialog != null && dialog.IsShowing)
                dialog.Dismiss();
        }
    }
}
