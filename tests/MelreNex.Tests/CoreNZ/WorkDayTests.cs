/*
 * Replays one work day through the NZ state manager and checks both the entries it records and the
 * violations that rule simulation finds. Day makes the period and returns each entry as the event
 * code and the minutes from start. The violation test then simulates the stored period at 8 h
 * after the start against the NZ rule that App saved.
 */
using System;
using System.Linq;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Utils.Interfaces;
using Xunit;

namespace MelreNex.Tests.CoreNZ
{
    [Collection("DEPOT_SERVER_URL")]
    public class WorkDayTests
    {
        /// <summary>
        /// Work starts at 0, Drive at 30 min, Rest after driveHours of driving and FinishWork an
        /// hour after that. Each entry is returned as "code@minutes".
        /// </summary>
        static string[] Day(App app, DateTime start, double driveHours)
        {
            var state = app.Get<ILogbookStateManager>();
            state.ExecuteStateChangeBackgroundTask(LogbookEventType.FinishWork, LogbookEventType.Work, null, true, true, 1000, null, start, false);
            state.ExecuteStateChangeBackgroundTask(LogbookEventType.Work, LogbookEventType.Drive, null, false, false, 1000, null, start.AddMinutes(30), false);
            state.ExecuteStateChangeBackgroundTask(LogbookEventType.Drive, LogbookEventType.Rest, null, false, false, 1100, null, start.AddMinutes(30).AddHours(driveHours), false);
            state.ExecuteStateChangeBackgroundTask(LogbookEventType.Rest, LogbookEventType.FinishWork, null, false, false, 1100, null, start.AddHours(driveHours + 1.5), false);

            var period = GARROTODriverDatabase.GetLogbookPeriodsByDriverId(App.DriverId).Single();
            // The period must begin at the first state change.
            Assert.Equal(start, period.StartDate);
            return app.Get<IDatabaseManager>().GetLogbookEntriesByPeriod(period.Id, true)
                .Select(e => (int)e.EventType + "@" + (e.EntryTimeStamp - start).Value.TotalMinutes).ToArray();
        }

        [Fact]
        public void StartWorkDriveRestAndStopGiveTheEntriesOfTheirPeriod()
        {
            using (var app = new App())
            {
                var start = DateTime.UtcNow.Date.AddDays(-1).AddHours(6);
                var entries = Day(app, start, 2);
                // With 2 h of driving, Drive starts at 30, Rest at 30 + 120 = 150 and FinishWork
                // at 3.5 h = 210 minutes.
                Assert.Equal(new[] { "2@0", "3@30", "4@150", "5@210" }, entries);
            }
        }

        [Fact]
        public void DrivingPastFiveAndAHalfHoursWithoutABreakIsAViolation()
        {
            using (var app = new App())
            {
                var start = DateTime.UtcNow.Date.AddDays(-1).AddHours(6);
                Day(app, start, 6);
                var period = GARROTODriverDatabase.GetLogbookPeriodsByDriverId(App.DriverId).Single();
                // The simulation runs as at start + 8 h, after the day has ended.
                var replay = app.Get<IRuleExecuterStrategy>().SimulatePeriod(start.AddHours(8), app.Get<IDatabaseManager>().GetLogbookEntriesByPeriod(period.Id, true));
                var violations = replay.Where(e => e.EventType == LogbookEventType.Violation).Select(e => (e.EntryTimeStamp - start).Value.TotalMinutes + " " + e.Attributes).ToArray();
                // Work starts at minute 0, so the 5.5 h limit on work before a break is reached at
                // 330 minutes, during the 6 h of driving that runs from minute 30 to minute 390.
                Assert.Equal(new[] { "330 VIOLATION_TYPE=STANDARD;" }, violations);
            }
        }
    }
}
