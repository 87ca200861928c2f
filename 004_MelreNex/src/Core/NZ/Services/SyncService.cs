/*
 * Coordinates logbook synchronisation with the depot server. Incoming messages go to SyncToDepo,
 * which does not sync itself: when no sync is running, it publishes a LegacyForceStartSyncMessage
 * for a recognised option. The push path sends periods, a snapshot, entries, violations and
 * inspection data through the logbook sync manager. If any period, entry or violation result
 * fails, the affected periods are merged from the server and the push runs once more. The pull
 * path fetches the driver's period with its entries and violations and merges them into the local
 * database. Both paths set _isAlreadySyncing while they run and publish SyncCompletedMessage when
 * they finish. Both skip the server in demo mode or when offline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using MelreNex.Core.NZ.Managers;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.NZ.Services;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Http;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.NZ.Services
{
    public class SyncService : ISyncService
    {
        private readonly IMvxMessenger _mvxMessenger;
        private readonly ILogbookSyncManager _logbookSyncManager;
        private readonly IDriverManager _driverManager;
        private readonly ILogbookManager _logbookManager;
        private readonly IWebServiceManager _webServiceManager;
        private readonly ILogger _logger;
        private readonly IDeviceModel _deviceModel;
        /// <summary>
        /// The MvvmCross messenger holds subscribers weakly by default, so these tokens are kept to
        /// keep both handlers subscribed for the life of the service.
        /// </summary>
        private readonly MvxSubscriptionToken _startSyncMessageToken;
        private readonly MvxSubscriptionToken _stateHasBeenUpdatedMessageToken;

        /// <summary>
        /// Set to true at the start of the push and pull methods and cleared when they end.
        /// SyncToDepo uses it to ignore requests while a sync is in progress.
        /// </summary>
        private bool _isAlreadySyncing;
        public bool IsAlreadySyncing
        {
            get
            {
                return _isAlreadySyncing;
            }
        }

        public SyncService(IMvxMessenger mvxMessenger, ILogbookSyncManager logbookSyncManager, IDriverManager driverManager, ILogbookManager logbookManager, IWebServiceManager webServiceManager, ILogger logger, IDeviceModel deviceModel)
        {
            _mvxMessenger = mvxMessenger;
            _logbookSyncManager = logbookSyncManager;
            _driverManager = driverManager;
            _logbookManager = logbookManager;
            _webServiceManager = webServiceManager;
            _logger = logger;
            _deviceModel = deviceModel;
            // Every state update leads to a push request. StartSyncMessage, by contrast, is
            // delivered on the main thread.
            _stateHasBeenUpdatedMessageToken = _mvxMessenger.Subscribe<StateHasBeenUpdatedMessage>(OnStateUpdated);
            _isAlreadySyncing = false;
            _startSyncMessageToken = _mvxMessenger.SubscribeOnMainThread<StartSyncMessage>(OnSyncToDepo);
        }

        private void OnStateUpdated(StateHasBeenUpdatedMessage obj)
        {
            SyncToDepo("syncOptionParamPush");
        }

        private void OnSyncToDepo(StartSyncMessage obj)
        {
            SyncToDepo(obj.SyncOption);
        }

        public void SyncToDepo(string syncOption)
        {
            if (!IsAlreadySyncing)
            {
                // Any other option is ignored without notice. The comparison is exact and
                // case-sensitive.
                if (syncOption == "syncToDepot" || syncOption == "syncOptionParamPull"
                    || syncOption == "syncOptionParamPush" || syncOption == "syncOptionParamFull")
                {
                    // Only forwards the request to whatever listens for
                    // LegacyForceStartSyncMessage. The sync methods below are not called from
                    // here.
                    var forceStartSyncMessage = new LegacyForceStartSyncMessage(this)
                    {
                        SyncOption = syncOption
                    };

                    _mvxMessenger.Publish(forceStartSyncMessage);
                }
            }
        }

        public bool SyncPushLogbookToDepot(DateTime? syncToDate = null)
        {
            _isAlreadySyncing = true;
            bool result = false;

            try
            {
                _logger.LogMessage("Synchronising to DEPOT...", LogLevel.Info, "GARROTODriver.SyncService");

                // Used only for the log line below; it is empty when there is no current driver.
                string driverId = _driverManager.CurrentDriver != null ? _driverManager.CurrentDriver.DepotId.Value.ToString() : "";

                _logger.LogMessage("Driver ID: " + driverId, LogLevel.Info, "GARROTODriver.SyncService");

                // In demo mode or when offline, no network work is done, but the method still
                // returns true and publishes completion.
                if (Mvx.Resolve<IAppSettingsManager>().IsDemoModeActive == false && _deviceModel.IsOnline)
                {
                    List<PeriodSyncResult> syncPushResultList = DoSyncPush(syncToDate);

                    // Keyed by period Id, so a period that fails in several stages (periods,
                    // entries, violations) is pulled only once.
                    var periodsToPull = new Dictionary<string, LogbookPeriod>();
                    bool hasSyncFailures = false;
                    foreach (PeriodSyncResult periodResult in syncPushResultList)
                    {
                        if (!periodResult.SyncSuccess)
                        {
                            hasSyncFailures = true;

                            if (!periodsToPull.ContainsKey(periodResult.Period.Id))
                            {
                                periodsToPull.Add(periodResult.Period.Id, periodResult.Period);
                            }
                        }
                    }

                    if (hasSyncFailures)
                    {
                        // The server's state for the failed periods is merged in first, then
                        // everything is pushed again. The second push's results are not inspected,
                        // so they do not change the return value.
                        _logbookSyncManager.SyncMergePull(periodsToPull.Values);

                        DoSyncPush(syncToDate);
                    }
                }

                // Reached whenever no exception was thrown, even if some period results failed.
                result = true;
            }
            catch (Exception ex)
            {
                _logger.LogMessage("Error encountered during sync to DEPOT: " + ex.Message, LogLevel.Error, "GARROTODriver.SyncService");
                _logger.LogMessage(ex.StackTrace, LogLevel.Error, "GARROTODriver.SyncService");
                result = false;
                // Any exception makes the method return false. The finally block still publishes
                // completion, with no SyncOption set.
                _isAlreadySyncing = false;
            }
            finally
            {
                _mvxMessenger.Publish(new SyncCompletedMessage(this));
            }
            _isAlreadySyncing = false;

            return result;
        }

        private List<PeriodSyncResult> DoSyncPush(DateTime? synchToDate)
        {
            // Without a date, both filters stay null and are passed on as null.
            DeleteInvalidRecordFilter<LogbookPeriod> filterOutBadRecord = null;
            DeleteInvalidRecordFilter<LogbookEntry> filterDeleteEntries = null;

            if (synchToDate.HasValue)
            {
                filterOutBadRecord = new DeleteInvalidRecordFilter<LogbookPeriod>(period =>
                {
                    // For example, with syncToDate on day 10, a period created on day 8 that ends
                    // on day 12 makes the filter return true if it is NotSynced or PartialSynced,
                    // and false if it is SYNCHED.
                    if (period.CreatedTimeStamp.GetValueOrDefault() >= synchToDate.Value)
                    {
                        return true;
                    }
                    else if (period.EndDate.GetValueOrDefault() > synchToDate.Value
                        && (period.SyncStatus == SyncStatus.NotSynced || period.SyncStatus == SyncStatus.PartialSynced))
                    {
                        return true;
                    }

                    return false;
                });

                // Matches entries stamped at or after the date. The same filter is reused for
                // violations.
                filterDeleteEntries = new DeleteInvalidRecordFilter<LogbookEntry>(model => model.TimeStamp.GetValueOrDefault() >= synchToDate.Value);
            }

            List<PeriodSyncResult> syncPushResultList = new List<PeriodSyncResult>();
            // Periods are sent first, then the snapshot, entries, violations and inspection data.
            // Only the results for periods, entries and violations are collected; the snapshot and
            // inspection outcomes are not.
            var syncPushResult = _logbookSyncManager.SyncLogbookPeriods(filterOutBadRecord);
            syncPushResultList.AddRange(syncPushResult);
            _logbookSyncManager.SyncLogbookSnapshot();
            syncPushResult = _logbookSyncManager.SyncLogbookEntries(filterDeleteEntries);
            syncPushResultList.AddRange(syncPushResult);
            syncPushResult = _logbookSyncManager.SyncLogbookViolations(filterDeleteEntries);
            syncPushResultList.AddRange(syncPushResult);

            // -1 is used when there is no current driver or the driver has no DepotId.
            long driverID = _driverManager.CurrentDriver != null ? _driverManager.CurrentDriver.DepotId.GetValueOrDefault(-1) : -1;

            _logbookSyncManager.SyncInspectionData(driverID);

            return syncPushResultList;
        }

        /// <summary>
        /// The pull's result is discarded and only the push's result is returned. Both steps
        /// publish SyncCompletedMessage, so callers see two messages.
        /// </summary>
        public bool SyncPullPush()
        {
            SyncPullLogbookFromDepot();
            return SyncPushLogbookToDepot();
        }

        public bool SyncPullLogbookFromDepot()
        {
            _isAlreadySyncing = true;
            bool result = true;

            try
            {
                if (Mvx.Resolve<IAppSettingsManager>().IsDemoModeActive == false && _deviceModel.IsOnline)
                {
                    _logger.LogMessage("Synchronising from DEPOT...", LogLevel.Info, "GARROTODriver.SyncService");

                    LogbookPeriod driverFirstActivePeriod = null;

                    if (_driverManager.CurrentDriver != null)
                    {
                        driverFirstActivePeriod = _logbookManager.GetActiveLogbookPeriodByDriverId(_driverManager.CurrentDriver.DepotId.Value) as LogbookPeriod;
                    }

                    WebServiceResultDataModel<LogbookPeriod> pullLogbookResult;
                    // If a local active period exists, the server period is looked up by driver
                    // and that period's start date. Otherwise the server's active period for the
                    // driver is requested.
                    if (driverFirstActivePeriod != null)
                    {
                        pullLogbookResult = _webServiceManager.GetRemoteLogbookPeriodByDriverAndDate(_driverManager.CurrentDriver.DepotId.Value, driverFirstActivePeriod.StartDate.Value);
                    }
                    else
                    {
                        pullLogbookResult = _logbookManager.GetRemoteActiveLogbookPeriod(_driverManager.CurrentDriver.DepotId.Value);
                    }

                    if (pullLogbookResult.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.Success
                        && pullLogbookResult.Data != null)
                    {
                        var entriesForPeriodResult = _logbookManager.GetRemoteLogbookEntriesForPeriod(pullLogbookResult.Data);
                        var violationsForPeriodResult = _logbookManager.GetRemoteLogbookViolationsForPeriod(pullLogbookResult.Data);

                        // Entries and violations must both come back successfully before anything
                        // is merged. If either fails, the method returns false and nothing is
                        // merged.
                        result = entriesForPeriodResult.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.Success &&
                            violationsForPeriodResult.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.Success;

                        if (result)
                        {
                            _logbookSyncManager.MergeAllIntoInternalDB(pullLogbookResult.Data, entriesForPeriodResult.DataSet,
                                violationsForPeriodResult.DataSet, driverFirstActivePeriod);
                        }
                    }
                    else
                    {
                        // A response with null Data counts as success, meaning there is nothing to
                        // pull. Only a non-success status that still carries data returns false.
                        if (pullLogbookResult.Data == null)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }

                    }
                }
            }
            catch (Exception)
            {
                // The exception is swallowed without logging, unlike in the push path.
                result = false;
                _isAlreadySyncing = false;
            }
            finally
            {
                // The pull's completion message is tagged "syncOptionParamPush"; the push path
                // publishes its message without an option.
                SyncCompletedMessage message = new SyncCompletedMessage(this)
                {
                    SyncOption = "syncOptionParamPush"
                };

                _mvxMessenger.Publish(message);
            }

            _isAlreadySyncing = false;
            return result;
        }
    }
}
