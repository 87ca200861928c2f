using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// Base activity that all activities will derive from. 
    /// This allows for a lot of the standard behaviour to be defaulted in here without the need to be added to all Activity classes.
    /// </summary>
    [Activity(Label = "Base Activity")]
    public abstract class BaseActivity : TrackedFragmentActivity
    {
        #region Attributes
        ILogger _logger;
        #endregion

        /// <summary>
        /// Always returns true, so the options menu is shown.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);
            return true;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve <ILogger>();
            _logger.LogMessage("Starting GARROTO Driver Base Activity - OnCreate.", LogLevel.Minimal, "GARROTODriver.BaseActivity");

            var actionBar = ActionBar;
            if (actionBar != null)
            {
                actionBar.SetHomeButtonEnabled(true);
                actionBar.SetDisplayHomeAsUpEnabled(true);
            }
        }

        /// <summary>
        /// Standardize the handling of responses from the gateway client.
        /// This will remove the need to repeat this unpleasantness across every presentation class in the application.
        /// </summary>
        /// <param name="result">The WebResultStatus from the gateway client's operation.</param>
        public void ValidateResponse(WebServiceResultStatus result)
        {
            // Maps gateway results to UI feedback. A fatal failure removes the device pairing;
            // SUCCESS and UNKNOWN show nothing.
            switch (result)
            {
                case WebServiceResultStatus.FATAL_FAILURE:
                {
                    RemoveAssociationScreenActivity.RemoveAssocation(this);
                    break;
                }
                case WebServiceResultStatus.NON_FATAL_FAILURE:
                case WebServiceResultStatus.SERVER_UNAVAILABLE:
                {
                    // Centralised handling of non-fatal network errors - the user should receive some kind of feedback on failure.
                    Toast.MakeText(this, "Network error.  Unable to process request at this time.", ToastLength.Long).Show();
                    break;
                }
                case WebServiceResultStatus.APP_REJECTED: 
                {
                    // Failures while showing the rejection message are swallowed so response
                    // handling never throws.
                    try
                    {
                        Toast.MakeText(this, this.GetString(Resource.String.AppRejectionMessage), ToastLength.Long).Show();
                    }
                    catch (Exception) { }
                    break;
                }
                case WebServiceResultStatus.SUCCESS:
                case WebServiceResultStatus.UNKNOWN:
                    break;
            }
        }
    }
}
