/*
 * Runs the app's Android services and broadcast receivers on the Phone host against a per-test
 * Depot and an App built on its Url, both disposed when the test ends. Start launches the Main
 * application only the first time and reuses Main.Current afterwards, so Main carries over between
 * tests. Work started by a service or receiver is checked by polling with SpinWait.SpinUntil for
 * up to 10 seconds, not read once. Each test sets the URL lookup code to "NZ" before anything
 * reaches the depot.
 */
using System;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Preferences;
using Cirrious.CrossCore;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.BroadcastReceivers;
using MelreNex.Droid.NZ.Services;
using MelreNex.Droid.NZ.Sync;
using MelreNex.Tests.CoreNZ;
using MelreNex.Tests.DriverCore;
using StandIn.Host;
using Xunit;

namespace MelreNex.Tests.Droid
{
    /// <summary>
    /// Shares the DEPOT_SERVER_URL collection so these tests never run in parallel with the others
    /// that set that variable.
    /// </summary>
    [Collection("DEPOT_SERVER_URL")]
    public class ServiceTests
    {
        /// <summary>
        /// Once started, the application stays up for the rest of the test run.
        /// </summary>
        static Main Start()
        {
            if (Main.Current == null)
                Phone.StartApplication(typeof(Main));
            return Main.Current;
        }

        [Fact]
        public void AVersionTheDepotNoLongerSupportsIsKeptAndOpensTheMandatoryUpdateScreen()
        {
            var main = Start();
            using (var depot = new Depot())
            using (var app = new App(depot.Url))
            {
                app.Get<IAppConfigurationManager>().CurrentUrlLookupCode = "NZ";
                // Only the app version check gets an answer: 412 with status UNSUPPORTED; every
                // other request gets 404.
                depot.Answer = request => request.StartsWith("GET deviceappversions")
                    ? Tuple.Create(412, "{\"status\":\"UNSUPPORTED\",\"errorMessage\":\"App version 1.0 is no longer supported\"}")
                    : Tuple.Create(404, "");

                main.StartService(new Intent(main, typeof(CheckAppStatusIntentService)));

                // 10000 ms, after which SpinUntil returns false and the assertion fails.
                Assert.True(SpinWait.SpinUntil(() => Phone.Activities.OfType<UpdateScreenActivity>().Any(), 10000));
                // The default of false means a missing extra fails the test as well.
                Assert.True(Phone.Activities.OfType<UpdateScreenActivity>().First().Intent.GetBooleanExtra("GARROTODriver.AppUpdateMandatory", false));
                Assert.Equal("UNSUPPORTED", PreferenceManager.GetDefaultSharedPreferences(main).GetString("appVersionStatus", null));
                // Run on the UI thread, so the next test does not start with the update screen
                // still open.
                UiThread.Invoke(Phone.FinishAll);
            }
        }

        [Fact]
        public void AskingTheReceiverForAPushSendsTheLogbookAndInspectionsToTheDepot()
        {
            var main = Start();
            using (var depot = new Depot())
            using (var app = new App(depot.Url))
            {
                app.Get<IAppConfigurationManager>().CurrentUrlLookupCode = "NZ";
                // Registered lazily, so SyncPush is built on first Resolve, after the App and its
                // depot URL exist.
                Mvx.LazyConstructAndRegisterSingleton<ISyncPush, SyncPush>();
                // Empty failure lists mean the depot accepts everything in the push; other
                // requests get 200 with an empty object.
                depot.Answer = request => Tuple.Create(200, request.StartsWith("POST drivers/42/syncs") ? "{\"failedPeriods\":[],\"failedEntries\":[],\"failedViolations\":[]}" : "{}");
                // The state change starts two hours back, so there is a logbook period to push.
                var start = DateTime.UtcNow.AddHours(-2);
                app.Get<ILogbookStateManager>().ExecuteStateChangeBackgroundTask(LogbookEventType.FinishWork, LogbookEventType.Work, null, true, true, 1000, null, start, false);
                GARROTODriverDatabase.SaveItem(new InspectionDetails { DriverId = App.DriverId });

                // The push is asked for through the receiver, not by calling SyncPush, so it takes
                // the receiver's path.
                LogbookSyncBroadcastReceiver.SyncToDepot(main, "syncOptionParamPush");

                Assert.True(SpinWait.SpinUntil(() => GARROTODriverDatabase.GetLogbookPeriodsByDriverId(App.DriverId).Single().SyncStatus == SyncStatus.Synced, 10000));
                // The list is read under its own lock while requests may still arrive.
                lock (depot.Requests)
                    Assert.Contains("POST drivers/42/syncs", depot.Requests);
                Assert.True(SpinWait.SpinUntil(() => GARROTODriverDatabase.GetAllItems<InspectionDetails>().Single().Status == InspectionSendingStatus.Received, 10000));
            }
        }

        [Fact]
        public void APushThatTheDepotStillRefusesAfterTheMergePullIsReportedAsFailed()
        {
            Start();
            using (var depot = new Depot())
            using (var app = new App(depot.Url))
            {
                app.Get<IAppConfigurationManager>().CurrentUrlLookupCode = "NZ";
                Mvx.LazyConstructAndRegisterSingleton<ISyncPush, SyncPush>();
                app.Get<ILogbookStateManager>().ExecuteStateChangeBackgroundTask(LogbookEventType.FinishWork, LogbookEventType.Work, null, true, true, 1000, null, DateTime.UtcNow.AddHours(-2), false);
                // The Id of the first logbook entry becomes the gid that the depot reports as
                // failed.
                var refused = GARROTODriverDatabase.GetAllItems<LogbookEntry>().First().Id;
                // The answer never changes, so the same entry is refused on any retry as well.
                depot.Answer = request => Tuple.Create(200, request.StartsWith("POST drivers/42/syncs")
                    ? "{\"failedPeriods\":[],\"failedEntries\":[{\"gid\":\"" + refused + "\",\"message\":\"refused\"}],\"failedViolations\":[]}"
                    : "{}");

                // Push is called directly and its result is checked; false means the refusal was
                // reported.
                Assert.False(Mvx.Resolve<ISyncPush>().Push());
            }
        }
    }
}
