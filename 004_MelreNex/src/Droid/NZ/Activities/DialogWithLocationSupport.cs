using System;
using Android.Animation;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelreNex.Droid.NZ.Location;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// Base of the dialog-styled screens that record a location: the alert text and submit button
    /// they share, and the error shown in the alert text.
    /// </summary>
    public abstract class DialogWithLocationSupport : TrackedActivity, IDeviceLocationRetrievedCallback
    {
        protected TextView alertTextView;
        protected Button submitButton;

        /// <summary>
        /// Finds the alert text and submit button once the screen's layout is set.
        /// </summary>
        protected void setupParentObjects()
        {
            alertTextView = FindViewById<TextView>(Resource.Id.LogbookAlertMessageText);
            submitButton = FindViewById<Button>(Resource.Id.LogbookSubmitButton);
        }

        /// <summary>
        /// Shows the alert text with a short shake, so a repeated error is noticed.
        /// </summary>
        protected void animateError()
        {
            alertTextView.Visibility = ViewStates.Visible;
            var shake = ObjectAnimator.OfFloat(alertTextView, "translationX", 0, 10, -10, 0);
            shake.SetDuration(300);
            shake.Start();
        }

        /// <summary>
        /// A device time that the GPS check finds wrong opens the invalid device time screen.
        /// </summary>
        public void gpsTimeCheckResult(bool isValid, String deviceTime)
        {
            if (!isValid)
            {
                var intent = new Intent(this, typeof(LogbookInvalidDeviceTimeActivity));
                intent.PutExtra(LogbookInvalidDeviceTimeActivity.INTENT_PARAM_CORRECT_DATE, deviceTime);
                StartActivity(intent);
            }
        }

        /// <summary>
        /// Submitting waits for the location lookup: the submit button is enabled once it has been
        /// answered, with or without a location.
        /// </summary>
        public virtual void UpdateDialogForLocation(Func<bool> isLocationPopulated)
        {
            if (submitButton != null)
                submitButton.Enabled = true;
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnMenuItemSelected(featureId, item);
        }
    }
}
