/*
 * Checks logbook records in the NZ core: manual entries for an earlier day, entry notes, snapshot
 * records and purging. WorkAndDrive builds a live period through the state manager, and the other
 * tests save rows directly. Each test reads its results back through the database manager or the
 * snapshot manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.NZ.Services;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Converters;
using Xunit;

namespace MelreNex.Tests.CoreNZ
{
    [Collection("DEPOT_SERVER_URL")]
    public class RecordTests
    {
        /// <summary>
        /// Starts work at start and drives an hour later, then returns the driver's only period.
        /// Single fails if there is none or more than one.
        /// </summary>
        static LogbookPeriod WorkAndDrive(App app, DateTime start)
        {
            var state = app.Get<ILogbookStateManager>();
            state.ExecuteStateChangeBackgroundTask(LogbookEventType.FinishWork, LogbookEventType.Work, null, true, true, 1000, null, start, false);
            state.ExecuteStateChangeBackgroundTask(LogbookEventType.Work, LogbookEventType.Drive, null, false, false, 1000, null, start.AddHours(1), false);
            return app.Get<IDatabaseManager>().GetLogbookPeriodsByDriverId(App.DriverId).Single();
        }

        [Fact]
        public void ManualEntryOfPreviousWorkMakesItsPeriod()
        {
            using (var app = new App())
            {
                // The day is 07:00 UTC three days ago, which is in the past for the manual entry.
                var day = DateTime.UtcNow.Date.AddDays(-3).AddHours(7);
                // The entries carry only event, type and time. Their period, sequence and notes
                // are expected to be filled in by the call.
                var entries = new List<LogbookEntry>
                {
                    new LogbookEntry { EventType = LogbookEventType.StartWorkDay, EntryType = LogbookEntryType.Manual, EntryTimeStamp = day },
                    new LogbookEntry { EventType = LogbookEventType.FinishWork, EntryType = LogbookEntryType.Manual, EntryTimeStamp = day.AddHours(8), Notes = new List<LogbookNote> { new LogbookNote(null, "Yard work") } }
                };

                app.Get<ILogbookManager>().CreateManualEntriesForPreviousWorkDays(null, App.DriverId, entries, app.Get<ILogbookNoteManager>());

                var database = app.Get<IDatabaseManager>();
                var period = database.GetLogbookPeriodsByDriverId(App.DriverId).Single();
                // The new period starts at the time of the first manual entry.
                Assert.Equal(day, period.StartDate);
                var saved = database.GetLogbookEntriesByPeriod(period.Id, true);
                Assert.Equal(new[] { LogbookEventType.StartWorkDay, LogbookEventType.FinishWork }, saved.Select(e => e.EventType));
                // Sequences are numbered from 1 in the order of the entries.
                Assert.Equal(new long[] { 1, 2 }, saved.Select(e => e.Sequence));
                Assert.Equal("Yard work", database.GetAllLogbookNotesByEntryId(saved[1].Id).Single().Note);
            }
        }

        [Fact]
        public void ANoteIsKeptOnItsEntryAndGoesWithIt()
        {
            using (var app = new App())
            {
                // Starting two hours ago puts the Drive entry one hour ago.
                var period = WorkAndDrive(app, DateTime.UtcNow.AddHours(-2));
                var database = app.Get<IDatabaseManager>();
                // The last entry of the period is taken as the Drive entry.
                var drive = database.GetLogbookEntriesByPeriod(period.Id, true).Last();

                app.Get<ILogbookNoteManager>().SaveLogbookEntryNote(drive.Id, "Loaded at depot", LogbookNoteType.Normal);

                Assert.Equal("Loaded at depot", database.GetAllLogbookNotesByEntryId(drive.Id).Single().Note);
                // The cascade delete is expected to remove the entry's notes together with the
                // entry.
                database.DeleteCascadeLogbookEntry(drive.Id);
                Assert.Equal(0, database.CountLogbookNotesByEntryId(drive.Id));
            }
        }

        [Fact]
        public void ASnapshotRecordKeepsItsActivitiesAndTheirNotes()
        {
            using (var app = new App())
            {
                var start = DateTime.UtcNow.AddHours(-2);
                var period = WorkAndDrive(app, start);
                var database = app.Get<IDatabaseManager>();
                var entries = database.GetLogbookEntriesByPeriod(period.Id, true);
                app.Get<ILogbookNoteManager>().SaveLogbookEntryNote(entries[0].Id, "Pre-trip check", LogbookNoteType.Normal);
                // The entries are wrapped, and each wrapper gets its notes by its ID, so the
                // snapshot can copy the note on the Work entry.
                var wrappers = LogbookEntryConverter.Convert(entries);
                wrappers.ForEach(w => w.AssociatedNotes = database.GetAllLogbookNotesByEntryId(w.ID).ToList());
                var snapshotEntry = new LogbookEntry { Period = period.Id, EventType = LogbookEventType.Snapshot, EntryTimeStamp = start.AddHours(2) };

                var snapshots = app.Get<ILogbookSnapshotManager>();
                snapshots.PersistSnapshotRecord(new LogbookSnapshotModel { SnapshotIdentifier = "snap-1", PeriodGID = period.Id, DriverId = App.DriverId }, snapshotEntry, wrappers);

                var snapshot = snapshots.GetLogbookSnapshotEntryByIdentifier("snap-1");
                var activities = snapshots.GetAllLogbookSnapshotActivitiesBySnapshotId(snapshot.ID);
                Assert.Equal(new[] { "Work", "Drive" }, activities.Select(a => a.EventType));
                // In a fresh database the two activities get IDs 1 and 2.
                Assert.Equal(new[] { 1, 2 }, activities.Select(a => a.ID));
                Assert.Equal("Pre-trip check", snapshots.GetAllLogbookSnapshotNotesByActivityId(activities[0].ID).Single().Note);
                Assert.Equal(LogbookEventType.Snapshot, database.GetItem<LogbookEntry>(snapshotEntry.Id).EventType);
            }
        }

        [Fact]
        public void PurgeKeepsTheNewestClosedPeriodAndAnythingUnsynced()
        {
            using (var app = new App())
            {
                var database = app.Get<IDatabaseManager>();
                var now = DateTime.UtcNow;
                // Saves a synced period that ended endedDaysAgo days before now and began one day
                // earlier. It holds one Work entry with the given sync status, and the function
                // returns the period's Id.
                string Period(int endedDaysAgo, SyncStatus entryStatus)
                {
                    var period = new LogbookPeriod { Driver = App.DriverId, StartDate = now.AddDays(-endedDaysAgo - 1), EndDate = now.AddDays(-endedDaysAgo), SyncStatus = SyncStatus.Synced };
                    database.SaveItem(period);
                    database.SaveItem(new LogbookEntry { Period = period.Id, EventType = LogbookEventType.Work, EntryTimeStamp = period.StartDate, SyncStatus = entryStatus });
                    return period.Id;
                }
                // The periods end 40, 30 and 20 days ago. The oldest is synced, the middle one has
                // an entry still to sync, and the newest is the latest closed period.
                var old = Period(40, SyncStatus.Synced);
                var unsynced = Period(30, SyncStatus.ToBeSynced);
                var newest = Period(20, SyncStatus.Synced);

                app.Get<ILogbookPurgeService>().PurgeOldLogbookData();

                var left = database.GetAllItems<LogbookPeriod>().Select(p => p.Id).ToList();
                Assert.DoesNotContain(old, left);
                Assert.Contains(unsynced, left);
                Assert.Contains(newest, left);
                // Two entries remain because the purge takes the old period's entry along with the
                // period.
                Assert.Equal(2, database.GetAllItems<LogbookEntry>().Count());
            }
        }
    }
}
