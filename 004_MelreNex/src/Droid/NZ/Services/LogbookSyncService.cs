using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Support.V4.Content;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.NZ.Services;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.Sync;

namespace MelreNex.Droid.NZ.Services
{
    /// <summary>
    /// Syncs the logbook with the depot on a worker: the intent action names the LogbookSyncAction
    /// (pull, push, or pull then push). The screens' sync bars animate from SyncToDepot to
    /// SyncFinished.
    /// </summary>
    [Service(Exported = false)]
    public class LogbookSyncService : IntentService
    {
        protected override void OnHandleIntent(Intent intent)
        {
            LocalBroadcastManager.GetInstance(this).SendBroadcast(new Intent(CoreConstants.SyncToDepot));
            try
            {
                var action = (LogbookSyncAction)Enum.Parse(typeof(LogbookSyncAction), intent.Action);
                if (action != LogbookSyncAction.LogbookSyncPush)
                    Mvx.Resolve<ISyncService>().SyncPullLogbookFromDepot();
                if (action != LogbookSyncAction.LogbookSyncPull)
                    Mvx.Resolve<ISyncPush>().Push();
            }
            catch (Exception ex)
            {
                Mvx.Resolve<ILogger>().LogMessage($"Logbook Sync Service ({intent.Action}) Error: {ex.Message}", LogLevel.Error, "GARROTODriver.LogbookSyncService");
            }
            finally
            {
                LocalBroadcastManager.GetInstance(this).SendBroadcast(new Intent(CoreConstants.SyncFinished));
            }
        }

        /// <summary>
        /// Pushes periods, the snapshots, entries, violations and the current driver's inspections;
        /// returns the results of the periods, entries and violations.
        /// </summary>
        public static List<PeriodSyncResult> DoSyncPush()
        {
            var logbookSyncManager = Mvx.Resolve<ILogbookSyncManager>();
            var results = new List<PeriodSyncResult>();
            results.AddRange(logbookSyncManager.SyncLogbookPeriods(null));
            logbookSyncManager.SyncLogbookSnapshot();
            results.AddRange(logbookSyncManager.SyncLogbookEntries(null));
            results.AddRange(logbookSyncManager.SyncLogbookViolations(null));

            var driver = Mvx.Resolve<IDriverManager>().CurrentDriver;
            logbookSyncManager.SyncInspectionData(driver != null ? driver.DepotId.GetValueOrDefault(-1) : -1);
            return results;
        }
    }
}
