/*
 * Static queries and deletes on the shared SQLite connection for comparison rows, messages,
 * application errors and drivers. Each method holds a lock on the shared locker while it queries,
 * so calls from different threads run one at a time.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using MelreNex.Core.NZ.Repository.SQLite;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;

namespace MelreNex.Core.NZ.Repository
{
    public partial class GARROTODriverDatabase : SQLiteConnection
    {
        public static int GetTotalComparisonRowCount()
        {
            // Loads every comparison row into a list before counting.
            lock (locker) { return db.Table<RuleEngineComparison>().ToList().Count(); }
        }

        public static void ClearComparisonTable()
        {
            lock (locker) {
                db.Table<RuleEngineComparison>();
                DeleteAllRows<RuleEngineComparison>();
            }
        }

        public static T GetMessageByDepotID<T>(int id) where T : IMessageModel, new()
        {
            // Returns the default of T when no row has that depot message ID.
            lock (locker) { return db.Table<T>().FirstOrDefault(x => x.DepotMessageID == id); }
        }

        public static T GetMessageByLocalDeviceID<T>(int id) where T : MessageModel, new()
        {
            lock (locker) { return db.Table<T>().FirstOrDefault(x => x.ID == id); }
        }

        public static IList<MessageModel> GetMessagesByStatus(MessageStatus status)
        {
            lock (locker)
            {
                // Status is compared as an integer. The retry limit is inclusive: with a limit of
                // 3, a message tried 3 times is still returned, but one tried 4 times is not.
                return db.Table<MessageModel>().Where(i => (int)i.Status == (int)status && i.AttemptsAtUpdatingServer <= CoreConstants.MaxUpdateRetries).ToList();
            }
        }

        public static IList<MessageModel> GetMessagesForStatusUpdate()
        {
            lock (locker)
            {
                // Returns messages flagged for a server status update, using the same inclusive
                // retry limit.
                return db.Table<MessageModel>().Where(i => i.UpdateServerStatus && i.AttemptsAtUpdatingServer <= CoreConstants.MaxUpdateRetries).ToList();
            }
        }

        public static IList<ApplicationErrorModel> GetUnsentApplicationErrors()
        {
            lock (locker)
            {
                return db.Table<ApplicationErrorModel>().Where(i => i.SentToServer == false).ToList();
            }
        }

        public static int GetDriverCountForDevice()
        {
            // Counts distinct DepotId values, not driver rows. For example, drivers with DepotIds
            // 5, 5 and 7 give 2.
            lock (locker) { return db.Table<DriverModel>().Select(x => x.DepotId).Distinct().Count(); }
        }
    }
}
