using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Interfaces;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// Holds the active duty-hour rule and decides when a driver may start a new day or duty
    /// period; rule rows are keyed by country and optionally by driver licence number.
    /// </summary>
    public class LogbookRuleManager : ILogbookRuleManager
    {
        public const int DAYS_TO_ALLOW_MANUAL_ENTRIES = 1;

        private readonly IMvxMessenger _mvxMessenger;
        private readonly ITimeManager _timeManager;
        private readonly ILogger _logger;
        private readonly MvxSubscriptionToken _countersHaveBeenUpdatedMessageToken;

        public DateTime WorkDayLimitDueTime { get; set; }
        public LogbookRuleModel CurrentRule { get; set; }

        public bool ShouldAllowDutyPeriodToggle { get; set; }
        public bool ShouldPromptForDutyPeriodChange { get; set; }

        public LogbookRuleManager(IMvxMessenger mvxMessenger, ITimeManager timeManager, ILogger logger)
        {
            _mvxMessenger = mvxMessenger;
            _timeManager = timeManager;
            _logger = logger;

            // The handler runs on a thread pool thread, so ShouldAllowDutyPeriodToggle can change
            // while UI code is reading it. The token is kept in a field because a messenger
            // subscription lasts only as long as its token is held.
            _countersHaveBeenUpdatedMessageToken = _mvxMessenger.SubscribeOnThreadPoolThread<CountersHaveBeenUpdatedMessage>(OnCounterUpdated);
        }

      

        #region Counters
        private void OnCounterUpdated(CountersHaveBeenUpdatedMessage obj)
        {
            if (obj != null)
            {
                // CurrentRule is passed through as it is; if no rule has been loaded yet and the
                // entry is a rest or manual event, ShouldAllowDutyPeriodChange dereferences null
                // inside the thread pool callback.
                ShouldAllowDutyPeriodToggle = ShouldAllowDutyPeriodChange(obj.CurrentEntry, obj.RestDuration, obj.IsRestOffOnly, CurrentRule);
            }
        }
        #endregion

        public LogbookRuleModel GetLogbookRuleByCountry(CountryCode countryCode)
        {
            return GARROTODriverDatabase.GetLogbookRuleByCountry < LogbookRuleModel>(countryCode.AsString ());
        }

        public LogbookRuleModel GetLogbookRuleByCountryAndDriver(CountryCode countryCode, string driverLicenseNo = null)
        {
            return GARROTODriverDatabase.GetLogbookRuleByCountryAndDriver < LogbookRuleModel>(countryCode.AsString (), driverLicenseNo);

        }

        public IList<LogbookRuleModel> GetAllLocalElogRules()
        {
            return new List<LogbookRuleModel>(GARROTODriverDatabase.GetAllItems<LogbookRuleModel>().OrderBy(i => i.UpdatedTimeStamp));
        }

        public int CountElogRules()
        {
            return GARROTODriverDatabase.CountItemsInTable<LogbookRuleModel>();
        }

        /// <summary>
        /// A null entry allows the change. For a rest or manual entry, the period threshold applies
        /// only when isOffOnly is set; otherwise the day threshold applies. With the first-run
        /// defaults, 36000 s (10 h) of mixed rest qualifies, and 122400 s (34 h) of off-only rest
        /// also qualifies.
        /// </summary>
        public bool ShouldAllowDutyPeriodChange(LogbookEntry currentEntry, double restDuration, bool isOffOnly, LogbookRuleModel currentRule)
        {
            var allowDutyPeriodChange = false;

            // Case where CurrentEntry is null due to loading lazily from DB
            if (currentEntry != null)
            {
                // Any event type that is neither rest nor manual leaves the result false, however
                // long the rest duration is.
                if (currentEntry.EventType.IsRest() || currentEntry.EventType == LogbookEventType.Manual)
                {
                    // Check if rest (or manual) duration is greater than break after period
                    if (restDuration >= currentRule.MinBreakAfterPeriod && isOffOnly)
                    {
                        allowDutyPeriodChange = true;
                    }
                    else if (restDuration >= currentRule.MinBreakAfterDay)
                    {
                        allowDutyPeriodChange = true;
                    }
                }
            }
            else
            {
                // An entry that is still unset is treated as permission to change, so the toggle
                // is not blocked before the entry loads.
                allowDutyPeriodChange = true;
            }

            return allowDutyPeriodChange;
        }

        /// <summary>
        /// Deletes the logbook rules all.
        /// </summary>
        public void DeleteLogbookRulesAll()
        {
            GARROTODriverDatabase.DeleteAllRows<LogbookRuleModel>();
        }

        /// <summary>
        /// Saves the logbook entry rule.
        /// </summary>
        /// <returns>The logbook entry rule.</returns>
        /// <param name="country">Country.</param>
        /// <param name="dayHours">Day hours.</param>
        /// <param name="periodHours">Period hours.</param>
        /// <param name="hoursBeforeBreak">Hours before break.</param>
        /// <param name="minBreak">Minimum break.</param>
        /// <param name="minBreakAfterDay">Minimum break after day rolls over.</param>
        /// <param name="minBreakAfterPeriod">Minimum break after period is reached.</param>
        /// <param name="sbRequirement">sb requirement.</param>
        /// <param name="restRequirement">rest requirement.</param>
        public int SaveLogbookEntryRule(string country, double dayHours, double periodHours, double hoursBeforeBreak, double minBreak, double minBreakAfterDay, double minBreakAfterPeriod, double sbRequirement, double restRequirement)
        {
            // This lookup is by country only, so it can pick up and overwrite a row that also
            // carries a driver licence number; the DriverLicenseNo field itself is left untouched.
            var rule = GARROTODriverDatabase.GetLogbookRuleByCountry < LogbookRuleModel>(country) ?? new LogbookRuleModel();

            rule = UpdateLogbookRuleModel(rule, country, dayHours, periodHours, hoursBeforeBreak, minBreak, minBreakAfterDay, minBreakAfterPeriod, sbRequirement, restRequirement);

            return GARROTODriverDatabase.SaveItem(rule);
        }

        /// <summary>
        /// Saves the logbook entry rule.
        /// </summary>
        /// <returns>The logbook entry rule.</returns>
        /// <param name="country">Country.</param>
        /// <param name="workDays">Work days.</param>
        /// <param name="driveHours">Drive hours.</param>
        /// <param name="dayHours">Day hours.</param>
        /// <param name="periodHours">Period hours.</param>
        /// <param name="hoursBeforeBreak">Hours before break.</param>
        /// <param name="minBreak">Minimum break.</param>
        /// <param name="minBreakAfterDay">Minimum break after day rolls over.</param>
        /// <param name="minBreakAfterPeriod">Minimum break after period is reached.</param>
        /// <param name="driverLicenseNo"></param>
        public int SaveLogbookEntryRule(string country, int workDays, double driveHours, double dayHours, double periodHours, double hoursBeforeBreak, double minBreak, double minBreakAfterDay, double minBreakAfterPeriod, double sbRequirement, double restRequirement, string driverLicenseNo = null)
        {
            // A null licence number looks up the country-wide row, which means this overload can
            // overwrite the shared rule as well as a per-driver one.
            var rule = GARROTODriverDatabase.GetLogbookRuleByCountryAndDriver < LogbookRuleModel> (country, driverLicenseNo) ?? new LogbookRuleModel();

            rule = UpdateLogbookRuleModel(rule, country, dayHours, periodHours, hoursBeforeBreak, minBreak, minBreakAfterDay, minBreakAfterPeriod, sbRequirement, restRequirement);

            // These three fields are set after UpdateLogbookRuleModel because that helper does not
            // touch them. The country-only overload therefore leaves any existing values in place.
            rule.MaxPeriodDays = workDays;
            rule.MaxDrivingDuration = driveHours;
            rule.DriverLicenseNo = driverLicenseNo;

            return GARROTODriverDatabase.SaveItem(rule);
        }

        /// <summary>
        /// Updates the logbook rule model.
        /// </summary>
        /// <returns>The logbook rule model.</returns>
        /// <param name="rule">Rule.</param>
        /// <param name="country">Country.</param>
        /// <param name="dayHours">Day hours.</param>
        /// <param name="periodHours">Period hours.</param>
        /// <param name="hoursBeforeBreak">Hours before break.</param>
        /// <param name="minBreak">Minimum break.</param>
        /// <param name="minBreakAfterDay">Minimum break after day rolls over.</param>
        /// <param name="minBreakAfterPeriod">Minimum break after period is reached.</param>
        LogbookRuleModel UpdateLogbookRuleModel(LogbookRuleModel rule, string country, double dayHours, double periodHours, double hoursBeforeBreak, double minBreak, double minBreakAfterDay, double minBreakAfterPeriod, double sbRequirement, double restRequirement)
        {
            rule.Country = country;
            rule.MaxWorkDayDuration = dayHours;
            rule.MaxWorkPeriodDuration = periodHours;
            rule.DurationBeforeMinBreak = hoursBeforeBreak;
            rule.MinBreak = minBreak;
            rule.MinBreakAfterDay = minBreakAfterDay;
            rule.MinBreakAfterPeriod = minBreakAfterPeriod;
            // The timestamp is the sort key for GetAllLocalElogRules, so every save moves this
            // rule to the end of that list.
            rule.UpdatedTimeStamp = _timeManager.CurrentDateTime;
            rule.SplitSleeperBirthSbRequirmenet = sbRequirement;
            rule.SplitSleeperBirthRestRequirmenet = restRequirement;
            return rule;
        }

        /// <summary>
        /// Checks if the current line of activity in the logbook is
        /// the beginning of a new duty period.
        /// </summary>
        /// <returns>Boolean for if it marks the beginning of a duty period</returns>
        public bool IsNewPeriod(LogbookEventType eventType, double restDuration)
        {
            // Both conditions must hold: the event must be a finish-work event and the rest must
            // reach MinBreakAfterPeriod. Throws if CurrentRule is unset.
            return eventType.IsFinishWork() && restDuration >= CurrentRule.MinBreakAfterPeriod;
        }

        /// <summary>
        /// Checks if the current line of activity in the logbook is
        /// the beginning of a new day. A new day starts once the driver
        /// has taken a break of at least the minimum break after a day.
        /// </summary>
        /// <returns><c>true</c>, if new day has started, <c>false</c> otherwise.</returns>
        public bool IsNewDay(LogbookEventType eventType, double restDuration)
        {
            // The event type is not checked, so any event preceded by enough rest starts a new
            // day. Throws if CurrentRule is unset.
            return restDuration >= CurrentRule.MinBreakAfterDay;
        }

        /// <summary>
        /// Update device and MVM logbook rules and counters for current driver based on logic to determine the applicable logbook rule and duty period
        /// 1. Save logbook rule for driver to local database based on certain criteria
        /// 2. Get logbook rule for driver from local database based on driver
        /// 3. Get the latest duty period for the driver in the local database
        /// 4. Publish a new StartSyncMessage
        /// 5. Get the current logbook rule for driver from local database (for comparison against START_SYNC_MESSAGE)
        /// </summary>
        /// <param name="isFirstRun"></param>
        /// <param name="maxWorkPeriodDuration"></param>
        /// <param name="maxPeriodDays"></param>
        /// <param name="currentLogbookRuleModel"></param>
        public bool UpdateDutyPeriod(bool isFirstRun, double maxWorkPeriodDuration, int maxPeriodDays, LogbookRuleModel currentLogbookRuleModel)
        {
            var logbookEntryManager = Mvx.Resolve<ILogbookEntryManager>();
            var commonFunctions = Mvx.Resolve<ICommonFunctions>();
            var logger = Mvx.Resolve<ILogger>();
            var timeManager = Mvx.Resolve<ITimeManager>();
            var messenger = Mvx.Resolve<IMvxMessenger>();
            var logbookNoteManager = Mvx.Resolve<ILogbookNoteManager>();
            var driverManager = Mvx.Resolve<IDriverManager>();
            var logbookRuleManager = Mvx.Resolve<ILogbookRuleManager>();
            var localLogbookRuleManager = Mvx.Resolve<ILogbookRuleManager>();
            var appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
            var logbookManager = Mvx.Resolve<ILogbookManager>();

            try
            {
                if (isFirstRun)
                {
                    // On first run the arguments passed in are replaced by fixed defaults, all in
                    // seconds. maxWorkPeriodDuration and maxPeriodDays are then taken from those
                    // defaults as well.
                    currentLogbookRuleModel = new LogbookRuleModel();
                    currentLogbookRuleModel.Country = "US";

                    // United States Drivers
                    currentLogbookRuleModel.MaxPeriodDays = 8;
                    currentLogbookRuleModel.MaxDrivingDuration = 39600;     // 11 hours

                    currentLogbookRuleModel.MinBreak = 1800;                // 0.5 hrs
                    currentLogbookRuleModel.MinBreakAfterDay = 36000;       // 10 hrs
                    currentLogbookRuleModel.MinBreakAfterPeriod = 122400;   // 34 hrs

                    currentLogbookRuleModel.MaxWorkDayDuration = 50400;     // 14 hours
                    currentLogbookRuleModel.MaxWorkPeriodDuration = 252000; // 70 hours
                    currentLogbookRuleModel.DurationBeforeMinBreak = 28800; // 8 hours

                    // 8 * 60 * 60 = 28800 s and 2 * 60 * 60 = 7200 s, the same units as the
                    // literal values above.
                    currentLogbookRuleModel.SplitSleeperBirthSbRequirmenet = 8 * 60 * 60; // 8 hours
                    currentLogbookRuleModel.SplitSleeperBirthRestRequirmenet = 2 * 60 * 60; // 2 hours

                    maxWorkPeriodDuration = currentLogbookRuleModel.MaxWorkPeriodDuration;
                    maxPeriodDays = currentLogbookRuleModel.MaxPeriodDays;
                }

                // The rule is saved under currentLogbookRuleModel.Country but read back under
                // appConfigurationManager.CountryCode. If those differ, the read-back returns a
                // different row from the one just saved.
                logbookRuleManager.SaveLogbookEntryRule(
                    currentLogbookRuleModel.Country,
                    maxPeriodDays,
                    currentLogbookRuleModel.MaxDrivingDuration,
                    currentLogbookRuleModel.MaxWorkDayDuration,
                    maxWorkPeriodDuration,
                    currentLogbookRuleModel.DurationBeforeMinBreak,
                    currentLogbookRuleModel.MinBreak,
                    currentLogbookRuleModel.MinBreakAfterDay,
                    currentLogbookRuleModel.MinBreakAfterPeriod,
                    currentLogbookRuleModel.SplitSleeperBirthSbRequirmenet,
                    currentLogbookRuleModel.SplitSleeperBirthRestRequirmenet,
                    driverManager.CurrentDriver.LicenseNo);

                currentLogbookRuleModel = logbookRuleManager.GetLogbookRuleByCountryAndDriver(appConfigurationManager.CountryCode, driverManager.CurrentDriver.LicenseNo);
                // DepotId.Value throws when DepotId is null; the catch block turns that into a
                // false return.
                logbookEntryManager.CurrentPeriod = logbookManager.GetActiveLogbookPeriodByDriverId(driverManager.CurrentDriver.DepotId.Value) as LogbookPeriod;

                // The rule and the period are stored before publishing, so handlers of
                // StartSyncMessage read the values saved here.
                messenger.Publish(new StartSyncMessage(this)); // MVM

                // This sets CurrentRule on the instance resolved from the container, which may not
                // be this instance. The prompt flag is cleared only after everything above has
                // succeeded.
                localLogbookRuleManager.CurrentRule = localLogbookRuleManager.GetLogbookRuleByCountryAndDriver(appConfigurationManager.CountryCode, driverManager.CurrentDriver.LicenseNo);
                ShouldPromptForDutyPeriodChange = false;

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing current driver, is logged and reported as
                // false, so callers must check the return value.
                logger.LogMessage(@"Error while executing ChangeDutyPeriodTask: " + ex.Message, LogLevel.Error, "ChangeDutyPeriodTask");
                return false;
            }
        }
    }
}
