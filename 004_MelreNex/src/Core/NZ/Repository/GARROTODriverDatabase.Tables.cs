/*
 * Static query helpers on a partial SQLite connection class read logbook entries, periods, rules,
 * snapshots, inspection data, settings, associations, activation attempts and rule-engine
 * comparisons through the shared db connection. Every method takes the shared locker before
 * touching db, so these calls are serialized against each other and against any other member that
 * locks the same object. Most queries are built on Table<T>() with Where, OrderBy and
 * FirstOrDefault. A few call ToList() first and then sort or filter the loaded rows in memory. The
 * generic methods let the caller choose the concrete table type, within a base model or interface
 * constraint.
 */
using System;
using MelreNex.Core.NZ.Repository.SQLite;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using System.Collections.Generic;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository;
using System.Linq;

namespace MelreNex.Core.NZ.Repository
{
	public partial class GARROTODriverDatabase : SQLiteConnection
	{
        #region Logbook Entry
        public static IList<LogbookEntry> GetLogbookViolationByPeriodAndStartDate(string periodId, DateTime startDateParam)
        {
            // The start date is wrapped as a nullable DateTime before the query lambda captures
            // it, the same pattern used for driverIdParam and startDateParam further down.
            var startDate = new DateTime?(startDateParam);

            lock (locker)
            {
                // Returns the period's rule-violation entries stamped at or after startDate,
                // dropping those whose DepotStatus is Deleted. Both enums are cast to int, so the
                // comparison is made on their integer values.
                return db.Table<LogbookEntry>().Where(i => i.Period == periodId && (int)i.EventType == (int)LogbookEventType.RuleViolation && ((int)i.DepotStatus != (int)LogbookEntryDepotStatus.Deleted) && i.EntryTimeStamp >= startDate).ToList();
            }
        }
        #endregion

        #region Logbook Rule
        public static T GetLogbookRuleByCountry<T>(string countryCode) where T : LogbookRuleModel, new()
        {
            lock (locker)
            {
                // Returns the first rule row for the country, or null when none exists. If the
                // country has several rows, no ordering decides which one is returned.
                return db.Table<T>().FirstOrDefault(x => x.Country == countryCode);
            }
        }

        public static T GetLogbookRuleByCountryAndDriver<T>(string countryCode, string driverLicenseNo) where T : LogbookRuleModel, new()
        {
            lock (locker)
            {
                // A rule bound to this driver's licence number takes precedence over the general
                // rule for the country.
                T logbookRuleModel = db.Table<T>().FirstOrDefault(x => x.Country == countryCode && x.DriverLicenseNo == driverLicenseNo);
                if (logbookRuleModel == null)
                {
                    // Fallback: the country's rule with no licence number. If neither row exists,
                    // null is returned.
                    logbookRuleModel = db.Table<T>().FirstOrDefault(x => x.Country == countryCode && x.DriverLicenseNo == null);
                }
                return logbookRuleModel;
            }
        }
        #endregion

        #region Logbook Period
        public static T GetActiveLogbookPeriodByDriverId<T>(long driverId) where T : LogbookPeriod, new()
        {
            lock (locker)
            {
                // A period is open while its EndDate is null. If a driver has more than one open
                // period, the one with the latest StartDate wins.
                return db.Table<T>()
                       .OrderByDescending(x => x.StartDate)
                       .FirstOrDefault(x => x.Driver == driverId && x.EndDate == null);
            }
        }

        public static IList<LogbookEntry> GetLogbookEntriesByStatus(SyncStatus status)
        {
            lock (locker)
            {
                // Returns non-violation entries in the requested sync state; the violation
                // counterpart with the same filter is GetLogbookViolationsBySyncStatus.
                return db.Table<LogbookEntry>()
                         .Where(i => i.SyncStatus == status
                                     && (int)i.EventType != (int)LogbookEventType.RuleViolation)
                         .ToList();
            }
        }

        public static IList<LogbookEntry> GetLogbookEntriesForStatusUpdate()
        {
            lock (locker)
            {
                // Same result as GetLogbookEntriesByStatus(SyncStatus.Unsynced).
                return db.Table<LogbookEntry>()
                         .Where(i => i.SyncStatus == SyncStatus.Unsynced
                                     && (int)i.EventType != (int)LogbookEventType.RuleViolation)
                         .ToList();
            }
        }

        public static IList<LogbookEntry> GetLogbookViolationsBySyncStatus(SyncStatus status)
        {
            lock (locker)
            {
                // Complement of GetLogbookEntriesByStatus: only RuleViolation entries in the given
                // sync state.
                return db.Table<LogbookEntry>()
                         .Where(i => i.SyncStatus == status
                                     && (int)i.EventType == (int)LogbookEventType.RuleViolation)
                         .ToList();
            }
        }

        public static IList<LogbookEntry> GetLogbookViolationsForStatusUpdate()
        {
            lock (locker)
            {
                // Same result as GetLogbookViolationsBySyncStatus(SyncStatus.Unsynced).
                return db.Table<LogbookEntry>()
                         .Where(i => i.SyncStatus == SyncStatus.Unsynced
                                     && (int)i.EventType == (int)LogbookEventType.RuleViolation)
                         .ToList();
            }
        }
        public static IList<LogbookPeriod> GetLogbookPeriodsByDriverIdAndStatus(long driverId, SyncStatus status)
        {
            lock (locker)
            {
                // The driver id is wrapped as a nullable long before it is compared with Driver in
                // the query.
                var driverIdParam = new long?(driverId);

                return db.Table<LogbookPeriod>().Where(i => i.SyncStatus == status && i.Driver == driverIdParam).ToList();
            }
        }

        public static IList<LogbookPeriod> GetLogbookPeriodsByDriverId(long? driverId)
        {
            lock (locker)
            {
                // Results are ordered by StartDate, oldest first. A null driverId is passed
                // straight into the comparison.
                return db.Table<LogbookPeriod>().Where(i => i.Driver == driverId).OrderBy(i => i.StartDate).ToList();
            }
        }
        public static IList<string> GetLogbookPeriodsIdByDriverId(long? driverId){
            lock (locker){
                // Only the Id column is projected, so no full period rows are returned.
                return db.Table<LogbookPeriod>().Where(i => i.Driver == driverId).Select(i => i.Id).ToList();
            }
        }
        public static IList<LogbookPeriod> GetLogbookPeriodsByStatus(params SyncStatus[] statuses)
        {
            lock (locker)
            {
                // Results from each status are appended in the order the statuses are given.
                List<LogbookPeriod> resultList = new List<LogbookPeriod>();

                // One query runs per status. With no statuses the list is empty, and a status
                // given twice adds its rows twice.
                foreach (var status in statuses)
                {
                    resultList.AddRange(db.Table<LogbookPeriod>().Where(i => i.SyncStatus == status).ToList());
                }

                return resultList;
            }
        }

        public static T GetLogbookPeriodByStartDateAndDriverId<T>(DateTime startDate, long driverId) where T : ILogbookPeriod, new()
        {
            lock (locker)
            {
                long? driverIdParam = new long?(driverId);
                DateTime? startDateParam = new DateTime?(startDate);

                // A row matches when its StartDate is on or after the given date, its EndDate is
                // either null or earlier than that date, and it belongs to the driver. For
                // example, with 08:00 an open period starting 09:00 matches, but one starting
                // 07:00 does not. Among several matches, table order decides.
                return db.Table<T>().FirstOrDefault(x => x.StartDate >= startDateParam && (x.EndDate == null || x.EndDate < startDateParam) && (x.Driver == driverIdParam));
            }
        }
        #endregion

        #region Logbook Entry & Period

        public static T GetLogbookEntryByID<T>(string entryId) where T : ILogbookEntry, new()
        {
            lock (locker)
            {
                // Looks up by Id and returns null when nothing matches.
                return db.Table<T>().FirstOrDefault(x => x.Id == entryId);
            }
        }

        [Obsolete]
        public static T GetLogbookEntryByLocalDeviceID<T>(string entryId) where T : ILogbookEntry, new()
        {
            lock (locker)
            {
                return db.Table<T>().FirstOrDefault(x => x.Id == entryId);
            }
        }

        [Obsolete]
        public static T GetLogbookPeriodByLocalDeviceID<T>(string id) where T : ILogbookPeriod, new()
        {
            lock (locker)
            {
                return db.Table<T>().FirstOrDefault(x => x.Id == id);
            }
        }

        public static T GetLastLogbookFinishWorkEntryByPeriodID<T>(string periodId) where T : ILogbookEntry, new()
        {
            lock (locker)
            {
                // Takes the last VehiclePosition entry of the period in the order the table yields
                // rows, since no explicit ordering is applied. Last throws
                // InvalidOperationException when no entry matches, unlike the FirstOrDefault
                // lookups elsewhere in this class.
                return db.Table<T>().Last(x => x.Period == periodId && x.EventType == LogbookEventType.VehiclePosition);
            }
        }

        [Obsolete]
        public static T GetLogbookViolationEntryByPeriodAndId<T>(string periodId, string id) where T : ILogbookEntry, new()
        {
            lock (locker)
            {
                return db.Table<T>().FirstOrDefault(x => x.Period == periodId && x.Id == id);
            }
        }
        #endregion

        #region LogbookSnapshotNote

        public static IList<LogbookSnapshotNoteModel> GetAllSnapshotNotesByActivityId(int activityId)
        {
            lock (locker)
            {
                // Notes come back oldest first by CreatedTimeStamp.
                return db.Table<LogbookSnapshotNoteModel>()
                         .Where(i => i.SnapshotActivityId == activityId)
                         .OrderBy(i => i.CreatedTimeStamp)
                         .ToList();
            }
        }

        #endregion

        #region LogbookSnapshotActivity

        public static IList<LogbookSnapshotActivityModel> GetAllSnapshotActivitiesBySnapshotId(int snapshotId)
        {
            lock (locker)
            {
                // No ordering is applied, so activities come back in table order.
                return db.Table<LogbookSnapshotActivityModel>()
                         .Where(i => i.SnapshotId == snapshotId)
                         .ToList();
            }
        }

        #endregion

        #region LogbookSnapshot

        public static IList<LogbookSnapshotModel> GetLogbookSnapshotByStatus(SyncStatus status)
        {
            lock (locker)
            {
                // Snapshots whose AttemptsAtUpdatingServer is above CoreConstants.MaxUpdateRetries
                // are left out. A snapshot whose attempts equal the maximum is still returned.
                return db.Table<LogbookSnapshotModel>().Where(i => i.Status == status && i.AttemptsAtUpdatingServer <= CoreConstants.MaxUpdateRetries).ToList();
            }
        }

        public static LogbookSnapshotModel GetSnapshotByIdentitier(string identifier)
        {
            lock (locker)
            {
                // Returns the snapshot with this identifier, or null when none is stored.
                return db.Table<LogbookSnapshotModel>().FirstOrDefault(x => x.SnapshotIdentifier == identifier);
            }
        }

        #endregion

        #region Inspection Models

        public static IList<InspectionDetails> GetAllInspectionDetailsByDriverId(long driverId)
        {
            lock (locker)
            {
                return db.Table<InspectionDetails>().Where(i => i.DriverId == driverId).ToList();
            }
        }

        public static InspectionDetails GetLastInspectionDetail()
        {
            lock (locker)
            {
                // Sorts newest first and takes at most one row, so an empty table gives an empty
                // list instead of an exception.
                var inspectionDetails = db.Table<InspectionDetails>().OrderByDescending(i => i.CreatedTimeStamp).Take(1).ToList();

                InspectionDetails result = null;

                // When the table is empty, result stays null.
                if (inspectionDetails.Count > 0)
                {
                    result = inspectionDetails[0];
                }

                return result;
            }
        }

        public static IList<InspectionItem> GetInspectionItemsByInspectionDetailsId(string inspectionId)
        {
            lock (locker)
            {
                return db.Table<InspectionItem>().Where(i => i.InspectionDetailsId == inspectionId).ToList();
            }
        }

        public static void DeleteInspectionDataByInspectionDetailsId(string inspectionId)
        {
            lock (locker)
            {
                // Both deletes run inside the InTransaction action handed to PleaseDo, while the
                // outer lock is still held.
                PleaseDo(new InTransaction(() =>
                {
                    // Child items linked by InspectionDetailsId are deleted before the details
                    // row. Table names come from nameof and are quoted, and inspectionId is bound
                    // as a ? parameter rather than spliced into the SQL text.
                    db.Execute($"DELETE FROM \"{nameof(InspectionItem)}\" WHERE InspectionDetailsId = ?", inspectionId);
                    db.Execute($"DELETE FROM \"{nameof(InspectionDetails)}\" WHERE ID = ?", inspectionId);
                }));
            }

        }


        public static IList<InspectionDetails> GetInspectionDetailByStatus(InspectionSendingStatus status)
        {
            lock (locker)
            {
                // Uses the same retry cap as the snapshot query: rows are kept while
                // AttemptsAtUpdatingServer is at or below CoreConstants.MaxUpdateRetries. The
                // status enum is compared by its integer value.
                return db.Table<InspectionDetails>().Where(i => (int)i.Status == (int)status && i.AttemptsAtUpdatingServer <= CoreConstants.MaxUpdateRetries).ToList();
            }
        }

        #endregion

        #region Config Settings

        public static T GetAppSettings<T>() where T : AppSettingsModel, new()
        {
            lock (locker)
            {
                // Settings are read as the first row of the table, or null when the table is
                // empty.
                return db.Table<T>().FirstOrDefault();
            }
        }
        #endregion

        #region Associations


        public static T GetActiveAssociation<T>() where T : IDeviceActivationModel, new()
        {
            lock (locker)
            {
                // The whole table is loaded first. Rows are then sorted by Timestamp, newest
                // first, in memory, and the first one with IsActive set is returned, or null if
                // none is active.
                return db.Table<T>().ToList().OrderByDescending(x => x.Timestamp).FirstOrDefault(i => i.IsActive);
            }
        }

        public static T GetPreviousAssociation<T>() where T : AssociationModel, new()
        {
            lock (locker)
            {
                // Returns the second-newest association by Timestamp, whether or not it is active.
                // With fewer than two rows the result is null.
                return db.Table<T>()
                         .ToList()
                         .OrderByDescending(x => x.Timestamp)
                         .Skip(1)
                         .FirstOrDefault();
            }
        }
        #endregion

        #region Device Activation

        public static IList<DeviceActivationModel> GetRecentFailedAttempts(DateTime startTime)
        {
            lock (locker)
            {
                // A failed attempt is a row that is not active. Rows from startTime onward
                // (inclusive) are kept and returned newest first, with the filter and sort done in
                // memory after loading the whole table.
                return db.Table<DeviceActivationModel>()
                         .ToList()
                         .Where(i => !i.IsActive && i.Timestamp >= startTime)
                         .OrderByDescending(i => i.Timestamp)
                         .ToList();
            }
        }

        #endregion

        #region Rule Engine Comparison
        public static RuleEngineComparison GetOldestRuleEngineComparison() 
        {
            lock (locker)
            {
                // Returns the row with the earliest UtcNow, or null when the table is empty. The
                // sort runs in memory over the full table.
                return db.Table<RuleEngineComparison>()
                         .ToList()
                         .OrderBy(i => i.UtcNow)
                         .FirstOrDefault();
            }
        }
        #endregion
    }
}
