/*
 * Shows an offline alert whose OK handler does nothing, so the click only closes it; Cancelable is
 * never set, so the back key also dismisses it.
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
    public class NotOnlineAlertDialog : DialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.Activity.SetTheme(Resource.Style.de_dialog_theme);
            return
                new AlertDialog.Builder(this.Activity)
                    .SetTitle(Resource.String.not_online_title)
                    .SetMessage(Resource.String.not_online_alert_message)
                    .SetPositiveButton(Resource.String.ok, (sender, args) => { })
                    .Create();
        }
    }
}
