/*
 * Exposes the device's SQLite database through static helpers over one shared connection, opened
 * lazily at DatabaseLocation. Each helper here that touches the connection holds the one static
 * lock, so calls from different threads run one at a time. The lock is re-entrant on a thread,
 * which lets work passed to PleaseDo call SaveItem and the other helpers. Opening a connection
 * creates the tables for the listed model types. Saves choose update or insert by the item's key
 * kind, and logbook queries select by period, event type, revision and depot status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelreNex.Core.NZ.Repository.SQLite;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository;
using MelreNex.Core.Shared.Repository.Attributes;

namespace MelreNex.Core.NZ.Repository
{
    /// <summary>
    /// The app's one database: a static connection in the device's files folder, guarded by one lock.
    /// </summary>
    public partial class GARROTODriverDatabase : SQLiteConnection
    {
        /// <summary>
        /// C#'s lock is re-entrant, so a helper called while the same thread already holds it, as
        /// inside PleaseDo, does not block.
        /// </summary>
        static readonly object locker = new object();
        /// <summary>
        /// Null until db first opens it, and again after DatabaseLocation is set.
        /// </summary>
        static GARROTODriverDatabase connection;
        static string databaseLocation;

        /// <summary>
        /// A model missing here gets no table created when the connection opens or on upgrade.
        /// </summary>
        static readonly Type[] TableTypes =
        {
            typeof(MessageModel), typeof(QuickMessageModel), typeof(AssociationModel), typeof(DeviceActivationModel),
            typeof(LogbookPeriod), typeof(LogbookEntry), typeof(LogbookNote), typeof(LogbookRuleModel),
            typeof(DriverModel), typeof(VehicleModel), typeof(AppSettingsModel), typeof(LogbookSnapshotModel),
            typeof(LogbookSnapshotActivityModel), typeof(LogbookSnapshotNoteModel), typeof(DriverSettingsModel),
            typeof(InspectionDetails), typeof(InspectionItem), typeof(RuleEngineComparison), typeof(ApplicationErrorModel)
        };

        /// <summary>
        /// Each new connection, including one reopened after a location change, creates the listed
        /// tables.
        /// </summary>
        public GARROTODriverDatabase(string path) : base(path)
        {
            CreateModelTables(TableTypes);
        }

        /// <summary>
        /// The database file; a test may point it elsewhere, which closes the open connection.
        /// </summary>
        public static string DatabaseLocation
        {
            // With no override the path is rebuilt on each read; setting null returns to this
            // default.
            get { return databaseLocation ?? Path.Combine(StandIn.DeviceState.EnsureDataFolder(), "GARROTODriver.db3"); }
            set
            {
                // Closing under the lock keeps other helpers off the old connection; the next use
                // opens one at the new path.
                lock (locker)
                {
                    connection?.Close();
                    connection = null;
                    databaseLocation = value;
                }
            }
        }

        static GARROTODriverDatabase db
        {
            get
            {
                lock (locker)
                {
                    // Creating inside the lock means threads racing on first use open only one
                    // connection.
                    return connection ?? (connection = new GARROTODriverDatabase(DatabaseLocation));
                }
            }
        }

        /// <summary>
        /// Creates missing tables and adds missing columns.
        /// </summary>
        public static void UpgradeDbIfNeeded()
        {
            lock (locker)
            {
                db.CreateModelTables(TableTypes);
            }
        }

        public static void PleaseDo(InTransaction work)
        {
            lock (locker)
            {
                // The work runs on this thread while the lock is held, so other threads wait for
                // the whole transaction.
                db.RunInTransaction(() => work());
            }
        }

        /// <summary>
        /// Begin, commit and rollback are separate calls that each hold the lock only for
        /// themselves; the caller pairs them.
        /// </summary>
        public static void StartTransaction()
        {
            lock (locker) { db.BeginTransaction(); }
        }

        public static void CommitTransaction()
        {
            lock (locker) { db.Commit(); }
        }

        public static void RollbackTransaction()
        {
            lock (locker) { db.Rollback(); }
        }

        public static T GetItem<T>(string id) where T : IBaseUuidModel, new()
        {
            lock (locker) { return db.Find<T>(id); }
        }

        public static T GetItem<T>(int id) where T : IBaseAutoIncrementModel, new()
        {
            lock (locker) { return db.Find<T>(id); }
        }

        public static IEnumerable<T> GetAllItems<T>() where T : IBaseModel, new()
        {
            // ToList runs the query while the lock is held, not later when the caller enumerates.
            lock (locker) { return db.Table<T>().ToList(); }
        }

        /// <summary>
        /// A new record gets a generated id and, where its [Sequence] is unset (below 1), the next sequence number.
        /// </summary>
        public static string SaveItem(IBaseUuidModel item)
        {
            lock (locker)
            {
                // An empty Id means new. Otherwise an update touching no row means the record is
                // not stored yet, and it is inserted under its given Id.
                if (string.IsNullOrEmpty(item.Id) || db.Update(item) == 0)
                {
                    if (string.IsNullOrEmpty(item.Id))
                    {
                        item.Id = Guid.NewGuid().ToString();
                    }
                    // Sequence numbers are set only on insert, never on update.
                    SetSequence(item);
                    db.Insert(item);
                }
                return item.Id;
            }
        }

        public static int SaveItem(IBaseAutoIncrementModel item)
        {
            lock (locker)
            {
                // ID 0 means new, and an ID whose update touches no row is inserted as well. The
                // returned ID is read after Insert, which sets an auto-increment key on the item.
                if (item.ID == 0 || db.Update(item) == 0)
                {
                    db.Insert(item);
                }
                return item.ID;
            }
        }

        public static void SaveItem(IBaseModel item)
        {
            // A model implementing both key interfaces takes the uuid path, which is checked
            // first.
            if (item is IBaseUuidModel uuidModel)
            {
                SaveItem(uuidModel);
            }
            else if (item is IBaseAutoIncrementModel autoIncrementModel)
            {
                SaveItem(autoIncrementModel);
            }
            else
            {
                // Models with neither key kind are inserted or replaced by their primary key.
                lock (locker) { db.InsertOrReplace(item); }
            }
        }

        public static void SaveItems<T>(IEnumerable<T> items, bool startOwnTransaction = true) where T : IBaseModel
        {
            if (startOwnTransaction)
            {
                // With true, the whole batch runs in one PleaseDo transaction by recursing with
                // false; pass false when already inside a transaction so the items join it.
                PleaseDo(() => SaveItems(items, false));
                return;
            }

            // The items are copied to a list first, so the source is enumerated only once.
            foreach (var item in items.ToList())
            {
                SaveItem(item);
            }
        }

        public static void DeleteItem<T>(object id) where T : IBaseModel
        {
            lock (locker) { db.Delete<T>(id); }
        }

        static void SetSequence(object item)
        {
            // Only the first property marked [Sequence] is used, inherited marks included.
            var sequence = item.GetType().GetProperties().FirstOrDefault(p => p.IsDefined(typeof(SequenceAttribute), true));
            // Zero, negative and null values count as unset, since Convert.ToInt64 turns null into
            // 0. Example: if GetLastSequence returns 41, the item gets 42.
            if (sequence != null && Convert.ToInt64(sequence.GetValue(item)) < 1)
            {
                sequence.SetValue(item, GetLastSequence(item, item.GetType()) + 1);
            }
        }

        #region Logbook Entry
        public static LogbookEntry GetLastLogbookEntry()
        {
            lock (locker)
            {
                // Newest by timestamp across all periods, including superseded and removed
                // entries.
                return db.Table<LogbookEntry>().OrderByDescending(i => i.EntryTimeStamp).FirstOrDefault();
            }
        }

        /// <summary>
        /// The earliest current entry of the driver's periods that changes the driver's state.
        /// </summary>
        public static LogbookEntry GetFirstLogbookStateChangeEntry(List<string> driverPeriods)
        {
            lock (locker)
            {
                // Superseded entries are skipped, but removed ones are not; the period list is
                // matched inside the query.
                return db.Table<LogbookEntry>()
                         .Where(i => driverPeriods.Contains(i.Period) && i.RevisionSupersededTimeStamp == null
                                     && (i.EventType == LogbookEventType.StartWorkDay || i.EventType == LogbookEventType.Work || i.EventType == LogbookEventType.Drive
                                         || i.EventType == LogbookEventType.Rest || i.EventType == LogbookEventType.FinishWork))
                         .OrderBy(i => i.EntryTimeStamp)
                         .FirstOrDefault();
            }
        }

        public static IList<LogbookEntry> GetRemovedLogbookEntriesForPeriod(string periodId, bool ascending)
        {
            lock (locker)
            {
                // Removed entries of any revision, superseded ones included.
                return Sort(db.Table<LogbookEntry>().Where(i => i.Period == periodId && i.DepotStatus == LogbookEntryDepotStatus.Removed), ascending);
            }
        }

        public static IList<LogbookEntry> GetRemovedLogbookEntries(bool ascending)
        {
            lock (locker)
            {
                return Sort(db.Table<LogbookEntry>().Where(i => i.DepotStatus == LogbookEntryDepotStatus.Removed), ascending);
            }
        }

        /// <summary>
        /// Current, not removed entries of the period from startDate (inclusive), newest first.
        /// </summary>
        public static IList<LogbookEntry> GetLogbookEntriesByPeriodAndStartDate(string periodId, DateTime startDate)
        {
            var startDateParam = new DateTime?(startDate);
            lock (locker)
            {
                return Sort(db.Table<LogbookEntry>().Where(i => i.Period == periodId && i.EntryTimeStamp >= startDateParam
                                                             && i.RevisionSupersededTimeStamp == null && i.DepotStatus != LogbookEntryDepotStatus.Removed), false);
            }
        }

        public static IList<LogbookEntry> GetLogbookEntriesByPeriodAndDateRange(string periodId, DateTime startDateParam, DateTime endDateParam, bool includeStartWorkDay, bool ascend)
        {
            DateTime? startDate = startDateParam, endDate = endDateParam;
            lock (locker)
            {
                // Both dates are inclusive. Tag and Filter entries are always left out, and
                // StartWorkDay entries only when includeStartWorkDay is false.
                return Sort(db.Table<LogbookEntry>().Where(i => i.Period == periodId && i.EntryTimeStamp >= startDate && i.EntryTimeStamp <= endDate
                                                             && (includeStartWorkDay || i.EventType != LogbookEventType.StartWorkDay)
                                                             && i.EventType != LogbookEventType.Tag && i.EventType != LogbookEventType.Filter
                                                             && i.DepotStatus != LogbookEntryDepotStatus.Removed && i.RevisionSupersededTimeStamp == null), ascend);
            }
        }

        /// <summary>
        /// Current certified entries of the driver's periods from fromDate (inclusive).
        /// </summary>
        public static IList<LogbookEntry> GetLogbookCertifiedEntriesPeriodToGivenDate(DateTime fromDate, bool ascending, List<string> driverPeriods)
        {
            var fromDateParam = new DateTime?(fromDate);
            lock (locker)
            {
                return Sort(db.Table<LogbookEntry>().Where(i => driverPeriods.Contains(i.Period) && i.EventType == LogbookEventType.Certified
                                                             && i.EntryTimeStamp >= fromDateParam && i.RevisionSupersededTimeStamp == null), ascending);
            }
        }

        public static LogbookEntry GetLastLogbookStartWorkByPeriod(string periodId)
        {
            return GetLastCurrentEntryOfType(periodId, LogbookEventType.StartWorkDay);
        }

        public static LogbookEntry GetLastLogbookFinishWorkByPeriod(string periodId)
        {
            return GetLastCurrentEntryOfType(periodId, LogbookEventType.FinishWork);
        }

        static LogbookEntry GetLastCurrentEntryOfType(string periodId, LogbookEventType eventType)
        {
            lock (locker)
            {
                // Newest by timestamp, with ties broken by the higher Order.
                return db.Table<LogbookEntry>()
                         .Where(i => i.Period == periodId && i.EventType == eventType && i.RevisionSupersededTimeStamp == null
                                     && i.DepotStatus != LogbookEntryDepotStatus.Removed)
                         .OrderByDescending(i => i.EntryTimeStamp)
                         .ThenByDescending(i => i.Order)
                         .FirstOrDefault();
            }
        }

        static IList<LogbookEntry> Sort(global::SQLite.TableQuery<LogbookEntry> query, bool ascending)
        {
            // Order breaks ties between entries with the same timestamp, and ToList runs the query
            // inside the caller's lock.
            return (ascending ? query.OrderBy(i => i.EntryTimeStamp).ThenBy(i => i.Order)
                              : query.OrderByDescending(i => i.EntryTimeStamp).ThenByDescending(i => i.Order)).ToList();
        }
        #endregion
    }
}
