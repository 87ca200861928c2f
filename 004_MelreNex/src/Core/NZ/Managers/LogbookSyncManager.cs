/*
 * Sends local logbook records to the depot and merges the depot's copies back in. Periods, entries
 * and violations are collected in the ToBeSynced and SyncError states. Records that the caller's
 * filter flags are deleted, and the rest are sent per period. MarkSynced then sets each id's
 * status from the response. Snapshots and inspections are sent one at a time and saved with a new
 * status or a higher attempt count. SyncMergePull fetches the depot's periods and passes them to
 * MergeAllIntoInternalDB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Http;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// Sends the logbook records not yet on the depot, period by period. What the depot takes is
    /// marked synced; what it refuses, or what could not be sent, is marked for another attempt.
    /// </summary>
    public class LogbookSyncManager : ILogbookSyncManager
    {
        private readonly IWebServiceManager _webServiceManager;
        private readonly IDatabaseManager _databaseManager;
        private readonly ITimeManager _timeManager;
        private readonly IAppConfigurationManager _appConfigurationManager;

        /// <summary>
        /// Within this class, this is set only by SyncLogbookPeriods, whatever the outcome.
        /// </summary>
        public DateTime? LastSyncDateTime { get; set; }
        public DateTime? LastSyncDateTimeForFailedData { get; set; }

        public LogbookSyncManager(IWebServiceManager webServiceManager, IDatabaseManager databaseManager, ITimeManager timeManager, IAppConfigurationManager appConfigurationManager)
        {
            _webServiceManager = webServiceManager;
            _databaseManager = databaseManager;
            _timeManager = timeManager;
            _appConfigurationManager = appConfigurationManager;
        }

        public List<PeriodSyncResult> SyncLogbookPeriods(DeleteInvalidRecordFilter<LogbookPeriod> filter)
        {
            // Flagged periods have all their data deleted before anything is sent.
            var periods = RemoveInvalid(_databaseManager.GetLogbookPeriodsByStatus(SyncStatus.ToBeSynced, SyncStatus.SyncError), filter,
                period => GARROTODriverDatabase.DeleteLogbookPeriodData(period.Id));
            var results = SyncLogbookPeriodsToDepot(periods);
            LastSyncDateTime = _timeManager.CurrentDateTime;
            return results;
        }

        public List<PeriodSyncResult> SyncLogbookPeriodsToDepot(List<LogbookPeriod> periodsForUpdate)
        {
            // With nothing to send, no request is made.
            if (periodsForUpdate.Count == 0)
            {
                return new List<PeriodSyncResult>();
            }

            var result = _webServiceManager.SyncLogbookPeriods(periodsForUpdate);
            // One request carries every period, but each period gets its own result for its own
            // id. For example, with three periods sent and one listed in FailedIds, two become
            // Synced and one SyncError. If the request fails, all three become SyncError.
            return periodsForUpdate.Select(period => MarkSynced<LogbookPeriod>(period, new List<string> { period.Id }, result.WebServiceResult, result.FailedIds)).ToList();
        }

        public List<PeriodSyncResult> SyncLogbookEntries(DeleteInvalidRecordFilter<LogbookEntry> filter)
        {
            var entries = RemoveInvalid(_databaseManager.GetLogbookEntriesByStatus(SyncStatus.ToBeSynced).Concat(_databaseManager.GetLogbookEntriesByStatus(SyncStatus.SyncError)), filter,
                entry => _databaseManager.DeleteCascadeLogbookEntry(entry.Id));
            // Entries whose period is not stored locally are neither sent nor re-marked; they keep
            // their status.
            return ByPeriod(entries, (period, periodEntries) => SyncLogbookEntriesWithNotesInPeriod(period, periodEntries));
        }

        public List<PeriodSyncResult> SyncLogbookViolations(DeleteInvalidRecordFilter<LogbookEntry> filter)
        {
            var violations = RemoveInvalid(_databaseManager.GetLogbookViolationsBySyncStatus(SyncStatus.ToBeSynced).Concat(_databaseManager.GetLogbookViolationsBySyncStatus(SyncStatus.SyncError)), filter,
                entry => _databaseManager.DeleteCascadeLogbookEntry(entry.Id));
            // Violations go to the depot as LogbookViolation models, but their status is updated
            // in the LogbookEntry table.
            return ByPeriod(violations, (period, periodViolations) => SyncLogbookViolationsWithNotesInPeriod(period, periodViolations.Select(LogbookViolationManager.FromLogbookEntry).ToList()));
        }

        public PeriodSyncResult SyncLogbookEntriesWithNotesInPeriod(LogbookPeriod thisPeriod, List<LogbookEntry> entriesWithNotes)
        {
            foreach (var entry in entriesWithNotes)
            {
                // Notes are loaded from the database just before sending and replace any notes
                // already on the object.
                entry.Notes = new List<LogbookNote>(_databaseManager.GetAllLogbookNotesByEntryId(entry.Id));
            }

            var result = _webServiceManager.SyncLogbookEntries(thisPeriod, entriesWithNotes);
            return MarkSynced<LogbookEntry>(thisPeriod, entriesWithNotes.Select(i => i.Id).ToList(), result.WebServiceResult, result.FailedIds);
        }

        public PeriodSyncResult SyncLogbookViolationsWithNotesInPeriod(LogbookPeriod thisPeriod, List<LogbookViolation> violationsWithNotes)
        {
            foreach (var violation in violationsWithNotes)
            {
                violation.Notes = new List<LogbookNote>(_databaseManager.GetAllLogbookNotesByEntryId(violation.Id));
            }

            var result = _webServiceManager.SyncLogbookViolations(thisPeriod, violationsWithNotes);
            return MarkSynced<LogbookEntry>(thisPeriod, violationsWithNotes.Select(i => i.Id).ToList(), result.WebServiceResult, result.FailedIds);
        }

        /// <summary>
        /// A new snapshot is created on the depot, one sent before is updated; one the depot does
        /// not take counts an attempt.
        /// </summary>
        public List<PeriodSyncResult> SyncLogbookSnapshot()
        {
            // Both states are materialised first, so the loop runs over a fixed list while each
            // snapshot is saved.
            foreach (var snapshot in GARROTODriverDatabase.GetLogbookSnapshotByStatus(SyncStatus.ToBeSynced)
                         .Concat(GARROTODriverDatabase.GetLogbookSnapshotByStatus(SyncStatus.SyncError)).ToList())
            {
                var activities = GARROTODriverDatabase.GetAllSnapshotActivitiesBySnapshotId(snapshot.ID).ToList();
                activities.ForEach(activity => activity.Notes = GARROTODriverDatabase.GetAllSnapshotNotesByActivityId(activity.ID).ToList());
                // A snapshot whose first send failed is in SyncError, so its next attempt goes as
                // UPDATED.
                var syncType = snapshot.Status == SyncStatus.ToBeSynced ? SyncType.Initial : SyncType.UPDATED;
                var result = _webServiceManager.SyncLogbookSnapshot(snapshot, activities, syncType);
                if (result.WebServiceResultStatus == WebServiceResultStatus.Ok)
                {
                    snapshot.Status = SyncStatus.Synced;
                }
                else
                {
                    // A failed snapshot keeps its status and only its counter rises; nothing here
                    // limits the number of attempts.
                    snapshot.AttemptsAtUpdatingServer++;
                }
                _databaseManager.SaveItem(snapshot);
            }

            // An empty list is always returned, so callers get no per-snapshot outcome.
            return new List<PeriodSyncResult>();
        }

        public List<PeriodSyncResult> SyncInspectionData(long driverId)
        {
            // Only inspections in the New or Updated state are sent; Received ones are skipped.
            var inspections = GARROTODriverDatabase.GetAllInspectionDetailsByDriverId(driverId)
                .Where(i => i.Status == InspectionSendingStatus.New || i.Status == InspectionSendingStatus.Updated).ToList();
            foreach (var inspection in inspections)
            {
                var result = _webServiceManager.SyncInspectionData(inspection, GARROTODriverDatabase.GetInspectionItemsByInspectionDetailsId(inspection.Id).ToList());
                if (result.WebServiceResultStatus == WebServiceResultStatus.Ok)
                {
                    inspection.Status = InspectionSendingStatus.Received;
                }
                else
                {
                    inspection.AttemptsAtUpdatingServer++;
                }
                _databaseManager.SaveItem(inspection);
            }

            return new List<PeriodSyncResult>();
        }

        public void SyncMergePull(ICollection<LogbookPeriod> localPeriodsPossiblyOutofSync)
        {
            foreach (var localPeriod in localPeriodsPossiblyOutofSync)
            {
                // A period with no driver is looked up with driver id 0.
                var remotePeriod = _webServiceManager.GetRemoteLogbookPeriodByDriverAndDate(localPeriod.Driver.GetValueOrDefault(), localPeriod.StartDate);
                // If the depot has no matching period or the call fails, that period is left
                // alone.
                if (remotePeriod.WebServiceResult.WebServiceResultStatus != WebServiceResultStatus.Ok || remotePeriod.Data == null)
                {
                    continue;
                }

                var entries = _webServiceManager.GetLogbookEntriesForPeriod(remotePeriod.Data);
                var violations = _webServiceManager.GetLogbookViolationsForPeriod(remotePeriod.Data);
                // Both lists must arrive; otherwise nothing is merged for this period.
                if (entries.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.Ok
                    && violations.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.Ok)
                {
                    MergeAllIntoInternalDB(remotePeriod.Data, entries.DataSet, violations.DataSet, localPeriod);
                }
            }
        }

        public List<PeriodSyncResult> SyncFailedLogbookData()
        {
            // Only SyncError records are resent here, with no filter, so nothing is deleted.
            // Results are returned for periods first, then entries, then violations.
            var results = SyncLogbookPeriodsToDepot(_databaseManager.GetLogbookPeriodsByStatus(SyncStatus.SyncError).ToList());
            results.AddRange(ByPeriod(_databaseManager.GetLogbookEntriesByStatus(SyncStatus.SyncError).ToList(), SyncLogbookEntriesWithNotesInPeriod));
            results.AddRange(ByPeriod(_databaseManager.GetLogbookViolationsBySyncStatus(SyncStatus.SyncError).ToList(),
                (period, violations) => SyncLogbookViolationsWithNotesInPeriod(period, violations.Select(LogbookViolationManager.FromLogbookEntry).ToList())));
            LastSyncDateTimeForFailedData = _timeManager.CurrentDateTime;
            return results;
        }

        /// <summary>
        /// The depot's copy of a period replaces the local records it holds; local records still
        /// waiting to be sent are kept as they are.
        /// </summary>
        public void MergeAllIntoInternalDB(LogbookPeriod period, List<LogbookEntry> entries, List<LogbookEntry> violations, LogbookPeriod localPeriodEntry)
        {
            _databaseManager.PleaseDo(() =>
            {
                // The && binds before the ||. So the depot period is saved when there is no local
                // period, or when the local one has the same id and is already Synced. A local
                // period still waiting to be sent keeps its data.
                if (localPeriodEntry == null || localPeriodEntry.Id == period.Id && localPeriodEntry.SyncStatus == SyncStatus.Synced)
                {
                    period.SyncStatus = SyncStatus.Synced;
                    _databaseManager.SaveItem(period);
                }

                // Null lists count as empty; entries are merged before violations.
                foreach (var entry in (entries ?? new List<LogbookEntry>()).Concat(violations ?? new List<LogbookEntry>()))
                {
                    var localEntry = _databaseManager.GetItem<LogbookEntry>(entry.Id);
                    // A local entry that is not Synced is kept unchanged, so local edits not yet
                    // sent are not overwritten.
                    if (localEntry == null || localEntry.SyncStatus == SyncStatus.Synced)
                    {
                        // An entry without a period is attached to the depot period.
                        entry.Period = entry.Period ?? period.Id;
                        entry.SyncStatus = SyncStatus.Synced;
                        _databaseManager.SaveItem(entry);
                    }
                }
            });
        }

        /// <summary>
        /// Records the filter flags are deleted here and not sent.
        /// </summary>
        static List<T> RemoveInvalid<T>(IEnumerable<T> records, DeleteInvalidRecordFilter<T> filter, Action<T> delete)
        {
            var valid = new List<T>();
            foreach (var record in records)
            {
                // A null filter keeps every record.
                if (filter != null && filter(record))
                {
                    // Deletion happens during the scan, before any record is sent.
                    delete(record);
                }
                else
                {
                    valid.Add(record);
                }
            }
            return valid;
        }

        List<PeriodSyncResult> ByPeriod(List<LogbookEntry> entries, Func<LogbookPeriod, List<LogbookEntry>, PeriodSyncResult> sync)
        {
            var results = new List<PeriodSyncResult>();
            foreach (var periodEntries in entries.GroupBy(i => i.Period))
            {
                var period = _databaseManager.GetItem<LogbookPeriod>(periodEntries.Key);
                // Records whose period cannot be loaded are dropped from the results.
                if (period != null)
                {
                    results.Add(sync(period, periodEntries.ToList()));
                }
            }
            return results;
        }

        /// <summary>
        /// Marks what the depot took as synced and what it refused, or all when nothing was sent, as
        /// failed.
        /// </summary>
        PeriodSyncResult MarkSynced<T>(LogbookPeriod period, List<string> ids, WebServiceResultModel result, List<SyncFailureModel> failedIds)
        {
            // If failedIds is null, no id counts as refused.
            var sent = result.WebServiceResultStatus == WebServiceResultStatus.Ok;
            // For example, with ids a, b and c and an Ok response listing b, a and c become Synced
            // and b SyncError, and SyncSuccess is false. Any other response marks all three
            // SyncError.
            var failed = sent ? ids.Where(id => (failedIds ?? new List<SyncFailureModel>()).Any(f => f.Id == id)).ToList() : ids;
            var synced = ids.Except(failed).ToList();
            if (synced.Count > 0)
            {
                _databaseManager.UpdateItemsSyncStatus<T>(synced, SyncStatus.Synced);
            }
            if (failed.Count > 0)
            {
                _databaseManager.UpdateItemsSyncStatus<T>(failed, SyncStatus.SyncError);
            }
            // An empty id list updates nothing and reports success.
            return new PeriodSyncResult { Period = period, SyncSuccess = failed.Count == 0 };
        }
    }
}
