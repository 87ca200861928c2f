/*
 * Taps through the app's sliding menu on the Phone host against a DepotServer, checking where
 * settings are stored, what device information shows, that log out ends the depot session, and
 * that the help and terms pages open. The constructor starts the phone with this depot and Dispose
 * stops it; Associate, TapMenu, Ui, WaitFor, Login, View and Tap come from the static imports of
 * StartTests and RulesPilotTests. The depot's state is checked by reading its StateFile as JSON
 * text.
 */
using System;
using System.IO;
using System.Linq;
using Android.Preferences;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Location;
using MelreNex.Tests.Droid;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;
using static MelreNex.Tests.Jobs.RulesPilotTests;

namespace MelreNex.Tests.Jobs
{
    /// <summary>The sliding menu's settings, device information, log out and help pages on the stand-in device, against the depot stand-in.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class SlidingMenuTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test has its own depot and state
        /// file.
        /// </summary>
        readonly DepotServer depot = new DepotServer();

        public SlidingMenuTests() => StartPhone(depot);

        public void Dispose() => Stop(depot);

        [Fact]
        public void TheSettingsCheckBoxesAreStoredWhereTheAppReadsThem()
        {
            // The device is associated first; the menu pages below are reached after that.
            Associate("KAURI-7731");
            TapMenu("Settings");
            Assert.IsType<AppSettingsActivity>(Phone.Top);
            // The ids are looked up by name through AppResources, and the clicks run on the UI
            // thread through Ui.
            Ui(() => Phone.Top.FindViewById<CheckBox>(AppResources.GetId("id", "offline_mode")).PerformClick());
            Ui(() => Phone.Top.FindViewById<CheckBox>(AppResources.GetId("id", "isGmsUpdateRequired")).PerformClick());

            // Read from the default shared preferences, and through FusedLocationUtils, to prove
            // the values land where the app reads them back.
            Assert.True(PreferenceManager.GetDefaultSharedPreferences(Phone.App).GetBoolean("offline_mode", false));
            Assert.True(FusedLocationUtils.IsDoNotShowGmsUpdateRequiredDialog(Phone.App));
        }

        [Fact]
        public void DeviceInformationShowsTheDeviceIdAndTheDepotsNameForIt()
        {
            Associate("KAURI-7731");
            // Waits until quick messages are loaded, then opens the page that shows the depot's
            // name for this device.
            WaitFor(() => Mvx.Resolve<ISettingsManager>().GetAllQuickMessages().Any());
            TapMenu("Device information");

            Assert.IsType<DeviceInfomationScreenActivity>(Phone.Top);
            Assert.Equal("Device ID: " + Mvx.Resolve<IDeviceModel>().DeviceID, Phone.Top.FindViewById<TextView>(Resource.Id.lblDeviceId).Text);
            Assert.Equal("Device name: Hamilton tablet 1", Phone.Top.FindViewById<TextView>(Resource.Id.lblDriverName).Text);
        }

        [Fact]
        public void LogOutEndsTheDepotSessionAndLeavesNobodyLoggedIn()
        {
            Associate("KAURI-7731");
            TapMenu("Log in");
            // Login runs only once the driver list has filled the autocomplete adapter.
            WaitFor(() => Phone.Top.FindViewById<AutoCompleteTextView>(Resource.Id.ElogDriverAutoComplete).Adapter != null);
            Login("4821");
            // Waits until the depot's state file holds a session under key 1001.
            WaitFor(() => File.ReadAllText(depot.StateFile).Contains("\"sessions\":{\"1001\""));

            TapMenu("Log out");
            // Going back from the log out screen cancels it, so the driver is still logged in.
            Ui(() => Phone.Back());
            Assert.NotNull(Mvx.Resolve<IDriverManager>().CurrentDriver);
            TapMenu("Log out");
            // The log out button on that screen ends the session.
            Ui(() => Phone.Top.FindViewById<Button>(Resource.Id.logoutbutton).PerformClick());
            // The depot records the ended session before the checks below run.
            WaitFor(() => File.ReadAllText(depot.StateFile).Contains("endedSessions"));

            Assert.IsType<MainActivity>(Phone.Top);
            Assert.Null(Mvx.Resolve<IDriverManager>().CurrentDriver);
            // No open session is left in the depot's state.
            Assert.Contains("\"sessions\":{}", File.ReadAllText(depot.StateFile));
        }

        [Fact]
        public void TheTermsAgreeEnablesSubmitAndTheHelpAndDriveSafePagesOpen()
        {
            // Before association, the terms button opens a dialog whose Accept enables submit.
            Ui(() => Phone.Top.FindViewById<Button>(Resource.Id.btn_terms_conditions).PerformClick());
            Ui(() => Phone.VisibleDialogs.Last().ContentRoot.FindViewById<Button>(Resource.Id.btnAccept).PerformClick());
            Assert.True(Phone.Top.FindViewById<Button>(Resource.Id.btn_submit).Enabled);

            Associate("KAURI-7731");
            // Each menu title is paired with the id of the WebView its page shows; the two help
            // pages share one id.
            foreach (var page in new[] { Tuple.Create("Logbook help", Resource.Id.wvPrivacyAndTerms), Tuple.Create("Messaging help", Resource.Id.wvPrivacyAndTerms), Tuple.Create("Drive safe", Resource.Id.webview) })
            {
                TapMenu(page.Item1);
                var url = Phone.Top.FindViewById<WebView>(page.Item2).Url;
                Assert.StartsWith("file:///android_asset/", url);
                Assert.Contains("<h1>" + page.Item1 + "</h1>", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", url.Substring(22))));
                // Opening a page leaves no dialog showing.
                Assert.Empty(Phone.VisibleDialogs);
            }
        }

        [Fact]
        public void TheTermsPageAsksToAgreeUntilTheDriverHasAgreed()
        {
            Associate("KAURI-7731");
            TapMenu("Terms and conditions");
            Assert.Equal("file:///android_asset/terms.html", View<WebView>(Resource.Id.wvPrivacyAndTerms).Url);
            // The agree button shows until the driver has agreed.
            Assert.Equal(ViewStates.Visible, View<Button>(Resource.Id.agreeButton).Visibility);
            Tap(Resource.Id.agreeButton);
            Assert.Equal(ViewStates.Gone, View<Button>(Resource.Id.agreeButton).Visibility);

            TapMenu("Terms and conditions");
            // Reopening the page keeps the button hidden, so the agreement was kept.
            Assert.Equal(ViewStates.Gone, View<Button>(Resource.Id.agreeButton).Visibility);
        }
    }
}
