/*
 * Checks when a work day's logbook entries become final. One test drives the state manager from
 * starting work to stopping. The other saves entries directly and invalidates violations before it
 * finalises the day.
 */
using System;
using System.Linq;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using Xunit;

namespace MelreNex.Tests.CoreNZ
{
    /// <summary>
    /// Sharing this collection keeps the test out of parallel runs with the others that change
    /// DEPOT_SERVER_URL and the IoC container.
    /// </summary>
    [Collection("DEPOT_SERVER_URL")]
    public class FinaliseLogbookEntriesTests
    {
        [Fact]
        public void StoppingWorkFinalisesTheWorkDaysEntries()
        {
            using (var app = new App())
            {
                // The day starts at 06:00 UTC yesterday, so both state changes lie in the past.
                var start = DateTime.UtcNow.Date.AddDays(-1).AddHours(6);
                var state = app.Get<ILogbookStateManager>();
                state.ExecuteStateChangeBackgroundTask(LogbookEventType.FinishWork, LogbookEventType.Work, null, true, true, 1000, null, start, false);
                // Stopping two hours after starting is the step expected to finalise the day's
                // entries.
                state.ExecuteStateChangeBackgroundTask(LogbookEventType.Work, LogbookEventType.FinishWork, null, false, false, 1000, null, start.AddHours(2), false);

                // Single also asserts that exactly one period was made for the driver.
                var period = GARROTODriverDatabase.GetLogbookPeriodsByDriverId(App.DriverId).Single();
                var entries = app.Get<IDatabaseManager>().GetLogbookEntriesByPeriod(period.Id, true);
                Assert.Equal(new[] { LogbookEntryDepotStatus.Final, LogbookEntryDepotStatus.Final }, entries.Select(e => e.DepotStatus));
            }
        }

        [Fact]
        public void AViolationAfterAnEarlierFinishStaysPendingWhenTheWorkDayIsFinalised()
        {
            using (var app = new App())
            {
                var start = DateTime.UtcNow.Date.AddDays(-1).AddHours(6);
                var logbook = app.Get<ILogbookManager>();
                var period = (LogbookPeriod)logbook.SaveLogbookPeriod(start, App.DriverId);
                logbook.SaveLogbookEntry(period, LogbookEventType.StartWorkDay, LogbookEntryType.System, LogbookEntryDepotStatus.None, start, null, null, null);
                // The violation lies at +8 h, after the +2 h invalidation date, and it starts as
                // Normal rather than None.
                var violation = logbook.SaveLogbookEntry(period, LogbookEventType.Violation, LogbookEntryType.System, LogbookEntryDepotStatus.Normal, start.AddHours(8), null, null, null);

                app.Get<ILogbookViolationManager>().InvalidateViolationsFromDate(period, start.AddHours(2));
                logbook.FinaliseLogbookEntries(logbook.GetWorkDayLogbookEntries(period), true);

                // The entry is read back from the database instead of from the saved object, so
                // the assertion sees the stored status.
                Assert.Equal(LogbookEntryDepotStatus.Pending, GARROTODriverDatabase.GetAllItems<LogbookEntry>().Single(e => e.Id == violation.Id).DepotStatus);
            }
        }
    }
}
