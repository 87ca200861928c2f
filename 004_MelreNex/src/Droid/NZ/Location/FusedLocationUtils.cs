/*
 * Checks Google Play services availability and, unless the user opted out, shows an alert offering
 * to update it. The opt-out is a boolean in the default shared preferences under
 * "isGmsUpdateRequired". The alert's buttons open the services' Play Store page, do nothing, or
 * set the opt-out.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Common;
using Android.OS;
using Android.Preferences;
using Android.Widget;

namespace MelreNex.Droid.NZ.Location
{
    public class FusedLocationUtils
    {
        /// <summary>
        /// Returns true for Success and also for ServiceMissing, so only other result codes, such
        /// as an outdated version, lead to the update prompt.
        /// </summary>
        public static bool CheckGmsHasFusedLocation()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Android.App.Application.Context);
            if (resultCode == ConnectionResult.Success)
            {
                return true;
            }
            if (resultCode == ConnectionResult.ServiceMissing)
            {
                return true;
            }
            return false;
        }

        public static void SendButtonChoiceToSegment(string status)
        {
            
        }

        /// <summary>
        /// Reads the opt-out flag, which is false until the opt-out button has stored true.
        /// </summary>
        public static bool IsDoNotShowGmsUpdateRequiredDialog(Context context)
        {
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(context);
            return preferences.GetBoolean("isGmsUpdateRequired", false);
        }

        public static void UpdateIsDoNotShowGmsUpdateRequiredDialog(Context context, bool isDoNotShowGmsUpdateRequiredDialog)
        {
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(context);
            ISharedPreferencesEditor editor = preferences.Edit();
            editor.PutBoolean("isGmsUpdateRequired", isDoNotShowGmsUpdateRequiredDialog);
            // Commit writes the change synchronously before returning.
            editor.Commit();
        }

        /// <summary>
        /// Does nothing for a null activity; otherwise it shows the alert only when the
        /// availability check fails and the user has not opted out.
        /// </summary>
        public static void ShowGmsUpdateDilaogIfNeeded(Activity activity)
        {
            if (activity == null)
            {
                return;
            }
            
            bool checkGms = CheckGmsHasFusedLocation();
            bool isDoNotShowGmsUpdateRequiredDialog = IsDoNotShowGmsUpdateRequiredDialog(activity.ApplicationContext);
            if (!checkGms && !isDoNotShowGmsUpdateRequiredDialog)
            {
                Resources resources = activity.Resources;
                // The dialog is created first, then configured through its own setters rather than
                // through the builder.
                var alert = new AlertDialog.Builder(activity).Create();
                alert.SetTitle(Resource.String.gms_update_needed_alert_title);
                alert.SetMessage(resources.GetString(Resource.String.gms_update_needed_alert_message));
                // SetButton, SetButton2 and SetButton3 map to the positive, negative and neutral
                // buttons respectively.
                alert.SetButton(resources.GetString(Resource.String.update), handllerOkButton);
                alert.SetButton2(resources.GetString(Resource.String.cancel), handllerCancelButton);
                alert.SetButton3(resources.GetString(Resource.String.do_not_show_dialog), handllerDoNotRemindButton);
                alert.Show();
            }
        }

        private static void handllerOkButton(object sender, DialogClickEventArgs e)
        {
            SendButtonChoiceToSegment("OK");
            // The sender is the dialog, and its Context is used to launch the Play Store page for
            // the Play services package.
            AlertDialog dialog = sender as AlertDialog;
            var uri = Android.Net.Uri.Parse("market://details?id=com.google.android.gms");
            var intent = new Intent(Intent.ActionView, uri);
            dialog.Context.StartActivity(intent);
        }

        private static void handllerCancelButton(object sender, DialogClickEventArgs e)
        {
            SendButtonChoiceToSegment("Remind Me Later");
        }

        private static void handllerDoNotRemindButton(object sender, DialogClickEventArgs e)
        {
            SendButtonChoiceToSegment("Do Not Remind");
            // Stores true, so later calls to ShowGmsUpdateDilaogIfNeeded never show the alert
            // again on this install.
            UpdateIsDoNotShowGmsUpdateRequiredDialog((sender as AlertDialog).Context, true);
        }
    }
}
