/*
 * Handles the first setup step: the driver picks a country from the configured supported list,
 * then taps authenticate to open the device association screen with that country's code. The
 * region appears as an underlined label, with an icon beside it, and tapping either opens a picker
 * dialog. The label's plain text is the only record of the choice and is looked up by name when
 * authenticating. That text is saved and restored across configuration changes.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Dialogs;
using MelreNex.Droid.NZ.Util;
using Fragments = Android.Support.V4.App;

using Java.Util;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "GARROTO Driver Setup", Icon = "@drawable/ic_launcher_garroto", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class SetupScreenActivity : TrackedActivity
    {
        #region State Constants
        private const string STATE_INSTANCE_COUNTRY_NAME = "country_name";
        private const string STATE_INSTANCE_DEPOT_USER = "depot_user";
        private const string STATE_INSTANCE_CASUAL_USER = "casual_user";
        #endregion

        #region iVars
        private Button signinButton;
        private Button authenticateButton;
        private TextView currentRegion;
        private ImageView currentRegionIcon;
        /// <summary>
        /// Used only to re-enable the authenticate button after a delay.
        /// </summary>
        private Handler handler;

        private IAppConfigurationManager _configurationManager;
        #endregion


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate (bundle);
            handler = new Handler();

            _configurationManager = Mvx.Resolve<IAppConfigurationManager>();

            SetContentView (Resource.Layout.SetupScreen);

            // One pass builds the picker's name list and chooses the initial region.
            var supportedCountries = _configurationManager.SupportedCountries;
            var countryNames = new String[supportedCountries.Count];
            var currentCulture = Resources.Configuration.Locale;
            CountryData defaultCountry = null;

            for (var i = 0; i < supportedCountries.Count; i++)
            {
                var country = supportedCountries[i];
                countryNames[i] = country.Name;

                // The first country is the fallback. A later country whose name equals the
                // locale's display country overrides it, and if several match, the last one wins.
                // With [New Zealand, Australia] and an Australian locale, the default is
                // Australia.
                if (i == 0)
                {
                    defaultCountry = country;
                }

                if (currentCulture.DisplayCountry == country.Name)
                {
                    defaultCountry = country;
                }
            }

            currentRegionIcon = FindViewById<ImageView>(Resource.Id.currentRegionIcon);
            currentRegion = FindViewById<TextView>(Resource.Id.currentRegion);

            // An empty supported list leaves defaultCountry null, so the label keeps the layout's
            // own text.
            if(defaultCountry != null)
            {
                currentRegion.TextFormatted = formatForLink(defaultCountry.Name);
            }

            currentRegion.Click += (sender, e) =>
            {
                regionLinkClickHandler(countryNames);
            };

            currentRegionIcon.Click += (sender, e) =>
            {
                regionLinkClickHandler(countryNames);
            };

            authenticateButton = FindViewById<Button>(Resource.Id.authenticateButton);
            authenticateButton.Click += (sender, e) =>
            {
                HandleClick(authenticateButton, currentRegion.Text);
            };

            if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                var scrollview = FindViewById<ScrollView> (Resource.Id.scrollview);
                scrollview.ScrollbarFadingEnabled = false;
            }
        }

        void regionLinkClickHandler(string[] countryNames)
        {
            // Label and icon are disabled while the dialog is open so repeated taps cannot stack
            // dialogs. The dismiss handler re-enables them, including after a pick or a tap
            // outside.
            currentRegion.Clickable = false;
            currentRegionIcon.Clickable = false;

            var builder = new AlertDialog.Builder(this);
            builder.SetTitle("Select your region").SetItems(countryNames, (senderI, eI) =>
            {
                currentRegion.TextFormatted = formatForLink(countryNames[eI.Which]);
            });
            var dialog = builder.Create();
            dialog.SetCanceledOnTouchOutside(true);
            dialog.DismissEvent += (senderii, eii) =>
            {
                currentRegion.Clickable = true;
                currentRegionIcon.Clickable = true;
            };
            dialog.Show();
        }

        /// <summary>
        /// Wraps the text in &lt;u&gt; tags so HtmlUtil returns an underlined span. The label's
        /// plain Text then holds just the name, which HandleClick relies on.
        /// </summary>
        Android.Text.ISpanned formatForLink(string strToFormat)
        {
            return HtmlUtil.FromHtml("<u>" + strToFormat + "</u>");
        }
            

        void HandleClick (Button button, string selectedRegion)
        {
            // The button stays disabled for 500 ms after a tap, so a double tap does not open the
            // association screen twice.
            authenticateButton.Clickable = false;

            // Matches the label text exactly against country names, so the label must hold a name
            // from the supported list.
            var selCountry = _configurationManager.SupportedCountries.Find(x => x.Name == selectedRegion);

            var intent = new Android.Content.Intent (
                this,
                typeof(AssociateDeviceScreenActivity));
            intent.PutExtra ("country_code", selCountry.Code);
            StartActivity (intent);
            handler.PostDelayed (() => {
                authenticateButton.Clickable = true;
            }, 500);
        }

        protected override void OnSaveInstanceState (Bundle outState) {
            base.OnSaveInstanceState (outState);
            outState.PutString (STATE_INSTANCE_COUNTRY_NAME, currentRegion.Text);
        }

        protected override void OnRestoreInstanceState (Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState (savedInstanceState);

            // The saved name is underlined again, since only plain text was stored in
            // OnSaveInstanceState.
            var countryName = savedInstanceState.GetString (STATE_INSTANCE_COUNTRY_NAME);
            currentRegion.TextFormatted = formatForLink(countryName);
            return;
        }

        /// <summary>
        /// Removes the fragment with the given tag if one exists. CommitAllowingStateLoss lets this
        /// run even after state has been saved.
        /// </summary>
        private void RemoveProgressDialog(string tag)
        {
            Android.App.Fragment registrationProgressDialog = FragmentManager.FindFragmentByTag (tag);
            if (registrationProgressDialog != null) {
                FragmentTransaction ft = FragmentManager.BeginTransaction ();
                ft.Remove (registrationProgressDialog);
                ft.CommitAllowingStateLoss ();
            }
        }
    }
}
