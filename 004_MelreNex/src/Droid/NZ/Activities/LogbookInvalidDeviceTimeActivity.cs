/*
 * Dialog shown when the device clock is judged to be wrong: it puts the correct date from the
 * intent into an HTML-formatted message and sends the user to the system date settings.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views.Animations;
using Android.Widget;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity (Label = "Invalid Device Time", Theme = "@style/eroadinputdialog")] 
    public class LogbookInvalidDeviceTimeActivity : TrackedActivity
    {
        public const string INTENT_PARAM_CORRECT_DATE = "correct_date";

        protected override void OnCreate(Bundle bundle) 
        {
            base.OnCreate (bundle);

            SetContentView (Resource.Layout.InvalidDeviceTimeScreen);

            var correctDate = Intent.GetStringExtra (INTENT_PARAM_CORRECT_DATE);
            FindViewById<TextView> (Resource.Id.instruction).TextFormatted = Html.FromHtml (string.Format (GetString (Resource.String.logbook_invalid_date_detected_message), correctDate));

            // Closes the dialog first, then opens Android's date and time settings so the user can
            // correct the clock.
            FindViewById<Button> (Resource.Id.cancel_no).Click += delegate 
            {
                Finish ();

                StartActivity (new Intent (Android.Provider.Settings.ActionDateSettings));
            };

            // Animate Dialog coming up from bottom
            var animation = AnimationUtils.LoadAnimation (this, Resource.Animation.AnimationDialogUp);
            FindViewById(Resource.Id.wrapper).StartAnimation(animation);
        }
    }
}
