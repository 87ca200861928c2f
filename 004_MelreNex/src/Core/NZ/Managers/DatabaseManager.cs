/*
 * Exposes the device database to the managers, mostly by passing each call straight to the static
 * GARROTODriverDatabase. The logbook queries load all LogbookEntry rows and filter them in memory.
 * They share three helpers: CurrentEntries keeps the latest, not removed revision of each entry in
 * the given periods; NextEntry finds the entry that follows another; and Sort orders by entry
 * time, then by Order. Every list they return is materialised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// The database as the managers see it, over GARROTODriverDatabase.
    /// </summary>
    public class DatabaseManager : IDatabaseManager
    {
        public int GetDriverCountForDevice()
        {
            return GARROTODriverDatabase.GetDriverCountForDevice();
        }

        #region Logbook Methods
        public IList<LogbookPeriod> GetLogbookPeriodsByDriverId(long? driverId)
        {
            return GARROTODriverDatabase.GetLogbookPeriodsByDriverId(driverId);
        }

        public LogbookEntry GetLastFinishWorkInLogbookPeriod(string period)
        {
            return GARROTODriverDatabase.GetLastFinishWorkInLogbookPeriod(period);
        }

        /// <summary>
        /// The original entry and every revision made of it.
        /// </summary>
        public IEnumerable<LogbookEntry> GetItemHistory(string id)
        {
            // Only the original and revisions that point straight at it are matched; a revision
            // whose OriginalEntry names another revision is not included. The result is not
            // sorted.
            return GARROTODriverDatabase.GetAllItems<LogbookEntry>().Where(i => i.Id == id || i.OriginalEntry == id).ToList();
        }

        public IList<LogbookEntry> GetLogbookEntriesByPeriod(string periodId, bool ascending)
        {
            // Unlike the date and rolling queries, this keeps superseded and removed revisions.
            return Sort(GARROTODriverDatabase.GetAllItems<LogbookEntry>().Where(i => i.Period == periodId), ascending);
        }

        /// <summary>
        /// The entries of the entry's day as they stood at the version time: created by then and
        /// not yet superseded.
        /// </summary>
        public IList<LogbookEntry> GetLogbookEntriesVersionSnapshot(DateTime? entryDateTime, DateTime? snapshotVersionDateTime)
        {
            // Both bounds are inclusive. For example, a revision written at 10:00 and superseded
            // at 14:00 is included for a version time of 12:00 or 14:00 but not for 15:00, so at
            // 14:00 its replacement can show too. With a null version time the comparisons are
            // false, so only rows with neither timestamp set pass.
            return Sort(GARROTODriverDatabase.GetAllItems<LogbookEntry>().Where(i =>
                i.EntryTimeStamp?.Date == entryDateTime?.Date &&
                (i.TimeStamp == null || i.TimeStamp <= snapshotVersionDateTime) &&
                (i.RevisionSupersededTimeStamp == null || i.RevisionSupersededTimeStamp >= snapshotVersionDateTime)), true);
        }

        public IList<LogbookEntry> GetLogbookEntriesByDay(DateTime day, List<string> driverPeriods)
        {
            // This covers two calendar days: for day the 5th, current entries dated the 4th and
            // the 5th are returned. Entries with no entry time fail the comparison and are left
            // out.
            return Sort(CurrentEntries(driverPeriods).Where(i => i.EntryTimeStamp?.Date >= day.Date.AddDays(-1) && i.EntryTimeStamp?.Date <= day.Date), true);
        }

        public T GetItem<T>(string id) where T : BaseUuidModel, new()
        {
            return GARROTODriverDatabase.GetItem<T>(id);
        }

        public IEnumerable<T> GetAllItems<T>() where T : IBaseModel, new()
        {
            return GARROTODriverDatabase.GetAllItems<T>();
        }

        /// <summary>
        /// The SaveItem overloads are picked by the item's static type: auto-increment models
        /// return the int id, uuid models the string id, and other models return nothing.
        /// </summary>
        public int SaveItem(IBaseAutoIncrementModel item)
        {
            return GARROTODriverDatabase.SaveItem(item);
        }

        public T GetItem<T>(int id) where T : BaseAutoIncrementModel, new()
        {
            return GARROTODriverDatabase.GetItem<T>(id);
        }

        public int CountItemsInTable<T>() where T : IBaseModel
        {
            return GARROTODriverDatabase.CountItemsInTable<T>();
        }

        public int CountLogbookNotesByEntryId(string entryId)
        {
            return GARROTODriverDatabase.CountLogbookNotesByEntryId(entryId);
        }

        public IList<LogbookNote> GetAllLogbookNotesByEntryId(string entryId)
        {
            return GARROTODriverDatabase.GetAllLogbookNotesByEntryId(entryId);
        }

        public string SaveItem(IBaseUuidModel item)
        {
            return GARROTODriverDatabase.SaveItem(item);
        }

        public int CountLogbookEntriesByPeriodId(string periodId)
        {
            return GARROTODriverDatabase.CountLogbookEntriesByPeriodId(periodId);
        }

        /// <summary>
        /// Returns the same instance that was passed in; the id string from the save is not used.
        /// </summary>
        public LogbookEntry SaveLogbookEntry(LogbookEntry entry)
        {
            GARROTODriverDatabase.SaveItem(entry);
            return entry;
        }

        public LogbookEntry GetNextLogbookEntryInDriverPeriod(LogbookEntry entry)
        {
            // The search is limited to the current entries of the entry's own period.
            return NextEntry(entry, CurrentEntries(new List<string> { entry.Period }));
        }

        /// <summary>
        /// The current entries of the driver's periods from startDateParam, and every current entry of the
        /// current period.
        /// </summary>
        public IList<LogbookEntry> GetLogbookEntriesByStartDateRollingPeriod(DateTime startDateParam, bool ascending, string currentPeriod, List<string> driverPeriods)
        {
            // Current-period entries are kept whatever their date. For example, with a start date
            // of the 10th, an entry of the current period dated the 8th is still returned. The
            // current period must also be in driverPeriods, because CurrentEntries filters by that
            // list first.
            return Sort(CurrentEntries(driverPeriods).Where(i => i.Period == currentPeriod || i.EntryTimeStamp >= startDateParam), ascending);
        }

        public T GetLogbookViolationEntryByPeriodAndId<T>(string periodId, string id) where T : ILogbookEntry, new()
        {
            return GARROTODriverDatabase.GetLogbookViolationEntryByPeriodAndId<T>(periodId, id);
        }

        public IList<LogbookEntry> GetLogbookViolationByPeriodAndStartDate(string periodId, DateTime startDateParam)
        {
            return GARROTODriverDatabase.GetLogbookViolationByPeriodAndStartDate(periodId, startDateParam);
        }

        public void SaveItems(IEnumerable<BaseUuidModel> items)
        {
            GARROTODriverDatabase.SaveItems(items);
        }

        public void SaveItems(IEnumerable<IBaseAutoIncrementModel> items)
        {
            GARROTODriverDatabase.SaveItems(items);
        }

        public LogbookEntry GetNextLogbookEntryInAllDriverPeriods(LogbookEntry entry, IList<string> driverPeriods)
        {
            // Same as GetNextLogbookEntryInDriverPeriod, but the next entry may come from any of
            // the driver's periods.
            return NextEntry(entry, CurrentEntries(driverPeriods));
        }

        public void SaveItem(IBaseModel item)
        {
            GARROTODriverDatabase.SaveItem(item);
        }

        public IList<LogbookEntry> GetLogbookViolationsBySyncStatus(SyncStatus status)
        {
            return GARROTODriverDatabase.GetLogbookViolationsBySyncStatus(status);
        }

        public IList<LogbookPeriod> GetLogbookPeriodsByStatus(params SyncStatus[] statuses)
        {
            return GARROTODriverDatabase.GetLogbookPeriodsByStatus(statuses);
        }

        public void DeleteCascadeLogbookEntry(string id)
        {
            GARROTODriverDatabase.DeleteCascadeLogbookEntry(id);
        }

        public void UpdateItemsSyncStatus<T>(List<string> ids, SyncStatus syncStatus, DateTime? modifiedTimeStamp = null)
        {
            // The optional modifiedTimeStamp is passed on as is; LogbookSyncManager calls this
            // without it.
            GARROTODriverDatabase.UpdateItemsSyncStatus<T>(ids, syncStatus, modifiedTimeStamp);
        }

        public IList<LogbookEntry> GetLogbookEntriesByStatus(SyncStatus status)
        {
            return GARROTODriverDatabase.GetLogbookEntriesByStatus(status);
        }

        /// <summary>
        /// Current revisions of the periods' entries that are not removed.
        /// </summary>
        static IEnumerable<LogbookEntry> CurrentEntries(IList<string> periods)
        {
            // The query is deferred, so every call reloads the whole table when it is enumerated.
            // An entry is current when nothing has superseded it and the depot has not marked it
            // removed.
            return GARROTODriverDatabase.GetAllItems<LogbookEntry>().Where(i => periods.Contains(i.Period) && i.RevisionSupersededTimeStamp == null
                                                                              && i.DepotStatus != LogbookEntryDepotStatus.Removed);
        }

        static LogbookEntry NextEntry(LogbookEntry entry, IEnumerable<LogbookEntry> entries)
        {
            // The next entry is either strictly later, or at the same time with a higher Order;
            // rule violations and the entry itself are skipped. For example, after 09:00 with
            // order 2, the candidates 09:00 order 3 and 09:30 order 1 give 09:00 order 3. Null is
            // returned when nothing follows.
            return Sort(entries.Where(i => i.Id != entry.Id && i.EventType != LogbookEventType.RuleViolation
                                           && (i.EntryTimeStamp > entry.EntryTimeStamp || (i.EntryTimeStamp == entry.EntryTimeStamp && i.Order > entry.Order))), true)
                .FirstOrDefault();
        }

        static IList<LogbookEntry> Sort(IEnumerable<LogbookEntry> entries, bool ascending)
        {
            // A null entry time sorts before any date when ascending and last when descending.
            // Order only breaks ties within the same time.
            return (ascending ? entries.OrderBy(i => i.EntryTimeStamp).ThenBy(i => i.Order)
                              : entries.OrderByDescending(i => i.EntryTimeStamp).ThenByDescending(i => i.Order)).ToList();
        }
        #endregion

        #region Database Storage Methods
        public void ClearAllTables()
        {
            GARROTODriverDatabase.ClearAllTables();
        }

        public void DeleteAllRows<T>() where T : IBaseModel
        {
            GARROTODriverDatabase.DeleteAllRows<T>();
        }

        public void Delete<T>(string id) where T : IBaseModel
        {
            GARROTODriverDatabase.DeleteItem<T>(id);
        }

        public void Delete<T>(int id) where T : IBaseAutoIncrementModel
        {
            GARROTODriverDatabase.DeleteItem<T>(id);
        }
        #endregion

        public IVehicleModel GetVehicleByRego(string rego)
        {
            return GARROTODriverDatabase.GetVehicleByRego<VehicleModel>(rego);
        }

        public IVehicleModel GetVehicleByDepotId(long depotId)
        {
            return GARROTODriverDatabase.GetVehicleByDepotId<VehicleModel>(depotId);
        }

        public IDriverModel GetDriverByDepotId(long depotId)
        {
            return GARROTODriverDatabase.GetDriverByDepotId<DriverModel>(depotId);
        }

        /// <summary>
        /// The active association row is read as a DeviceActivationModel.
        /// </summary>
        public DeviceActivationModel GetActiveAuthorisation()
        {
            return GARROTODriverDatabase.GetActiveAssociation<DeviceActivationModel>();
        }

        public IList<DeviceActivationModel> GetRecentFailedAttempts(DateTime startTime)
        {
            return GARROTODriverDatabase.GetRecentFailedAttempts(startTime);
        }

        public bool TableExists(string tableName)
        {
            return GARROTODriverDatabase.TableExists(tableName);
        }

        public T GetPreviousAssociation<T>() where T : AssociationModel, new()
        {
            return GARROTODriverDatabase.GetPreviousAssociation<T>();
        }

        /// <summary>
        /// The delegate is handed to the database; LogbookSyncManager.MergeAllIntoInternalDB runs
        /// its whole merge through here.
        /// </summary>
        public void PleaseDo(InTransaction txScope)
        {
            GARROTODriverDatabase.PleaseDo(txScope);
        }

        public T GetMessageByLocalDeviceID<T>(int id) where T : MessageModel, new()
        {
            return GARROTODriverDatabase.GetMessageByLocalDeviceID<T>(id);
        }

        public T GetMessageByDepotID<T>(int id) where T : IMessageModel, new()
        {
            return GARROTODriverDatabase.GetMessageByDepotID<T>(id);
        }

        public IList<MessageModel> GetMessagesByStatus(MessageStatus status)
        {
            return GARROTODriverDatabase.GetMessagesByStatus(status);
        }

        public IList<MessageModel> GetMessagesForStatusUpdate()
        {
            return GARROTODriverDatabase.GetMessagesForStatusUpdate();
        }
    }
}
