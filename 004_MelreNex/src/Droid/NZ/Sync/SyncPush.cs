/*
 * Implements the push that the events push job service resolves and runs. It reads the current
 * driver for logging and gives up in demo mode or offline. It then drives LogbookSyncService and
 * the logbook sync manager's merge pull.
 */
using System.Linq;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Services;
using Driver.Core;

namespace MelreNex.Droid.NZ.Sync
{
    /// <summary>
    /// Pushes logbook periods to the depot. A failed period is merge-pulled once, and then the push
    /// runs a second time, whose outcome is the result.
    /// </summary>
    public class SyncPush : ISyncPush
    {
        private readonly ILogger _logger;
        private readonly IDeviceModel _deviceModel;

        public SyncPush(ILogger logger, IDeviceModel deviceModel)
        {
            _logger = logger;
            _deviceModel = deviceModel;
        }

        public bool Push()
        {
            _logger.LogMessage("Synchronising to DEPOT...", LogLevel.Information, "GARROTODriver.LogbookSyncService");
            var driverManager = Mvx.Resolve<Core.Shared.Managers.Interfaces.IDriverManager>();
            // An empty string when no driver is set; the ID is used only in the log line.
            var driverId = driverManager.CurrentDriver != null ? driverManager.CurrentDriver.DepotId.Value.ToString() : "";
            _logger.LogMessage("Driver ID: " + driverId, LogLevel.Information, "GARROTODriver.LogbookSyncService");

            // Returns false when nothing was attempted or the retried push still fails.
            if (Mvx.Resolve<Core.Shared.Managers.Interfaces.IAppSettingsManager>().IsDemoModeActive || !_deviceModel.IsOnline)
            {
                return false;
            }

            var syncResult = LogbookSyncService.DoSyncPush();

            // Keyed by period ID, so a period returned as failed more than once is passed to the
            // merge pull only once.
            var periodsToFix = new System.Collections.Generic.Dictionary<string, Core.Shared.Models.LogbookPeriod>();
            bool retry = false;
            foreach (var period in syncResult)
            {
                if (!period.SyncSuccess)
                {
                    retry = true;
                    if (!periodsToFix.ContainsKey(period.Period.Id))
                    {
                        periodsToFix.Add(period.Period.Id, period.Period);
                    }
                }
            }

            if (retry)
            {
                Mvx.Resolve<Core.Shared.Managers.Interfaces.ILogbookSyncManager>().SyncMergePull(periodsToFix.Values);
                // The retry is all-or-nothing: a single failed period makes Push return false,
                // while an empty second result returns true.
                return LogbookSyncService.DoSyncPush().All(period => period.SyncSuccess);
            }

            // Reached when the first push had no failed period, including when it returned no
            // periods.
            return true;
        }
    }
}
