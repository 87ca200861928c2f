/*
 * Declares syncing of logbook data: periods, entries, snapshots, inspections, violations and
 * failed data, each returning PeriodSyncResult values. Two nullable times hold the last sync and
 * the last sync of failed data.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface ILogbookSyncManager
    {
		DateTime? LastSyncDateTime { get; set; }
		DateTime? LastSyncDateTimeForFailedData { get; set; }
		/// <summary>
		/// The filter is typed by record kind, LogbookPeriod here and LogbookEntry for entries and
		/// violations.
		/// </summary>
		List<PeriodSyncResult> SyncLogbookPeriods(DeleteInvalidRecordFilter<LogbookPeriod> filter);
		List<PeriodSyncResult> SyncLogbookEntries(DeleteInvalidRecordFilter<LogbookEntry> filter);
		List<PeriodSyncResult> SyncLogbookSnapshot();
		List<PeriodSyncResult> SyncInspectionData(long driverId);
		List<PeriodSyncResult> SyncLogbookViolations(DeleteInvalidRecordFilter<LogbookEntry> filter);
		/// <summary>
		/// Works on one period and returns one result rather than a list.
		/// </summary>
		PeriodSyncResult SyncLogbookEntriesWithNotesInPeriod(LogbookPeriod thisPeriod, List<LogbookEntry> entriesWithNotes);
	    PeriodSyncResult SyncLogbookViolationsWithNotesInPeriod(LogbookPeriod thisPeriod, List<LogbookViolation> violationsWithNotes);
		List<PeriodSyncResult> SyncLogbookPeriodsToDepot(List<LogbookPeriod> periodsForUpdate);
		void SyncMergePull(ICollection<LogbookPeriod> localPeriodsPossiblyOutofSync);
		List<PeriodSyncResult> SyncFailedLogbookData();
		void MergeAllIntoInternalDB(LogbookPeriod period, List<LogbookEntry> entries, List<LogbookEntry> violations, LogbookPeriod localPeriodEntry);
    }
}
