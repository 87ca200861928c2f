/*
 * Checks what persists when the app is torn down and started again: the logged-in driver, a
 * renewed device pairing, and the purge of old closed periods. It also checks that an association
 * is removed after the depot refuses a message fetch. Restart finishes every activity, reapplies
 * the database location, clears the Mvx container and launches Main and the splash screen again.
 * Managers resolved after a restart therefore come from the new start over the same database.
 * LoginElsewhere talks HTTP to the DepotServer directly, acting as a second device to force a
 * login there.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Android.App;
using Android.Content;
using Cirrious.CrossCore;
using Driver.Core;
using Driver.Core.Http;
using System.Linq;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Services;
using MelreNex.Tests.Droid;
using Newtonsoft.Json.Linq;
using StandIn;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;

namespace MelreNex.Tests.Jobs
{
    /// <summary>What outlives a restart of the app on the stand-in device, against the depot stand-in.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class LifecycleTests : IDisposable
    {
        readonly DepotServer depot = new DepotServer();

        public LifecycleTests() => StartPhone(depot);

        public void Dispose() => Stop(depot);

        /// <summary>The app started again on the same device (data folder and database kept), at its splash screen.</summary>
        static void Restart()
        {
            Ui(Phone.FinishAll);
            // Assigning the property its own value runs its setter again without changing the
            // location.
            GARROTODriverDatabase.DatabaseLocation = GARROTODriverDatabase.DatabaseLocation;
            // The container is cleared so the restarted Main registers its services afresh instead
            // of resolving those from the earlier start.
            Mvx.ClearAll();
            Phone.StartApplication(typeof(Main));
            Ui(() => Phone.StartActivity(Phone.App, new Intent(Phone.App, typeof(SplashScreenActivity)).SetAction(Intent.ActionMain), -1));
        }

        /// <summary>Another device, associated with the same token, logs the driver in there ("log in here").</summary>
        void LoginElsewhere(long driverId)
        {
            using (var http = new HttpClient())
            {
                // The second device registers with deviceId "other" and the same auth code, and
                // the response's passphrase becomes its password below.
                var device = http.PostAsync(depot.Url + "mobiledevice", new StringContent("{\"deviceId\":\"other\",\"authCode\":\"KAURI-7731\"}", Encoding.UTF8, "application/json")).Result;
                var passphrase = (string)JObject.Parse(device.Content.ReadAsStringAsync().Result)["passphrase"];
                // The Basic credentials are "other:" followed by the passphrase, Base64-encoded.
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("other:" + passphrase)));
                // forcedLogin=true takes the driver's session for this second device, and
                // EnsureSuccessStatusCode fails the test on any non-success reply.
                http.PostAsync(depot.Url + "loginsession?driverId=" + driverId + "&forcedLogin=true", new StringContent("\"\"", Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
            }
        }

        [Fact]
        public void TheDriverStaysLoggedInAcrossARestartUntilTheSplashFindsTheDriverLoggedInElsewhere()
        {
            Associate("KAURI-7731");
            LogInToTheLogbook();

            Restart();
            Assert.IsType<MainActivity>(Phone.Top);
            // Right after the restart, with no waiting, the top screen is already MainActivity and
            // driver 1001 is still current.
            Assert.Equal(1001L, Mvx.Resolve<IDriverManager>().CurrentDriver?.DepotId);

            LoginElsewhere(1001);
            Restart();
            // After the login elsewhere, the splash screen routes to ForceLogoutScreenActivity,
            // and the current driver is cleared by the following assertion.
            WaitFor(() => Phone.Top is ForceLogoutScreenActivity);
            Assert.IsType<ForceLogoutScreenActivity>(Phone.Top);
            Assert.Null(Mvx.Resolve<IDriverManager>().CurrentDriver);
        }

        [Fact]
        public void ADevicePairedBeforeGoesOnToTheMainScreenOnceTheDepotRenewsThePairing()
        {
            Associate("KAURI-7731");
            var pairing = Mvx.Resolve<IAssociationManager>().GetActiveAssociation();
            // Two more active rows with the same device ID and token, stamped two and one days
            // ago, are saved before RemoveAssociation runs.
            foreach (var daysAgo in new[] { 2, 1 })
                GARROTODriverDatabase.SaveItem(new AssociationModel { IsActive = true, DeviceID = pairing.DeviceID, AuthenticationToken = pairing.AuthenticationToken, Timestamp = DateTime.Now.AddDays(-daysAgo) });
            Mvx.Resolve<IAssociationManager>().RemoveAssociation();

            Restart();
            // The test waits for either outcome, so a wrong landing fails on the assertion instead
            // of timing out.
            WaitFor(() => Phone.Top is MainActivity || Phone.Top is SetupScreenActivity);
            Assert.IsType<MainActivity>(Phone.Top);
            Assert.NotNull(Mvx.Resolve<IAssociationManager>().GetActiveAssociation());
        }

        [Fact]
        public void StartingANewPeriodPurgesTheOldClosedPeriodsButTheNewest()
        {
            Associate("KAURI-7731");
            LogInToTheLogbook();
            // Closed saves a synced one-day period for driver 1001 ending daysAgo days back, with
            // one Work entry at its start, and returns the period's Id.
            string Closed(int daysAgo)
            {
                var period = new LogbookPeriod { Driver = 1001, StartDate = DateTime.UtcNow.AddDays(-daysAgo - 1), EndDate = DateTime.UtcNow.AddDays(-daysAgo), SyncStatus = SyncStatus.Synced };
                GARROTODriverDatabase.SaveItem(period);
                GARROTODriverDatabase.SaveItem(new LogbookEntry { Period = period.Id, EventType = LogbookEventType.Work, EntryTimeStamp = period.StartDate, SyncStatus = SyncStatus.Synced });
                return period.Id;
            }
            var old = Closed(50);
            // Of the two closed periods, the one ending 40 days ago is the newest and must survive
            // the purge.
            var newest = Closed(40);
            DeviceState.SetPosition(-36.85, 174.76);

            Tap(Resource.Id.logbookStartStopWorkLinearLayout);
            Submit<LogbookStartWorkScreenActivity>();
            // The purge runs after start work is submitted, so the test polls until the 50-day
            // period is gone.
            WaitFor(() => GARROTODriverDatabase.GetAllItems<LogbookPeriod>().All(p => p.Id != old));

            var left = GARROTODriverDatabase.GetAllItems<LogbookPeriod>().Select(p => p.Id).ToList();
            Assert.DoesNotContain(old, left);
            Assert.Contains(newest, left);
            // The purged period's entries are removed along with it.
            Assert.DoesNotContain(GARROTODriverDatabase.GetAllItems<LogbookEntry>(), e => e.Period == old);
        }

        [Fact]
        public void AMessageFetchTheDepotRefusesRemovesTheAssociation()
        {
            Associate("KAURI-7731");
            // The stored passphrase is overwritten so the depot refuses the next authenticated
            // request.
            Mvx.Resolve<IKeyStoreManager>().InsertKeyValue(AuthUtil.KEY_PASSPHRASE, "no-longer-known");

            // The MessagingSyncService is started with the action for fetching all remote
            // messages.
            Ui(() => Phone.App.StartService(new Intent(Phone.App, typeof(MessagingSyncService)).SetAction(MessageAction.GetAllRemoteMessagesServiceIntent.ToString())));
            WaitFor(() => Phone.Top is RemoveAssociationScreenActivity);
            // The positive button of the newest visible dialog confirms the removal.
            Ui(() => Phone.VisibleDialogs.Last().Press(DialogButtonType.Positive));

            Assert.IsType<SetupScreenActivity>(Phone.Top);
            Assert.Null(Mvx.Resolve<IAssociationManager>().GetActiveAssociation());
            // The removal also empties the modules the association made available.
            Assert.Empty(Mvx.Resolve<IAssociationManager>().AvailableModules);
        }
    }
}
