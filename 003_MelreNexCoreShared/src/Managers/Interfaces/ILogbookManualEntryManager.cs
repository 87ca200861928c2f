/*
 * Declares the contract for editing logbook entries by hand: changes are held as
 * PendingEntryUpdate lists next to the affected period's LogbookEntry list and are checked,
 * adjusted, versioned and published. Many members take the same pair, a List<PendingEntryUpdate>
 * and the new period entries, so a caller can pass one working set through several steps. Shared
 * state sits in three settable properties: pending entries, pending notes and the last validation
 * result. Several members take a caller-supplied DateTime now, and the rest build version
 * histories and day-view items for the screen.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.ViewModels.Model;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface ILogbookManualEntryManager
    {
        /// <summary>
        /// Settable, so the implementation and its callers share this list; assigning it replaces
        /// the whole list rather than merging into it.
        /// </summary>
        List<LogbookEntry> PendingLogbookEntries { get; set; }
        /// <summary>
        /// Pending notes keyed by a string; GetPendingNotes returns a dictionary of the same shape
        /// built from a list of pending updates.
        /// </summary>
        Dictionary<string, List<LogbookNote>> PendingLogbookNotes { get; set; }

        /// <summary>
        /// Returns the same type that the settable ManualEntryValidationResult property holds.
        /// </summary>
        ManualEntryValidationResult PublishPendingManualEntries(List<PendingEntryUpdate> pendingEntries, List<LogbookEntry> newPeriodEntries);

        IList<LogbookEntry> CheckForViolationsForManualEntries(List<LogbookEntry> periodEntries, DateTime now);
        /// <summary>
        /// Takes the old version's id as a string rather than an entry, plus a RevisionType, and
        /// returns a LogbookEntry.
        /// </summary>
        LogbookEntry VersionAndSaveExistingLogbookEntry(LogbookEntry newEntry, string idOfOldVersion, DateTime now, RevisionType revisionType);
        ManualEntryValidationResult ManualEntryValidationResult { get; set; }
        PendingEntriesValidationResult GetPendingNewPeriodEntries(List<PendingEntryUpdate> pendingEntries);
        IList<LogbookEntry> GetVersionDaySnapshotForEntry(LogbookEntry entry);
        IList<LogbookEntryWrapper> GetVersionHistoryForEntryId(string id);
        /// <summary>
        /// The three DateTime values give the summary day and the day-list range;
        /// GetDayViewScreenEntries takes nearly the same arguments but drops the range, adds a Guid
        /// and returns nothing.
        /// </summary>
        ManualEntryRefreshResult GetActiveLogbookEntriesForDay(PeriodTimelinesListItem item, List<LogbookEntryWrapper> timelineEntryList,
           List<LogbookEntry> pendingPeriodEntriesForUi, List<PendingEntryUpdate> pendingEntries, bool isPreviewModeActive,
           bool isEditModeEnabled, bool shouldShowChangeLog, DateTime summaryDayDate, 
           DateTime dayListStartDate, DateTime dayListEndDate, bool hasPendingEntries);
        void GetDayViewScreenEntries(PeriodTimelinesListItem item, List<LogbookEntryWrapper> timelineEntryList,
           List<LogbookEntry> pendingPeriodEntriesForUi, List<PendingEntryUpdate> pendingEntries, bool isPreviewModeActive,
           bool isEditModeEnabled, bool shouldShowChangeLog, DateTime summaryDayDate, bool hasPendingEntries, Guid tempId);
        IList<LogbookEntryWrapper> GetVersionHistoryForPendingEntry(LogbookEntry entry, IList<LogbookEntry> pendingEntries);
        List<PendingEntryUpdate> CopyLogbookEntryNotesFromAutoEditedEntryToNewEntry(List<PendingEntryUpdate> pendingEntries,
           IEnumerable<LogbookEntry> newPeriodEntries, DateTime now);
        /// <summary>
        /// Unlike most steps here, this one takes the current period entries as well as the new
        /// ones.
        /// </summary>
        List<PendingEntryUpdate> ValidateAndUpdateEntriesForDriving(List<PendingEntryUpdate> pendingEntries,
           List<LogbookEntry> newPeriodEntries, DateTime now, List<LogbookEntry> currentPeriodEntries);
        IEnumerable<PendingEntryUpdate> InvalidateSplitSleeperAttributes(DateTime now,
             IEnumerable<LogbookEntry> newPeriodEntries, List<PendingEntryUpdate> pendingEntryUpdates);
        IEnumerable<PendingEntryUpdate> CopyStartWorkDayAttributesToNextEntryIfNeeded(List<PendingEntryUpdate> pendingEntries, IEnumerable<LogbookEntry> newPeriodEntries, DateTime now);
        /// <summary>
        /// Returns nothing, so any result reaches the caller only through the lists passed in or
        /// the manager's own state.
        /// </summary>
        void UpdatePeriodEntriesWithAdditionalChanges(IEnumerable<PendingEntryUpdate> additionalUpdates, List<LogbookEntry> newPeriodEntries, List<PendingEntryUpdate> pendingEntries);
        /// <summary>
        /// The flag tells whether the update changes an existing pending update or is a new one; a
        /// list of updates is returned.
        /// </summary>
        List<PendingEntryUpdate> HandlePendingUpdate(PendingEntryUpdate pendingEntryUpdate, List<PendingEntryUpdate> currentPendingEntryUpdates, bool isUpdateToExistingPendingUpdate);
        void UpdateLogbookEntryNotesForPendingEntryUpdate(PendingEntryUpdate pendingEntryUpdate);
        bool HasEntryBeenUpdated(PendingEntryUpdate pendingEntryUpdate);
        IList<LogbookEntryWrapper> GetVersionHistoryForEntry(LogbookEntry entry);
        Dictionary<string, List<LogbookNote>> GetPendingNotes(List<PendingEntryUpdate> pendingEntries);
        /// <summary>
        /// Without arguments, now is null, the type is Manual and simpleClone is false.
        /// </summary>
        LogbookEntry CreateLogbookEntryFromPendingUpdate(PendingEntryUpdate pendingEntryUpdate, DateTime? now = null, LogbookEntryType logbookEntryType = LogbookEntryType.Manual, bool simpleClone = false);
        void ValidateEntriesWithSameEventType(IEnumerable<PendingEntryUpdate> pendingEntries, IEnumerable<LogbookEntry> newPeriodEntries, PendingEntriesValidationResult pendingEntriesValidationResult);
        /// <summary>
        /// Removed entries are included unless the last argument is false.
        /// </summary>
        List<LogbookDayListViewItem> GetPendingDayViewItems(List<PendingEntryUpdate> pendingEntries, DateTime dayListStartDate, DateTime dayListEndDate, PeriodTimelinesListItem periodTimelinesListItem, bool includeRemovedEntries = true);
        void MergePendingEntryUpdates(PendingEntryUpdate update, List<PendingEntryUpdate> pendingEntries, List<LogbookEntry> newPeriodEntries);
        /// <summary>
        /// If notes is omitted it is null, the default for a dictionary reference.
        /// </summary>
        List<LogbookDayListViewItem> GetLogbookDayListViewItems(PeriodTimelinesListItem periodTimelinesListItem, IEnumerable<LogbookEntryWrapper> dayEntries, IList<LogbookEntry> timelineEntries, Dictionary<string, List<LogbookNote>> notes = default(Dictionary<string, List<LogbookNote>>));
    }
}
