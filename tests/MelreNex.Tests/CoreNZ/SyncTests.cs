/*
 * Checks the NZ core against a local Depot. One test pushes a live period and finds out how a
 * refused entry is handled. The other updates the clock from the server time. Each test sets the
 * URL lookup code to "NZ" before any depot call and then checks the recorded requests and the
 * stored results.
 */
using System;
using System.Linq;
using MelreNex.Core.NZ.Services;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Tests.DriverCore;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MelreNex.Tests.CoreNZ
{
    [Collection("DEPOT_SERVER_URL")]
    public class SyncTests
    {
        [Fact]
        public void PushMarksWhatTheDepotTookAsSyncedAndKeepsWhatItRefused()
        {
            using (var depot = new Depot())
            using (var app = new App(depot.Url))
            {
                app.Get<IAppConfigurationManager>().CurrentUrlLookupCode = "NZ";
                // The work starts three hours ago, so both the Work and the Drive entry lie in the
                // past.
                var start = DateTime.UtcNow.AddHours(-3);
                var state = app.Get<ILogbookStateManager>();
                state.ExecuteStateChangeBackgroundTask(LogbookEventType.FinishWork, LogbookEventType.Work, null, true, true, 1000, null, start, false);
                state.ExecuteStateChangeBackgroundTask(LogbookEventType.Work, LogbookEventType.Drive, null, false, false, 1000, null, start.AddHours(1), false);
                var database = app.Get<IDatabaseManager>();
                var period = database.GetLogbookPeriodsByDriverId(App.DriverId).Single();
                // The last entry of the period, the Drive entry, is the one the depot refuses.
                var refused = database.GetLogbookEntriesByPeriod(period.Id, true).Last().Id;
                // Only the sync POST for driver 42 reports the refused entry. Every other request
                // gets "{}".
                depot.Answer = request => Tuple.Create(200, request.StartsWith("POST drivers/42/syncs")
                    ? "{\"failedPeriods\":[],\"failedEntries\":[{\"gid\":\"" + refused + "\",\"message\":\"refused\"}],\"failedViolations\":[]}"
                    : "{}");

                Assert.True(app.Get<ISyncService>().SyncPushLogbookToDepot());

                // The refused entry's period is read back from the depot before the push is tried again.
                Assert.Contains(depot.Requests, r => r.StartsWith("GET logbookperiod?driverId=42"));
                // The depot adds to Requests and Bodies together under one lock, so index i of
                // Bodies belongs to request i.
                var sent = depot.Bodies.Where((b, i) => depot.Requests[i].StartsWith("POST")).Select(JObject.Parse).ToList();
                // Single asserts that the period went out once across all the POSTs.
                Assert.Equal(period.Id, (string)sent.SelectMany(b => b["periods"]).Single()["gid"]);
                // Distinct leaves out entries that were sent more than once across the POSTs, so
                // the comparison is made by Id only.
                Assert.Equal(database.GetLogbookEntriesByPeriod(period.Id, true).Select(e => e.Id).OrderBy(i => i),
                    sent.SelectMany(b => b["entries"]).Select(e => (string)e["gid"]).Distinct().OrderBy(i => i));
                Assert.Equal(SyncStatus.Synced, database.GetItem<LogbookPeriod>(period.Id).SyncStatus);
                Assert.All(database.GetLogbookEntriesByPeriod(period.Id, true),
                    e => Assert.Equal(e.Id == refused ? SyncStatus.SyncError : SyncStatus.Synced, e.SyncStatus));
            }
        }

        [Fact]
        public void TheClockFollowsTheServerTime()
        {
            using (var depot = new Depot())
            using (var app = new App(depot.Url))
            {
                app.Get<IAppConfigurationManager>().CurrentUrlLookupCode = "NZ";
                var serverTime = DateTime.UtcNow.AddHours(1);
                depot.Answer = request => Tuple.Create(200, "{\"value\":\"" + serverTime.ToString("o") + "\"}");

                var clock = app.Get<ITimeManager>();
                clock.ForceUpdate();

                Assert.Equal("GET ping", depot.Requests.Single());
                // The 5 s allowance covers the time spent between the server's reply and this
                // read.
                Assert.InRange(clock.CurrentDateTime, serverTime, serverTime.AddSeconds(5));
            }
        }
    }
}
