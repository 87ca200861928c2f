/*
 * Provides shared behaviour for the casual-account screens. OnCreate resolves a logger and turns
 * on the action bar's up navigation. Subclasses supply the input validation. RemoveProgressDialog
 * drops a tagged fragment if one is present. ShowTermsAndConditions shows a bundled HTML page in a
 * rounded dialog, and its accept button ticks the agreement checkbox on the screen that opened it.
 */
using System;
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using Android.Content;
using Android.Views;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using Android.Text;
using Android.Text.Format;
using MelreNex.Core.Shared;
using MelreNex.Droid.NZ.ViewControllers;

namespace MelreNex.Droid.NZ.Activities
{
    public abstract class AbstractCasualAccountScreenActivity : TrackedActivity
    {
        /// <summary>
        /// Intent extra key for a country code; nothing in this class reads it.
        /// </summary>
        public const string INTENT_PARAM_COUNTRY_CODE = "country_code";

        private ILogger _logger;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();

            ActionBar actionBar = ActionBar;
            // ActionBar is null when the theme has no action bar, so the up-navigation setup is
            // skipped then.
            if (actionBar != null)
            {
                actionBar.SetHomeButtonEnabled(true);
                actionBar.SetDisplayHomeAsUpEnabled(true);
            }
        }


        /// <summary>
        /// Subclasses decide whether the given registration data can be submitted.
        /// </summary>
        protected abstract bool ValidateInput(CasualUserRegistrationData data);

        protected void RemoveProgressDialog(string tag)
        {
            // Nothing happens when no fragment carries the tag.
            var fragment = FragmentManager.FindFragmentByTag(tag);
            if (fragment != null)
            {
                var fragmentTransaction = FragmentManager.BeginTransaction();
                fragmentTransaction.Remove(fragment);
                // CommitAllowingStateLoss lets the removal go through even after the activity
                // state is saved, where Commit would throw.
                fragmentTransaction.CommitAllowingStateLoss();
            }
        }

        protected void ShowTermsAndConditions()
        {
            var builder = new AlertDialog.Builder(this, Resource.Style.DialogTheme);
            var view = LayoutInflater.Inflate(Resource.Layout.TermsAndConditions, null, false);
            var webView = view.FindViewById<WebView>(Resource.Id.TermsAndConditionsWebView);
            // Loads the terms page from the app's bundled assets folder.
            webView.LoadUrl("file:///android_asset/terms.html");
            builder.SetView(view);
            var dialog = builder.Create();
            dialog.SetCanceledOnTouchOutside(true);

            var button = view.FindViewById<Button>(Resource.Id.TermsAndConditionsAcceptButton);
            button.Click += (object sender, EventArgs e) =>
            {
                // The checkbox is found in the activity's own layout, not in the dialog, so every
                // subclass layout needs ACCEPT_TERMS_CHECKBOX.
                var checkBoxAgreement = FindViewById<CheckBox>(Resource.Id.ACCEPT_TERMS_CHECKBOX);
                checkBoxAgreement.Checked = true;
                dialog.Dismiss();
            };

            var closeButton = view.FindViewById<Button>(Resource.Id.termsAndConditionsDeclineButton);
            closeButton.Click += (object sender, EventArgs e) =>
            {
                dialog.Dismiss();
            };
            // Show must come before the corner styling, because the inflated view only gains
            // parent containers once the dialog is placed in its window.
            dialog.Show();

            //Round the corners on the dialog:
            if (view.Parent != null && view.Parent.Parent != null)
            {
                View outerView = (View)view.Parent.Parent;
                outerView.SetBackgroundResource(Resource.Drawable.roundeddialog);
            }
        }
    }
}
