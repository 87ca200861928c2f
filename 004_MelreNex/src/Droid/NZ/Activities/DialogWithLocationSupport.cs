using Android.Animation;
using Android.Views;
using Android.Widget;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// Base of the dialog-styled screens that record a location: the alert text and submit button
    /// they share, and the error shown in the alert text.
    /// </summary>
    public abstract class DialogWithLocationSupport : TrackedActivity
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
