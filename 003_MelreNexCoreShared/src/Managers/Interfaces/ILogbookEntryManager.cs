using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using Driver.Core.Location;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface ILogbookEntryManager
    {
        /// <summary>
        /// These mutable properties are the cached entry and period state for the current driver.
        /// Calling Update or UpdateRollingPeriodList refreshes them.
        /// </summary>
        List<LogbookEntry> PeriodEntryList { get; set; }

        List<LogbookEntry> DayEntries { get; set; }

        LogbookEntry CurrentEntry { get; set; }

        LogbookEntry LastValidEntry { get; set; }

        /// <summary>
        /// Takes an entry and returns a LogbookEntry, so callers should keep using the returned
        /// instance rather than assume the argument was changed in place.
        /// </summary>
        LogbookEntry InvalidateLogbookEntry(LogbookEntry entry);

        LogbookEntry LastStartWorkDayEntry { get; set; }

        /// <summary>
        /// Picks out the entries that make up the work day as at the given instant, drawn from a
        /// list of period entries. The caller supplies now, so results stay repeatable for a fixed
        /// time.
        /// </summary>
        List<LogbookEntry> GetWorkDayLogbookEntriesFromPeriodEntries(IList<LogbookEntry> entries, DateTime now);

        /// <summary>
        /// Decides whether the entry starts a work day, judged against the whole list and the
        /// supplied time instead of against the entry on its own.
        /// </summary>
        bool IsStartWorkDayLogbookEntry(IList<LogbookEntry> entries, LogbookEntry entry, DateTime now);

        List<LogbookEntry> GetAllStateLogbookEntriesForDriver(IList<string> periods);

        IList<string> CurrentDriverPeriods { get; set; }

        void UpdateRollingPeriodList();

        void Update(bool notifyOfUpdate = false);

        LogbookPeriod CurrentPeriod { get; set; }

        /// <summary>
        /// Returns wrapped entries for a window of maxDays rolling days that ends at currentDate. A
        /// null driverDepotId and a null currentPeriod are both allowed by the signature.
        /// </summary>
        List<LogbookEntryWrapper> GetLogbookEntriesByDateAndRollingDays(DateTime currentDate, int maxDays,
                                                                        bool ascending, long? driverDepotId,
                                                                        string currentPeriod = null);

        /// <summary>
        /// A null timeZone is allowed, leaving the choice of zone to the implementation.
        /// </summary>
        List<LogbookEntry> LogbookModelsToLocalTime(List<LogbookEntry> entriesToConvert, TimeZoneInfo timeZone = null);

        /// <summary>
        /// Returns the odo at the end of the entry - if it is running/current returns the current odometer
        /// </summary>
        /// <param name="entry">The entry to look up or calculate the odo for</param>
        /// <returns>The odometer for the entry</returns>
        double GetEntryEndOdo(LogbookEntry entry);

        /// <summary>
        /// Groups the entries by period.
        /// </summary>
        /// <param name="entries">The entries.</param>
        /// <returns></returns>
        Dictionary<LogbookPeriod, List<LogbookEntry>> GroupEntriesByPeriod(List<LogbookEntry> entries);

        /// <summary>
        /// Holds wrapped entries, unlike PeriodEntryList, which holds raw LogbookEntry items.
        /// </summary>
        List<LogbookEntryWrapper> RollingPeriodEntryList { get; set; }

        /// <summary>
        /// Looks in the previous period relative to currentPeriodId, and driverId may be null.
        /// </summary>
        LogbookEntry GetLastFinishWorkInPreviousLogbookPeriod(string currentPeriodId, long? driverId);

        /// <summary>
        /// Two overloads exist, one taking a period object and one taking a period id string.
        /// </summary>
        List<LogbookEntry> GetLogbookEntriesByPeriod(LogbookPeriod period, bool ascending = true);

        List<LogbookEntry> GetLogbookEntriesByPeriod(string periodid, bool ascending = true);

        void UpdateInPeriodEntries(LogbookEntry currentEntry);

        /// <summary>
        /// Get simple a logbook entry by entry id.
        /// </summary>
        /// <param name="entryId">The current entryId</param>
        /// <returns></returns>
        LogbookEntry GetLogbookEntry(string entryId);

        /// <summary>
        /// Group the entries by id
        /// </summary>
        /// <param name="entries">The list of entries</param>
        /// <returns></returns>
        Dictionary<string, LogbookEntry> GroupEntriesById(IEnumerable<LogbookEntry> entries);

        /// <summary>
        /// Group the entries with notes by id.
        /// </summary>
        /// <param name="entries">The list of entries</param>
        /// <returns></returns>
        Dictionary<string, LogbookEntry> GroupEntriesWithNotesById(List<LogbookEntry> entries);

        /// <summary>
        /// Creates the logbook snapshot entry.
        /// </summary>
        /// <param name="instanceIdentifier">The instance identifier.</param>
        /// <param name="location">The location.</param>
        /// <param name="snapshotAttibutes">The snapshot attibutes.</param>
        /// <param name="startDateTime">The start date time.</param>
        /// <returns></returns>
        LogbookEntry CreateLogbookSnapshotEntry(
        string instanceIdentifier, DeviceLocation location, string snapshotAttibutes,
        LogbookPeriod period, DateTime? startDateTime = null);

        /// <summary>
        /// Save logbook entry.
        /// </summary>
        /// <param name="entry">The log model.</param>
        /// <returns></returns>
        LogbookEntry SaveLogbookEntry(LogbookEntry entry);

        /// <summary>
        /// Gets the next logbook entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="currentDateTime">The current date time.</param>
        /// <returns></returns>
        LogbookEntry GetNextLogbookEntry(LogbookEntry entry, out DateTime currentDateTime);

        /// <summary>
        /// Gets the end time of the entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="now">The current utc datetime. Null to evaluate.</param>
        /// <returns>The end time of the entry.</returns>
        DateTime GetEntryEndTime(LogbookEntry entry, DateTime? now = null);

        /// <summary>
        /// Gets the end time of the entry
        /// </summary>
        /// <param name="entries">The entries.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="now">The current utc datetime. Null to evaluate.</param>
        /// <returns></returns>
        DateTime GetEntryEndTime(IList<LogbookEntry> entries, LogbookEntry entry, DateTime? now = null, bool sort = true);

        /// <summary>
        /// Returns a rest duration and also hands back, through the out parameter, the rest
        /// measured after the tagged equivalence entry, so both figures come from one pass over the
        /// same rest result. Passing null for entries leaves the entry list to the implementation,
        /// and simulate is a flag whose meaning belongs to the implementation.
        /// </summary>
        double GetRestDurationAfterRequiredSleeperBerth(LastConsecutiveRestDurationResult lastConsecutiveRestDurationResult,
                                                        out double restDurationAfterTaggedEquivalenceEntry,
                                                        IList<LogbookEntry> entries = null,
                                                        bool simulate = false);

        /// <summary>
        /// Versions the logbook entry.
        /// </summary>
        /// <param name="id">The current log id.</param>
        /// <param name="now">Now.</param>
        /// <param name="revisionType">Type of the revision.</param>
        /// <returns></returns>
        LogbookEntry VersionLogbookEntry(string id, DateTime now, RevisionType revisionType, bool overwriteRevisionType = true);

        /// <summary>
        /// Determines whether [is certified entry] [the specified entry].
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="toCheckDate">The date to check.</param>
        /// <returns>
        ///   <c>true</c> if [is certified entry] [the specified entry]; otherwise, <c>false</c>.
        /// </returns>
        bool IsCertifiedEntry(LogbookEntry entry, DateTime toCheckDate);

        /// <summary>
        /// Determines whether [is day already certified] [the specified entries].
        /// </summary>
        /// <param name="entries">The entries.</param>
        /// <param name="toCheckDate">The date to check.</param>
        /// <returns>
        ///   <c>true</c> if [is day already certified] [the specified entries]; otherwise, <c>false</c>.
        /// </returns>
        bool IsDayAlreadyCertified(List<LogbookEntry> entries, DateTime toCheckDate);

        /// <summary>
        /// Finds the day certified entry.
        /// </summary>
        /// <param name="entries">The entries.</param>
        /// <param name="toCheckDate">The date to check.</param>
        /// <returns>Certified entry</returns>
        LogbookEntry FindDayCertifiedEntry(List<LogbookEntry> entries, DateTime toCheckDate);

        /// <summary>
        /// Resets the entries to default settings
        /// </summary>
        void Reset();

        /// <summary>
        /// Distinct from Reset, and takes no arguments, so it acts only on state the manager
        /// already holds.
        /// </summary>
        void ResetPeriodData();

        /// <summary>
        /// Retrieves the logbook model for logbook period.
        /// </summary>
        /// <param name="periodId">The period id.</param>
        /// <returns></returns>
        LogbookPeriod GetLogbookPeriod(string periodId);

        /// <summary>
        /// Retrieves the logbook model for logbook period.
        /// </summary>
        /// <param name="statuses">Sync Status</param>
        /// <returns></returns>
        IList<LogbookPeriod> GetLogbookPeriodByStatus(params SyncStatus[] statuses);
    }
}
