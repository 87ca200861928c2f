/*
 * Deletes logbook period data that has passed the retention window. The cutoff is the time
 * manager's current date and time minus DataRetentionDays, cut down to midnight. The number of
 * days is read once, when the service is built. A period is deleted only if it has ended before
 * the cutoff, is not the last closed period, is marked as synced, and has no pending data.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.NZ.Services
{
    public class LogbookPurgeService : ILogbookPurgeService
    {
        private readonly IMvxMessenger _mvxMessenger;
        private readonly IAppConfigurationManager _appConfigurationManager;
        private readonly ITimeManager _timeManager;
        private readonly ILogbookUsManager _logbookUsManager;
        /// <summary>
        /// A copy taken at construction, so later changes to the configuration do not affect this
        /// instance.
        /// </summary>
        private readonly int _dataRetentionDays;

        public LogbookPurgeService(IMvxMessenger mvxMessenger, IAppConfigurationManager appConfigurationManager, ITimeManager timerManager, ILogbookUsManager elsManager)
        {
            _mvxMessenger = mvxMessenger;
            _appConfigurationManager = appConfigurationManager;
            _timeManager = timerManager;
            _logbookUsManager = elsManager;

            _dataRetentionDays = _appConfigurationManager.DataRetentionDays;
        }

        public void PurgeOldLogbookData()
        {
            var currentTime = _timeManager.CurrentDateTime;
            var cutOffDate = currentTime.AddDays(-_dataRetentionDays);

            // Dropping the time makes the cutoff midnight. For example, day 20 at 14:00 with 15
            // days gives day 5 at 14:00, which becomes day 5 at 00:00. Periods that end at any
            // time on day 5 are therefore kept.
            var deleteDateCutoff = cutOffDate.Date;

            var logbookPeriods = GARROTODriverDatabase.GetAllItems<LogbookPeriod>();
            // The newest closed period stays, as does any period with data not yet on the server.
            var lastClosedPeriod = GARROTODriverDatabase.GetLastClosedLogbookPeriod();

            foreach (var logbookPeriod in logbookPeriods)
            {
                // Periods with no EndDate are still open and are never deleted here. When there is
                // no closed period, lastClosedPeriod?.Id is null, so this test does not hold back
                // any period.
                if (logbookPeriod.EndDate.HasValue && logbookPeriod.EndDate.Value < deleteDateCutoff
                    && logbookPeriod.Id != lastClosedPeriod?.Id
                    && logbookPeriod.SyncStatus == SyncStatus.SYNCHED
                    && !GARROTODriverDatabase.HasPendingPeriodData(logbookPeriod.Id))
                {
                    // Runs inside the loop, so each matching period is deleted as soon as it
                    // passes the checks.
                    GARROTODriverDatabase.DeleteLogbookPeriodData(logbookPeriod.Id);
                }
            }
        }
    }
}
