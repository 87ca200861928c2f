/*
 * Declares the storage contract that extends IDatabaseService with logbook, vehicle, driver,
 * device activation and message queries, plus save, delete and sync status operations. Records are
 * keyed two ways: UUID models by a string id and auto-increment models by an int id. GetItem,
 * SaveItem, SaveItems and Delete therefore come in overloads, and the key or parameter type at the
 * call site chooses which one runs. Sync state is read through the SyncStatus queries and written
 * through UpdateItemsSyncStatus.
 */
using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository;
using System;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface IDatabaseManager: IDatabaseService
    {
        #region Logbook Methods

        IList<LogbookPeriod> GetLogbookPeriodsByDriverId(long? driverId);

        LogbookEntry GetLastFinishWorkInLogbookPeriod(string period);

        IEnumerable<LogbookEntry> GetItemHistory(string id);

        /// <summary>
        /// Callers that omit ascending get true; the rolling-period query below has no default for
        /// it and must always pass it.
        /// </summary>
        IList<LogbookEntry> GetLogbookEntriesByPeriod(string periodId, bool ascending = true);

        IList<LogbookEntry> GetLogbookEntriesVersionSnapshot(DateTime? entryDateTime,
            DateTime? snapshotVersionDateTime);

        IList<LogbookEntry> GetLogbookEntriesByDay(DateTime day, List<string> driverPeriods);

        /// <summary>
        /// The string key pairs with BaseUuidModel and the int overload with
        /// BaseAutoIncrementModel; new() requires T to have a public parameterless constructor.
        /// </summary>
        T GetItem<T>(string id) where T : BaseUuidModel, new();

        IEnumerable<T> GetAllItems<T>() where T : IBaseModel, new();

        int SaveItem(IBaseAutoIncrementModel item);

        T GetItem<T>(int id) where T : BaseAutoIncrementModel, new();

        int CountItemsInTable<T>() where T : IBaseModel;

        int CountLogbookNotesByEntryId(string entryId);

        IList<LogbookNote> GetAllLogbookNotesByEntryId(string entryId);

        /// <summary>
        /// The auto-increment overload returns an int and this one returns a string, while the
        /// IBaseModel overload returns nothing.
        /// </summary>
        string SaveItem(IBaseUuidModel item);

        int CountLogbookEntriesByPeriodId(string periodId);

        LogbookEntry SaveLogbookEntry(LogbookEntry entry);

        LogbookEntry GetNextLogbookEntryInDriverPeriod(LogbookEntry entry);

        IList<LogbookEntry> GetLogbookEntriesByStartDateRollingPeriod(DateTime startDateParam, bool ascending,
            string currentPeriod, List<string> driverPeriods);

        T GetLogbookViolationEntryByPeriodAndId<T>(string periodId, string id) where T : ILogbookEntry, new();

        IList<LogbookEntry> GetLogbookViolationByPeriodAndStartDate(string periodId, DateTime startDateParam);

        /// <summary>
        /// IEnumerable&lt;T&gt; is covariant, so a list of any BaseUuidModel subclass binds to this
        /// overload without conversion.
        /// </summary>
        void SaveItems(IEnumerable<BaseUuidModel> items);

        void SaveItems(IEnumerable<IBaseAutoIncrementModel> items);

        LogbookEntry GetNextLogbookEntryInAllDriverPeriods(LogbookEntry entry, IList<string> driverPeriods);

        void SaveItem(IBaseModel item);
        IList<LogbookEntry> GetLogbookViolationsBySyncStatus(SyncStatus status);

        /// <summary>
        /// params lets callers list any number of statuses inline or pass an existing array.
        /// </summary>
        IList<LogbookPeriod> GetLogbookPeriodsByStatus(params SyncStatus[] statuses);

        void DeleteCascadeLogbookEntry(string id);

        /// <summary>
        /// Ids are strings whatever T is, and omitting modifiedTimeStamp passes null.
        /// </summary>
        void UpdateItemsSyncStatus<T>(List<string> ids, SyncStatus syncStatus, DateTime? modifiedTimeStamp = null);
        IList<LogbookEntry> GetLogbookEntriesByStatus(SyncStatus status);

        #endregion

        #region Database Storage Methods

        void ClearAllTables();

        void DeleteAllRows<T>() where T : IBaseModel;

        void Delete<T>(string id) where T : IBaseModel;

        void Delete<T>(int id) where T : IBaseAutoIncrementModel;

        #endregion

        #region Vehicle Model Methods

        IVehicleModel GetVehicleByRego(string rego);

        IVehicleModel GetVehicleByDepotId(long depotId);

        #endregion

        #region Driver Model Methods

        IDriverModel GetDriverByDepotId(long depotId);

        #endregion

        #region DeviceActivationModel Methods

        DeviceActivationModel GetActiveAuthorisation();

        IList<DeviceActivationModel> GetRecentFailedAttempts(DateTime startTime);

        #endregion

        bool TableExists(string tableName);

        T GetPreviousAssociation<T>() where T : AssociationModel, new();

        void PleaseDo(InTransaction txScope);
        T GetMessageByLocalDeviceID<T>(int id) where T : MessageModel, new();
        T GetMessageByDepotID<T>(int id) where T : IMessageModel, new();

        IList<MessageModel> GetMessagesByStatus(MessageStatus status);

        IList<MessageModel> GetMessagesForStatusUpdate();
    }
}
