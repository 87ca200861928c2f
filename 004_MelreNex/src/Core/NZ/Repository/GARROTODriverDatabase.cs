/*
 * Static helpers on a partial SQLite connection class run table maintenance, record lookups and
 * logbook queries against the shared connection `db`, and most of them hold the shared `locker`
 * object while they do it. The generic helpers build SQL from the model type's name, so each model
 * is read from a table named after its class. Logbook data forms a chain: an entry refers to a
 * period, and a note refers to an entry through LogId. Deletes therefore clear notes first, then
 * entries, then periods, inside PleaseDo. Sequence lookups go from an entry's period to its
 * driver, then to that driver's active period, and take the highest Sequence found there.
 */
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.NZ.Repository.SQLite;
using System.Diagnostics;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models.Interfaces;
using Cirrious.CrossCore;
using Driver.Core;
using QuickMessageModel = MelreNex.Core.Shared.Models.QuickMessageModel;

namespace MelreNex.Core.NZ.Repository
{
    public partial class GARROTODriverDatabase : SQLiteConnection
    {
        #region DBActions
        /// <summary>
        /// Deletes every row but keeps the table and its schema. The table name is typeof(T).Name,
        /// quoted, so for DriverModel the statement is delete from "DriverModel".
        /// </summary>
        public static void DeleteAllRows<T>() where T : IBaseModel
        {
            lock (locker)
            {
                db.Execute(string.Format("delete from \"{0}\"", typeof(T).Name));
            }
        }

        /// <summary>
        /// ExecuteScalar&lt;int&gt; reads the single COUNT value, so an empty table gives 0.
        /// </summary>
        public static int CountItemsInTable<T>() where T : IBaseModel
        {
            lock (locker)
            {
                var commandText = string.Format("select count (*) from \"{0}\"", typeof(T).Name);
                return db.CreateCommand(commandText).ExecuteScalar<int>();
            }
        }

        /// <summary>
        /// Unlike DeleteAllRows, this removes the table itself and returns DropTable's int result.
        /// </summary>
        public static int DropTableByType<T>() where T : IBaseModel
        {
            lock (locker)
            {
                return db.DropTable<T>();
            }
        }

        public static bool TableExists(string tableName)
        {
            lock (locker)
            {
                // sqlite_master lists every schema object, so the type = 'table' filter stops an
                // index or view with the same name from counting. The name is bound as a
                // parameter, not formatted into the SQL.
                var commandText = "select count (*) as QtRecords from sqlite_master WHERE type = 'table' AND name = ?";
                if (db.CreateCommand(commandText, tableName).ExecuteScalar<int>() == 0)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Only a LogbookEntry produces a sequence, and any other type returns 0 without reading
        /// obj. For an entry, the code finds the driver that owns its period and then asks for that
        /// driver's latest sequence.
        /// </summary>
        public static long GetLastSequence(object obj, System.Type type)
        {
            if (type == typeof(LogbookEntry))
            {
                // The entry's period must exist and have a driver, because the next method reads
                // driverId.Value.
                return GetLastEntrySequenceByDriverPeriods(GetDriverByPeriodId(((LogbookEntry)obj).Period));
            }

            return 0;
        }

        public static long GetLastEntrySequenceByDriverPeriods(long? driverId)
        {
            lock (locker)
            {
                // When the driver has no active period, the result is 0.
                var driverPeriod = GetActiveLogbookPeriodByDriverId<LogbookPeriod>(driverId.Value);
                if (driverPeriod == null)
                {
                    return 0;
                }
                else
                {
                    // Takes the highest Sequence among the active period's entries: sequences 3, 7
                    // and 5 give 7, and a period with no entries gives 0 through ?. and ??.
                    var driverPeriodEntry = db.Table<LogbookEntry>().Where(i => i.Period == driverPeriod.Id).OrderByDescending(i => i.Sequence).FirstOrDefault();
                    return driverPeriodEntry?.Sequence ?? 0;
                }
            }
        }

        public static long? GetDriverByPeriodId(string periodId)
        {
            lock (locker)
            {
                // Projects only the Driver column of the matching period, and yields null when no
                // period has that id.
                return db.Table<LogbookPeriod>().Where(i => i.Id == periodId).Select(i => i.Driver).FirstOrDefault();
            }
        }

        public static T GetDriverByLicenseNo<T>(string licenseNo) where T : IDriverModel, new()
        {
            lock (locker)
            {
                // Each lookup returns the first match or default(T) when nothing matches. The
                // new() constraint is what db.Table<T> requires.
                return db.Table<T>().FirstOrDefault(x => x.LicenseNo == licenseNo);
            }
        }

        public static T GetDriverByDepotId<T>(long depotId) where T : IDriverModel, new()
        {
            lock (locker)
            {
                return db.Table<T>().FirstOrDefault(x => x.DepotId == depotId);
            }
        }

        public static T GetDriverByFirstNameAndLastName<T>(string firstName, string lastName) where T : IDriverModel, new()
        {
            lock (locker)
            {
                return db.Table<T>().FirstOrDefault(x => x.FirstName == firstName && x.LastName == lastName);
            }
        }

        public static T GetVehicleByRego<T>(string rego) where T : IVehicleModel, new()
        {
            lock (locker)
            {
                // The registration must match exactly as stored.
                return db.Table<T>().FirstOrDefault(x => x.Registration == rego);
            }
        }

        public static T GetVehicleByDepotId<T>(long depotId) where T : IVehicleModel, new()
        {
            lock (locker)
            {
                return db.Table<T>().FirstOrDefault(x => x.DepotId == depotId);
            }
        }

        /// <summary>
        /// Clear all tables
        /// </summary>
        public static void ClearAllTables()
        {
            // Each DeleteAllRows call takes and releases the lock on its own, so other callers can
            // run between tables while they are cleared.
            DeleteAllRows<MessageModel>();
            DeleteAllRows<QuickMessageModel>();
            DeleteAllRows<DeviceActivationModel>();
            DeleteAllRows<LogbookPeriod>();
            DeleteAllRows<LogbookEntry>();
            DeleteAllRows<LogbookNote>();
            DeleteAllRows<LogbookRuleModel>();
            DeleteAllRows<DriverModel>();
            DeleteAllRows<VehicleModel>();
            DeleteAllRows<AppSettingsModel>();
            DeleteAllRows<LogbookSnapshotModel>();
            DeleteAllRows<LogbookSnapshotActivityModel>();
            DeleteAllRows<LogbookSnapshotNoteModel>();
            DeleteAllRows<DriverSettingsModel>();
            DeleteAllRows<InspectionDetails>();
            DeleteAllRows<InspectionItem>();
        }

        public static void UpdateItemsSyncStatus<T>(List<string> ids, SyncStatus syncStatus, DateTime? modifiedTimeStamp = null)
        {
            lock (locker)
            {
                // Parameters are bound in the order their ? markers appear: the sync status first,
                // then the optional timestamp, then the ids.
                var args = new List<object> { (int)syncStatus };
                var modifiedTimeSql = string.Empty;
                if (modifiedTimeStamp.HasValue)
                {
                    modifiedTimeSql = ", ModifiedTimeStamp = ?";
                    // The timestamp is bound as a DateTime, so it is stored in the same format as
                    // the column's other values.
                    args.Add(modifiedTimeStamp.Value);
                }

                args.AddRange(ids);
                // For ids ["a","b"] with a timestamp, the command is UPDATE "T" SET "SyncStatus" =
                // ? , ModifiedTimeStamp = ? WHERE Id in (?,?) with args [status, ts, "a", "b"].
                var placeholders = string.Join(",", ids.Select(i => "?"));
                var commandText = String.Format("UPDATE \"{0}\" SET \"{1}\" = ? {2} WHERE Id in ({3})", typeof(T).Name, nameof(SyncStatus), modifiedTimeSql, placeholders);
                // ExecuteScalar is used here only to run the UPDATE, and its returned value is
                // discarded.
                db.CreateCommand(commandText, args.ToArray()).ExecuteScalar<int>();
            }
        }

        public static IList<LogbookPeriod> GetClosedLogbookPeriods()
        {
            lock (locker)
            {
                // A closed period is one with EndDate set. Only SYNCHED periods are returned,
                // newest StartDate first.
                return db.Table<LogbookPeriod>().Where(i => i.EndDate != null && i.SyncStatus == SyncStatus.SYNCHED).OrderByDescending(i => i.StartDate).ToList();
            }
        }

        public static IList<LogbookPeriod> GetClosedLogbookPeriodsByDate(DateTime lastDate)
        {
            lock (locker)
            {
                // The same filter as above, further limited to periods whose FirstStartWork is
                // strictly before lastDate.
                return db.Table<LogbookPeriod>().Where(i => i.EndDate != null && i.FirstStartWork < lastDate && i.SyncStatus == SyncStatus.SYNCHED).OrderByDescending(i => i.StartDate).ToList();
            }
        }

        public static LogbookPeriod GetLastClosedLogbookPeriod()
        {
            lock (locker)
            {
                // Unlike the two queries above, this one has no sync-status filter, so it can
                // return an unsynched closed period.
                return db.Table<LogbookPeriod>().Where(i => i.EndDate != null).OrderByDescending(i => i.StartDate).FirstOrDefault();
            }
        }

        /// <summary>
        /// Only current revisions count; entries with a superseded timestamp are ignored. Matches
        /// are ordered by EntryTimeStamp descending.
        /// </summary>
        public static LogbookEntry GetLastFinishWorkInLogbookPeriod(string period)
        {
            // Returns null when the period has no current FINISHED_WORK entry.
            return db.Table<LogbookEntry>()
                .Where(entry => entry.EventType == EventType.FINISHED_WORK &&
                                entry.RevisionSupersededTimeStamp == null &&
                                entry.Period == period)
                .OrderByDescending(entry => entry.EntryTimeStamp).FirstOrDefault();
        }

        public static bool HasPendingPeriodData(string periodId)
        {
            lock (locker)
            {
                // Counts the period's entries whose SyncStatus differs from the integer value of
                // SYNCHED. Any such row means the period still has data to sync.
                var commandText = string.Format("SELECT COUNT(id) FROM \"{0}\" WHERE PeriodId = ? AND ({1} <> \"{2}\")",
                    typeof(LogbookEntry).Name, nameof(SyncStatus), (int)SyncStatus.SYNCHED);

                if (db.CreateCommand(commandText, periodId).ExecuteScalar<int>() == 0)
                {
                    return false;
                }

                return true;
            }
        }

        public static void DeleteLogbookPeriodData(string periodId)
        {
            lock (locker)
            {
                // Notes are removed first because their subquery finds them through the period's
                // entries, and those entries must still exist at that point. The period row goes
                // last, so no entry or note is left pointing at a deleted parent.
                PleaseDo(() =>
                {
                    db.Execute(string.Format("DELETE FROM \"{0}\" WHERE LogId IN (SELECT ID FROM \"{1}\" WHERE PeriodId = ?)",
                        typeof(LogbookNote).Name, typeof(LogbookEntry).Name), periodId);
                    db.Execute(string.Format("DELETE FROM \"{0}\" WHERE PeriodId = ?", typeof(LogbookEntry).Name), periodId);
                    db.Execute(string.Format("DELETE FROM \"{0}\" WHERE ID = ?", typeof(LogbookPeriod).Name), periodId);
                });
            }
        }

        public static void DeleteCascadeLogbookEntry(string id)
        {
            lock (locker)
            {
                // Same ordering for a single entry: its notes are deleted before the entry they
                // reference.
                PleaseDo(() =>
                {
                    db.Execute(string.Format("delete from \"{0}\" where LogId = ?", typeof(LogbookNote).Name), id);
                    db.Execute(string.Format("delete from \"{0}\" where ID = ?", typeof(LogbookEntry).Name), id);
                });
            }
        }

        public static int CountLogbookNotesByEntryId(string entryId)
        {
            lock (locker)
            {
                // The count is 0 when the entry has no notes.
                var commandText = "select count (*) from LogbookNote where logId = ?";
                return db.CreateCommand(commandText, entryId).ExecuteScalar<int>();
            }
        }

        public static int CountLogbookEntriesByPeriodId(string periodId)
        {
            lock (locker)
            {
                // Matches on the Period column, the same column the LINQ queries above use.
                var commandText = "select count (*) from LogbookEntry where Period = ?";
                return db.CreateCommand(commandText, periodId).ExecuteScalar<int>();
            }
        }
        #endregion

        #region UseCase
        public static IList<LogbookNote> GetAllLogbookNotesByEntryId(string entryId)
        {
            lock (locker)
            {
                // Returns the notes oldest first.
                return db.Table<LogbookNote>().Where(i => i.LogId == entryId).OrderBy(i => i.CreatedTimeStamp).ToList();
            }
        }

        public static IList<LogbookNote> GetElogNotesByDateRange(DateTime startDate, DateTime endDate)
        {
            lock (locker)
            {
                // The range is half-open: startDate is included and endDate is excluded, so 08:00
                // to 09:00 takes a note made at 08:00 but not one made at 09:00.
                return db.Table<LogbookNote>().Where(i => i.CreatedTimeStamp >= startDate && i.CreatedTimeStamp < endDate).OrderBy(i => i.CreatedTimeStamp).ToList();
            }
        }

        /// <summary>
        /// Calls GetLogbookEntriesByPeriodAndDateRange with the first five arguments and times the
        /// call with a Stopwatch. It then logs the elapsed time at Debug through the ILogger
        /// resolved from Mvx and returns the entries unchanged.
        /// </summary>
        [Obsolete]
        public static IList<LogbookEntry> GetLogbookEntriesByPeriodAndDateRange(string periodId, DateTime startDateParam, DateTime endDateParam, bool includeStartWorkDay, bool ascend, bool checkEndTime = false)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            IList<LogbookEntry> entries = GetLogbookEntriesByPeriodAndDateRange(periodId, startDateParam, endDateParam, includeStartWorkDay, ascend);

            sw.Stop();
            Mvx.Resolve<ILogger>().LogMessage($"TIME TAKEN in GetLogbookEntriesByPeriodAndDateRange -- {sw.Elapsed}", LogLevel.Debug);

            return entries;
        }
        #endregion
    }
}
