/*
 * Detects, records and tracks driving-rule violations for the driver's logbook.
 * CheckForNewViolations runs four rule checks against the current ignition entry, and
 * SaveViolations turns each detected type into a saved violation entry with a system note via
 * AddAndSaveViolation. WorkDayViolationList holds the violation types already raised in the
 * current work day, so each check fires at most once per day. That list is rebuilt from the day's
 * entries when an EntriesHaveBeenUpdatedMessage arrives and cleared on a NewWorkDayMessage. The
 * static converters map between LogbookEntry and LogbookViolation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Base;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// Keeps per-day violation state in public properties that other code reads and writes
    /// directly. Reset, OnNewWorkDay and OnEntriesHaveBeenUpdatedMessage clear or rebuild it.
    /// </summary>
    public class LogbookViolationManager : ILogbookViolationManager
    {
        /// <summary>
        /// Services supplied by the main constructor. The parameterless constructor leaves several
        /// of these unset.
        /// </summary>
        private readonly Shared.Utils.Interfaces.ICommonFunctions _commonFunctions;
        private readonly ITimeManager _timeManager;
        private readonly ILogbookManager _logbookManager;
        private readonly ILogbookRuleManager _logbookRuleManager;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ILogbookNoteManager _logbookNoteManager;
        private readonly Cirrious.MvvmCross.Plugins.Messenger.IMvxMessenger _mvxMessenger;
        private readonly ILogbookUsManager _logbookUsManager;
        private readonly IDatabaseManager _databaseManager;
        private readonly IAppConfigurationManager _appConfigurationManager;
        private readonly IAppCenterUtils _appCenterUtils;
        private readonly IDeviceModel _deviceModel;

        /// <summary>
        /// Keeping the tokens in fields keeps the subscriptions alive, because the MvvmCross
        /// messenger holds subscribers weakly by default.
        /// </summary>
        private readonly Cirrious.MvvmCross.Plugins.Messenger.MvxSubscriptionToken _newWorkDayMessageToken;
        private readonly Cirrious.MvvmCross.Plugins.Messenger.MvxSubscriptionToken
            _entriesHaveBeenUpdatedMessageToken;

        /// <summary>
        /// The entry most recently returned by the logbook manager's save in AddAndSaveViolation.
        /// It is also the return value of that method.
        /// </summary>
        public LogbookEntry CurrentViolation { get; set; }
        public LogbookEntry WorkDayLimitViolation { get; set; }

        public LogbookEntry LastOverworkViolation { get; set; }

        public int ViolationCount { get; set; }
        /// <summary>
        /// Violation types already raised today. Each Check method skips its type when the type is
        /// already in this list, so a duplicate entry is never produced for the same day.
        /// </summary>
        public List<LogbookViolationType> WorkDayViolationList { get; set; }

        private object thislock = new object();

        public LogbookViolationManager(Shared.Utils.Interfaces.ICommonFunctions commonFunctions, ITimeManager timerManager,
            ILogbookManager logbookManager,
            ILogbookRuleManager logbookRuleManager,
            ILogbookEntryManager logbookEntryManager,
            ILogbookNoteManager logbookNoteManager,
            Cirrious.MvvmCross.Plugins.Messenger.IMvxMessenger mvxMessenger,
            ILogbookUsManager elsManager, IDatabaseManager databaseManager,
            IAppConfigurationManager appConfigurationManager,
            IAppCenterUtils insightUtils, 
            IDeviceModel deviceModel)
        {
            _commonFunctions = commonFunctions;
            _timeManager = timerManager;
            _logbookManager = logbookManager;
            _logbookRuleManager = logbookRuleManager;
            _logbookEntryManager = logbookEntryManager;
            _logbookNoteManager = logbookNoteManager;
            _mvxMessenger = mvxMessenger;
            _logbookUsManager = elsManager;
            _databaseManager = databaseManager;
            _appConfigurationManager = appConfigurationManager;
            _appCenterUtils = insightUtils;
            _deviceModel = deviceModel;
            WorkDayViolationList = new List<LogbookViolationType>();
            // Both handlers run on thread-pool threads, so the violation state can change outside
            // the caller's thread.
            _newWorkDayMessageToken =
                _mvxMessenger.SubscribeOnThreadPoolThread<NewWorkDayMessage>(OnNewWorkDay);
            _entriesHaveBeenUpdatedMessageToken =
                _mvxMessenger.SubscribeOnThreadPoolThread<EntriesHaveBeenUpdatedMessage>(
                    OnEntriesHaveBeenUpdatedMessage);
        }

        /// <summary>
        /// Rebuilds WorkDayViolationList from the logbook entry manager's DayEntries. When there
        /// are no day entries, the existing list is left as it is rather than emptied.
        /// </summary>
        private void OnEntriesHaveBeenUpdatedMessage(EntriesHaveBeenUpdatedMessage obj)
        {
            if (obj != null)
            {
                IList<LogbookEntry> entries = _logbookEntryManager.DayEntries;
                if (entries.Count > 0)
                {
                    WorkDayViolationList.Clear();
                    // The list is replaced with a new instance, so any reference taken earlier
                    // still points to the old, cleared list.
                    WorkDayViolationList = GetWorkDayViolationList(entries);
                }
            }
        }

        /// <summary>
        /// Starts a new day by forgetting the rest-limit violation and the day's raised types.
        /// LastOverworkViolation, ViolationCount and CurrentViolation survive; only Reset clears
        /// those.
        /// </summary>
        void OnNewWorkDay(NewWorkDayMessage obj)
        {
            WorkDayLimitViolation = null;
            WorkDayViolationList.Clear();
        }

        /// <summary>
        /// Resolves only six services from the MvvmCross container and subscribes to no messages.
        /// Members that use the messenger, database, configuration, reporting or device fields need
        /// the main constructor.
        /// </summary>
        public LogbookViolationManager()
        {
            _commonFunctions = Cirrious.CrossCore.Mvx.Resolve<Shared.Utils.Interfaces.ICommonFunctions>();
            _logbookManager = Cirrious.CrossCore.Mvx.Resolve<ILogbookManager>();
            _timeManager = Cirrious.CrossCore.Mvx.Resolve<ITimeManager>();
            _logbookRuleManager = Cirrious.CrossCore.Mvx.Resolve<ILogbookRuleManager>();
            _logbookEntryManager = Cirrious.CrossCore.Mvx.Resolve<ILogbookEntryManager>();
            _logbookNoteManager = Cirrious.CrossCore.Mvx.Resolve<ILogbookNoteManager>();
            WorkDayViolationList = new List<LogbookViolationType>();
        }

        /// <summary>
        /// Copies an entry into a LogbookViolation. The end time comes from the VIOLATION_ENDTIME
        /// attribute when present and falls back to the entry's own timestamp. Any depot status
        /// other than Pending maps to Success, so an entry with None becomes Success.
        /// </summary>
        public static LogbookViolation FromLogbookEntry(LogbookEntry violationEntry)
        {
            var violation = new LogbookViolation();
            violation.LogbookViolationType = StringUtil.GetAttributeValue(violationEntry.Attributes, "VIOLATION_TYPE");
            var violationEndtime = StringUtil.GetAttributeValue(violationEntry.Attributes, "VIOLATION_ENDTIME");
            violation.EntryEndTimeStamp = !string.IsNullOrEmpty(violationEndtime)
                ? (DateTime?) DateUtil.FromIso8601Format(violationEndtime)
                : violationEntry.EntryTimeStamp;
            violation.Id = violationEntry.Id;
            violation.EntryTimeStamp = violationEntry.EntryTimeStamp;
            violation.Device = violationEntry.Device;
            violation.Attributes = violationEntry.Attributes;
            violation.DepotStatus = violationEntry.DepotStatus == LogbookEntryDepotStatus.Pending
                ? LogbookViolationDepotStatus.Pending
                : LogbookViolationDepotStatus.Success;
            violation.IsPendingEntry = violationEntry.IsPendingEntry;
            violation.Order = violationEntry.Order;
            violation.OriginalEntry = violationEntry.OriginalEntry;
            violation.Period = violationEntry.Period;
            violation.RevisionEditor = violationEntry.RevisionEditor;
            violation.RevisionSupersededTimeStamp = violationEntry.RevisionSupersededTimeStamp;
            violation.RevisionType = violationEntry.RevisionType;
            violation.TimeStamp = violationEntry.TimeStamp;
            violation.Sequence = violationEntry.Sequence;
            violation.Status = violationEntry.Status;
            violation.SyncStatus = violationEntry.SyncStatus;
            violation.Notes = violationEntry.Notes;

            return violation;
        }


        /// <summary>
        /// Reverse mapping with the EventType forced to Violation. Only Success stays Success and
        /// every other status becomes Pending. For EU, the end time is written back into the
        /// attributes; a null end time is written as DateTime.MinValue.
        /// </summary>
        public static LogbookEntry FromLogbookViolation(LogbookViolation violationEntry, CountryCode countryCode)
        {
            var violation = new LogbookEntry();
            violation.Id = violationEntry.Id;
            violation.EntryTimeStamp = violationEntry.EntryTimeStamp;
            violation.Device = violationEntry.Device;
            violation.Attributes = violationEntry.Attributes;
            violation.DepotStatus = violationEntry.DepotStatus == LogbookViolationDepotStatus.Success
                ? LogbookEntryDepotStatus.Success
                : LogbookEntryDepotStatus.Pending;
            violation.IsPendingEntry = violationEntry.IsPendingEntry;
            violation.Order = violationEntry.Order;
            violation.OriginalEntry = violationEntry.OriginalEntry;
            violation.Period = violationEntry.Period;
            violation.RevisionEditor = violationEntry.RevisionEditor;
            violation.RevisionSupersededTimeStamp = violationEntry.RevisionSupersededTimeStamp;
            violation.RevisionType = violationEntry.RevisionType;
            violation.TimeStamp = violationEntry.TimeStamp;
            violation.Sequence = violationEntry.Sequence;
            violation.Status = violationEntry.Status;
            violation.SyncStatus = violationEntry.SyncStatus;
            violation.EventType = LogbookEventType.Violation;

            if (countryCode == CountryCode.EU)
                violation.Attributes = StringUtil.SetAttributeValue(violation.Attributes, "VIOLATION_ENDTIME",
                    DateUtil.ToIso8601Format(violationEntry.EntryEndTimeStamp.GetValueOrDefault()));

            return violation;
        }

        /// <summary>
        /// Reads the entry by id straight from the static GARROTODriverDatabase rather than through
        /// _databaseManager.
        /// </summary>
        public LogbookEntry GetLogbookViolationEntry(string violationEntryId)
        {
            return GARROTODriverDatabase.GetItem<LogbookEntry>(violationEntryId);
        }

        /// <summary>
        /// Marks every violation in the in-memory period list that starts at or after startTime as
        /// Deleted, versions each one, then drops them from the list. Returns how many were
        /// versioned; with none matching it returns 0 and versions nothing.
        /// </summary>
        public int InvalidateAndVersionViolationsAfterDateTime(DateTime startTime)
        {
            // ToList takes a copy, so the later RemoveAll on PeriodEntryList cannot disturb the
            // loop.
            var violationEntriesToInvalidate = _logbookEntryManager
                .PeriodEntryList
                .FindAll(t => t.EventType == LogbookEventType.Violation)
                .Where(t => t.EntryTimeStamp >= startTime)
                .ToList();
            var numberOfViolationsInvalidated = 0;
            var now = _timeManager.CurrentDateTime;
            foreach (var entryListItem in violationEntriesToInvalidate)
            {
                // Type is violation and all following entries after it are all invalidated and versioned
                entryListItem.RevisionType = RevisionType.Deleted;
                _logbookEntryManager.VersionLogbookEntry(entryListItem.Id, now, RevisionType.Deleted,
                    true);

                ++numberOfViolationsInvalidated;
            }

            // This removes every Deleted entry in the period list, including any marked Deleted
            // before this call.
            _logbookEntryManager.PeriodEntryList.RemoveAll(t => t.RevisionType == RevisionType.Deleted);

            return numberOfViolationsInvalidated;
        }


        /// <summary>
        /// Builds an unsaved system violation entry with a fresh GUID and the country-specific
        /// order hint. The caller must save it. Attributes start from an empty string, so
        /// VIOLATION_TYPE is the only key unless the type is DutyPeriod.
        /// </summary>
        public LogbookEntry CreateViolationLogbookEntry(LogbookViolationType violationType,
            DateTime violationDateTime, DateTime now)
        {
            var entry = new LogbookEntry
            {
                EventType = LogbookEventType.Violation,
                EntryTimeStamp = violationDateTime,
                TimeStamp = now,
                Device = _deviceModel.DeviceID,
                SyncStatus = SyncStatus.New,
                RevisionType = RevisionType.Add,
                EntryType = LogbookEntryType.System,
                Id = Guid.NewGuid().ToString(),
                Order = LogbookEventType.Violation.GetEventOrderHint(_appConfigurationManager.CountryCode),
                Attributes = _commonFunctions.SetAttributeValue("", "VIOLATION_TYPE",
                    LabelUtil.GetViolationTypeText(violationType))
            };
            if (violationType == LogbookViolationType.DutyPeriod)
            {
                // The rule's duty-period setting is stored alongside the type so the entry records
                // which duty limit was broken.
                entry.Attributes = _commonFunctions.SetAttributeValue(entry.Attributes, "VIOLATION_TYPE_DUTYPERIOD",
                    _logbookRuleManager.CurrentRule.DutyPeriod.ToFriendlyString());
            }

            return entry;
        }

        public LogbookEntry GetLogbookViolationEntryByPeriodAndIdentifier(LogbookPeriod period, string identifier)
        {
            return _databaseManager.GetLogbookViolationEntryByPeriodAndId<LogbookEntry>(period.Id, identifier);
        }

        
        /// <summary>
        /// Returns all violation entries in periodEntries regardless of depot or revision status.
        /// Returns an empty list whenever the entry manager has no current entry, even if
        /// violations exist.
        /// </summary>
        public IList<LogbookEntry> GetCurrentViolations(IList<LogbookEntry> periodEntries)
        {
            IList<LogbookEntry> result = new List<LogbookEntry>();
            if (_logbookEntryManager.CurrentEntry == null)
            {
                return result;
            }

            foreach (var periodEntry in periodEntries.Where(entry => entry.EventType == LogbookEventType.Violation))
            {
                result.Add(periodEntry);
            }

            return result;
        }

        /// <summary>
        /// Runs only while the current entry is an Ignition (driving) entry; otherwise, or with a
        /// null entry, it returns an empty map. Each check reports a different violation type, so
        /// the Add calls never collide on a key. The driving-limit check takes its window end from
        /// the rule manager, while the window check uses the workDayLimitDuetime argument and the
        /// time manager's clock.
        /// </summary>
        public IDictionary<LogbookViolationType, DateTime> CheckForNewViolations(
            double dutyPeriodDuration,
            double drivingWindowLeft,
            double drivingDuration,
            double durationAfterLastValidBreak,
            DateTime currentDateTime,
            DateTime workDayLimitDuetime,
            IList<LogbookEntry> dayEntries,
            List<LogbookViolationType> workDayViolationList,
            LogbookEntry currentLogbookEntry)
        {
            var violations = new Dictionary<LogbookViolationType, DateTime>();
            if (currentLogbookEntry == null) return violations;

            if (currentLogbookEntry.EventType == LogbookEventType.Ignition)
            {
                // The start of the current driving entry is the earliest time a violation is
                // placed at.
                var startTime = currentLogbookEntry.EntryTimeStamp.GetValueOrDefault();
                // The out parameters of each check overwrite this value, so it only serves as an
                // initial value.
                var violationTime = currentLogbookEntry.EntryTimeStamp.GetValueOrDefault();
                LogbookViolationType violationType;
                if (CheckForUnsatisfiedRestViolation(_logbookRuleManager.CurrentRule, durationAfterLastValidBreak,
                    startTime, currentDateTime, workDayViolationList, out violationTime, out violationType))
                {
                    violations.Add(violationType, violationTime);
                }

                if (CheckForDrivingLimitViolation(_logbookRuleManager.CurrentRule, dayEntries, drivingWindowLeft,
                    drivingDuration, startTime, _logbookRuleManager.WorkDayLimitDueTime,
                    workDayViolationList, out violationTime, out violationType))
                {
                    violations.Add(violationType, violationTime);
                }

                if (CheckForDrivingWindowLimitViolation(_logbookRuleManager.CurrentRule, drivingWindowLeft, startTime,
                        workDayLimitDuetime, workDayViolationList, _timeManager.CurrentDateTime, out violationTime,
                        out violationType))
                {
                    violations.Add(violationType, violationTime);
                }

                if (CheckForDutyPeriodViolation(_logbookRuleManager.CurrentRule, dutyPeriodDuration, startTime,
                    currentDateTime, workDayViolationList, out violationTime,
                    out violationType))
                {
                    violations.Add(violationType, violationTime);
                }
            }

            return violations;
        }
        /// <summary>
        /// Persists each detected violation through AddAndSaveViolation and then asks the entry
        /// manager for a single Update after all are saved. The returned list matches the map's
        /// enumeration order.
        /// </summary>
        public IList<LogbookEntry> SaveViolations(IDictionary<LogbookViolationType, DateTime> violations)
        {
            IList<LogbookEntry> savedEntries = new List<LogbookEntry>();
            foreach (var violation in violations)
            {
                LogbookViolationType violationType = violation.Key;
                DateTime violationTime = violation.Value;
                var entry = AddAndSaveViolation(violationTime, violationType);
                savedEntries.Add(entry);
            }

            _logbookEntryManager.Update(false);
            return savedEntries;
        }


        /// <summary>
        /// Walks the entries from newest to oldest. It returns the newest overwork violation that
        /// has STOP_WORK set to TRUE, is not FINAL, and lies before some IgnitionOff in the list.
        /// Returns null when none qualifies or the list is empty.
        /// </summary>
        public LogbookEntry GetPreviousWorkOverworkViolation(IList<LogbookEntry> entries)
        {
            LogbookEntry logbookEntry = null;
            LogbookEntry ignitionOffEntry = null;
            LogbookEntry violationEntry = null;
            var found = false;
            var ctr = entries.Count - 1;

            while (ctr >= 0 && !found)
            {
                logbookEntry = entries[ctr--];

                // Once an IgnitionOff has been seen, every older entry is eligible, because
                // ignitionOffEntry is never reset.
                if (logbookEntry.EventType == LogbookEventType.IgnitionOff)
                {
                    ignitionOffEntry = logbookEntry;
                }

                if (ignitionOffEntry != null && logbookEntry.EventType == LogbookEventType.Violation &&
                    !_commonFunctions.GetAttributeValue(logbookEntry.Attributes, "FINAL").Equals("TRUE") &&
                    _commonFunctions.GetAttributeValue(logbookEntry.Attributes, "VIOLATION_TYPE").Equals("OVERWORK") &&
                    _commonFunctions.GetAttributeValue(logbookEntry.Attributes, "STOP_WORK").Equals("TRUE"))
                {
                    violationEntry = logbookEntry;
                    found = true;
                }
            }

            if (!found)
                return null;
            return violationEntry;
        }

        /// <summary>
        /// Loads the period's violations from processDate onward (after CleanTime) and flags each
        /// one as new and depot-pending. All of them are then saved in one call.
        /// </summary>
        public void InvalidateViolationsFromDate(LogbookPeriod logbookPeriod, DateTime processDate)
        {
            var logbookViolationList =
                _databaseManager.GetLogbookViolationByPeriodAndStartDate(logbookPeriod.Id,
                    _commonFunctions.CleanTime(processDate));

            foreach (var logbookViolation in logbookViolationList)
            {
                logbookViolation.SyncStatus = SyncStatus.New;
                logbookViolation.DepotStatus = LogbookEntryDepotStatus.Pending;
            }

            _databaseManager.SaveItems(logbookViolationList);
        }

        /// <summary>
        /// Returns the first non-pending INSUFFICIENT_CONTINUOUS_REST violation in list order, or
        /// null. The argument must be a List&lt;LogbookEntry&gt; at runtime, otherwise the cast
        /// throws InvalidCastException.
        /// </summary>
        public LogbookEntry GetWorkDayLimitViolation(IList<LogbookEntry> entries)
        {
            var entryList = ((List<LogbookEntry>) entries)
                .FindAll(i => i.EventType == LogbookEventType.Violation
                              && i.DepotStatus != LogbookEntryDepotStatus.Pending &&
                              _commonFunctions.GetAttributeValue(i.Attributes, "VIOLATION_TYPE")
                                  .Equals("INSUFFICIENT_CONTINUOUS_REST"));
            if (entryList.Count > 0)
                return entryList[0];
            return null;
        }

        /// <summary>
        /// Maps each non-pending violation's VIOLATION_TYPE label to its enum value. Labels other
        /// than the four listed are skipped. Repeated labels give repeated items, because the list
        /// does not deduplicate. Same List&lt;LogbookEntry&gt; cast precondition as above.
        /// </summary>
        public List<LogbookViolationType> GetWorkDayViolationList(IList<LogbookEntry> entries)
        {
            var violations = new List<LogbookViolationType>();
            var entryList = ((List<LogbookEntry>) entries)
                .FindAll(i => i.EventType == LogbookEventType.Violation
                              && i.DepotStatus != LogbookEntryDepotStatus.Pending);

            foreach (var logbookEntry in entryList)
            {
                string violationType = _commonFunctions.GetAttributeValue(logbookEntry.Attributes, "VIOLATION_TYPE");
                if (violationType.Equals("STANDARD"))
                {
                    violations.Add(LogbookViolationType.Standard);
                }
                else if (violationType.Equals("DRIVING"))
                {
                    violations.Add(LogbookViolationType.Driving);
                }
                else if (violationType.Equals("ON_DUTY"))
                {
                    violations.Add(LogbookViolationType.WorkDay);
                }
                else if (violationType.Equals("WEEK_DUTY"))
                {
                    violations.Add(LogbookViolationType.DutyPeriod);
                }
            }

            return violations;
        }

        /// <summary>
        /// Delegates entirely to the common functions; null handling is whatever that
        /// implementation does.
        /// </summary>
        public LogbookViolationType? GetViolationTypeFromEntry(LogbookEntry entry)
        {
            return _commonFunctions.GetViolationTypeFromEntry(entry);
        }

        /// <summary>
        /// Same label mapping as GetWorkDayViolationList, keyed by type. Two non-pending entries
        /// with the same recognised label make Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<LogbookViolationType, LogbookEntry> GetViolationEntriesFromGivenEntries(
            IList<LogbookEntry> entries)
        {
            var violations = new Dictionary<LogbookViolationType, LogbookEntry>();
            var entryList = ((List<LogbookEntry>) entries)
                .FindAll(i => i.EventType == LogbookEventType.Violation
                              && i.DepotStatus != LogbookEntryDepotStatus.Pending);

            foreach (var logbookEntry in entryList)
            {
                string violationType = _commonFunctions.GetAttributeValue(logbookEntry.Attributes, "VIOLATION_TYPE");
                if (violationType.Equals("STANDARD"))
                {
                    violations.Add(LogbookViolationType.Standard, logbookEntry);
                }
                else if (violationType.Equals("DRIVING"))
                {
                    violations.Add(LogbookViolationType.Driving, logbookEntry);
                }
                else if (violationType.Equals("ON_DUTY"))
                {
                    violations.Add(LogbookViolationType.WorkDay, logbookEntry);
                }
                else if (violationType.Equals("WEEK_DUTY"))
                {
                    violations.Add(LogbookViolationType.DutyPeriod, logbookEntry);
                }
            }

            return violations;
        }


        /// <summary>
        /// Picks which active violation came first. Only overwork gives OVERWORK, only a rest-limit
        /// entry gives INSUFFICIENT_CONTINUOUS_REST, and neither gives null. When both apply,
        /// lastOverworkViolation must be non-null; OVERWORK wins only if its timestamp compares
        /// strictly earlier, so equal timestamps give INSUFFICIENT_CONTINUOUS_REST.
        /// </summary>
        public string GetFirstActiveViolationType(bool isOverworkActive, LogbookEntry lastOverworkViolation,
            LogbookEntry workDayLimitViolation)
        {
            if (isOverworkActive && workDayLimitViolation == null)
            {
                return "OVERWORK";
            }

            if (!isOverworkActive && workDayLimitViolation != null)
            {
                return "INSUFFICIENT_CONTINUOUS_REST";
            }

            if (isOverworkActive && workDayLimitViolation != null)
            {
                if (_commonFunctions.CompareDateTime(lastOverworkViolation.EntryTimeStamp.GetValueOrDefault(),
                        workDayLimitViolation.EntryTimeStamp.GetValueOrDefault()) < 0)
                {
                    return "OVERWORK";
                }
                else
                {
                    return "INSUFFICIENT_CONTINUOUS_REST";
                }
            }

            return null;
        }

        /// <summary>
        /// Clears all violation state, including the counters and flags that OnNewWorkDay keeps.
        /// </summary>
        public void Reset()
        {
            WorkDayViolationList.Clear();
            WorkDayLimitViolation = null;
            LastOverworkViolation = null;
            IsOverworkViolationActive = false;
            ViolationCount = 0;
            CurrentViolation = null;
        }

        #region VIOLATION LOGIC

        /// <summary>
        /// Set to true by every saved violation in AddAndSaveViolation; cleared only by Reset.
        /// </summary>
        public bool IsOverworkViolationActive { get; set; }

        /// <summary>
        /// Saves a violation entry for the type at violationTime, attaches the matching system note
        /// and records the type for the day. Overwork sets only a note and leaves violationText
        /// empty, so it takes the reporting branch and saves nothing. In that branch the previous
        /// CurrentViolation is returned unchanged.
        /// </summary>
        public LogbookEntry AddAndSaveViolation(DateTime violationTime, LogbookViolationType violationType)
        {
            string violationText = string.Empty;
            string violationNote = string.Empty;
            switch (violationType)
            {
                case LogbookViolationType.Standard:
                    // MinBreak is in seconds and is rendered in minutes for the note text.
                    var minutesBreak = _commonFunctions.FormatSecondsToMinutes(
                        _logbookRuleManager.CurrentRule.MinBreak, "m");
                    violationNote =
                        $"Driving not permitted as {minutesBreak} continuous rest required.";
                    violationText = LabelUtil.GetViolationTypeText(violationType);
                    break;
                case LogbookViolationType.Driving:
                    violationNote = "Driving not permitted as Driving Limit exceeded.";
                    violationText = LabelUtil.GetViolationTypeText(violationType);
                    break;
                case LogbookViolationType.WorkDay:
                    violationNote = "Driving not permitted as Driving Window closed.";
                    violationText = LabelUtil.GetViolationTypeText(violationType);
                    break;
                case LogbookViolationType.DutyPeriod:
                    violationNote = "Driving not permitted as Duty Period exceeded.";
                    violationText = LabelUtil.GetViolationTypeText(violationType);
                    break;
                case LogbookViolationType.Overwork:
                    violationNote = "Restarted violation of previous work.";
                    break;
            }

            if (!string.IsNullOrEmpty(violationText))
            {
                string attributes = StringUtil.SetAttributeValue("", "VIOLATION_TYPE", violationText);
                if (violationType == LogbookViolationType.DutyPeriod)
                {
                    attributes = StringUtil.SetAttributeValue(attributes, "VIOLATION_TYPE_DUTYPERIOD",
                        _logbookRuleManager.CurrentRule.DutyPeriod.ToFriendlyString());
                }

                // DepotStatus None, which FromLogbookEntry later maps to Success, because only
                // Pending stays pending there.
                CurrentViolation = _logbookManager.SaveLogbookEntry(_logbookEntryManager.CurrentPeriod,
                    LogbookEventType.Violation, LogbookEntryType.System,
                    LogbookEntryDepotStatus.None, violationTime, null, null, attributes);
                if (!string.IsNullOrEmpty(violationNote))
                {
                    _logbookNoteManager.SaveLogbookEntryNote(CurrentViolation.Id, violationNote,
                        LogbookNoteType.System);
                }

                // Adding the type here makes the matching Check method skip it for the rest of the
                // day.
                WorkDayViolationList.Add(violationType);
                IsOverworkViolationActive = true;
                ViolationCount++;
                if (CurrentViolation != null)
                    LastOverworkViolation = CurrentViolation;
            }
            else
            {
                // Collects the names of the calling methods as a semicolon-prefixed string, for
                // example ";AddAndSaveViolation;SaveViolations", and sends it with the type in the
                // report.
                StackFrame[] sf = new StackTrace().GetFrames();
                string stackTrace = "";
                if (sf != null)
                {
                    foreach (var stackFrame in sf)
                    {
                        stackTrace += string.Format(";{0}", stackFrame.GetMethod().Name);
                    }
                }

                Dictionary<string, string> customData = new Dictionary<string, string>
                {
                    {"violationType", violationType.GetDescription()},
                    {"stacktrace", stackTrace}
                };

                _appCenterUtils.Report(new Exception("AddAndSaveViolation has an invalid violation type"), customData);
            }

            return CurrentViolation;
        }

        /// <summary>
        /// Returns the same note texts that AddAndSaveViolation attaches, so a wording change must
        /// be made in both places. Types not listed give an empty string.
        /// </summary>
        public string GetViolationSystemNote(LogbookViolationType violationType)
        {
            string violationNote = string.Empty;
            switch (violationType)
            {
                case LogbookViolationType.Standard:
                    var minutesBreak = _commonFunctions.FormatSecondsToMinutes(
                        _logbookRuleManager.CurrentRule.MinBreak, "m");
                    violationNote =
                        $"Driving not permitted as {minutesBreak} continuous rest required.";
                    break;
                case LogbookViolationType.Driving:
                    violationNote = "Driving not permitted as Driving Limit exceeded.";
                    break;
                case LogbookViolationType.WorkDay:
                    violationNote = "Driving not permitted as Driving Window closed.";
                    break;
                case LogbookViolationType.DutyPeriod:
                    violationNote = "Driving not permitted as Duty Period exceeded.";
                    break;
                case LogbookViolationType.Overwork:
                    violationNote = "Restarted violation of previous work.";
                    break;
            }

            return violationNote;
        }

        /// <summary>
        /// This implementation always returns the Driver style.
        /// </summary>
        public ViolationMarkerStyle GetViolationMarkerStyle()
        {
            return ViolationMarkerStyle.Driver;
        }

        /// <summary>
        /// Fires once continuous work since the last valid break exceeds DurationBeforeMinBreak by
        /// at least 60 seconds, unless Standard is already raised today. The violation is placed
        /// where the limit was crossed, but no earlier than startTime. Example: limit 19800 s,
        /// durationAfterBreak 20000 s gives currentTime minus 200 s. violationType is always
        /// Standard.
        /// </summary>
        public bool CheckForUnsatisfiedRestViolation(LogbookRuleModel currentRule,
            double durationAfterBreak
            , DateTime startTime, DateTime currentTime,
            List<LogbookViolationType> workDayViolationList, out DateTime violationTime,
            out LogbookViolationType violationType)
        {
            violationTime = new DateTime(startTime.Ticks);
            bool result = false;
            if (durationAfterBreak >= (currentRule.DurationBeforeMinBreak + 60) &&
                !workDayViolationList.Contains(LogbookViolationType.Standard))
            {
                var violationStartTime = currentTime.AddSeconds(currentRule.DurationBeforeMinBreak - durationAfterBreak);
                if (_commonFunctions.CompareDateTime(startTime, violationStartTime) < 0)
                {
                    violationTime = violationStartTime;
                }

                result = true;
            }

            violationType = LogbookViolationType.Standard;
            return result;
        }

        /// <summary>
        /// Sums ignition durations from newest to oldest. When the running total reaches
        /// MaxDrivingDuration, it places violationTime inside the entry that crossed it. Example:
        /// max 3600 s, newest 2000 s, next 2400 s: the total becomes 4400 on the second entry, and
        /// violationTime is its start plus 3600−2000 = 1600 s. If the limit is never reached,
        /// violationTime stays startTime and the full total is returned.
        /// </summary>
        public double GetDrivingTimeAndViolationDateTimeForDayFromEntries(LogbookRuleModel currentRule,
            IList<LogbookEntry> dayEntries, DateTime startTime, out DateTime violationTime)
        {
            double result = 0;
            TimeSpan timeDiff = TimeSpan.Zero;
            DateTime violationBreakCalculatorTime = new DateTime(startTime.Ticks);

            var entryList = ((List<LogbookEntry>) dayEntries).FindAll(i => i.EventType == LogbookEventType.Ignition);
            LogbookEntry logbookEntry = null;

            for (var ctr = entryList.Count - 1; ctr >= 0; ctr--)
            {
                logbookEntry = entryList[ctr];
                var entryEnd = _logbookEntryManager.GetEntryEndTime(dayEntries, logbookEntry);
                timeDiff = _commonFunctions.CleanTime(entryEnd)
                    .Subtract(_commonFunctions.CleanTime(logbookEntry.EntryTimeStamp.GetValueOrDefault()));
                result = result + timeDiff.TotalSeconds;
                if (result >= currentRule.MaxDrivingDuration)
                {
                    violationBreakCalculatorTime = logbookEntry.EntryTimeStamp.GetValueOrDefault()
                        .AddSeconds(currentRule.MaxDrivingDuration - (result - timeDiff.TotalSeconds));
                    break;
                }
            }

            violationTime = violationBreakCalculatorTime;
            return result;
        }

        /// <summary>
        /// Fires once drivingTimeSeconds exceeds MaxDrivingDuration by at least 60 seconds, unless
        /// Driving is already raised today. Its time starts from the day-entry calculation above.
        /// </summary>
        public bool CheckForDrivingLimitViolation(LogbookRuleModel currentRule, IList<LogbookEntry> dayEntries,
            double workDaySeconds,
            double drivingTimeSeconds, DateTime startTime,
            DateTime drivingWindowEndTime,
            List<LogbookViolationType> workDayViolationList, out DateTime violationTime,
            out LogbookViolationType violationType)
        {
            var result = false;
            var dayDrivingTime = GetDrivingTimeAndViolationDateTimeForDayFromEntries(currentRule, dayEntries, startTime,
                out violationTime);
            
            if (!workDayViolationList.Contains(LogbookViolationType.Driving) &&
                drivingTimeSeconds >= (currentRule.MaxDrivingDuration + 60))
            {
                // When the day's own entries stay under the limit but the drive started before the
                // window end, the violation is placed at the window end instead.
                if (dayDrivingTime < currentRule.MaxDrivingDuration &&
                    _commonFunctions.CompareDateTime(startTime, drivingWindowEndTime) < 0)
                {
                    violationTime = drivingWindowEndTime;
                }

                result = true;
            }

            // The time is clamped so a violation is never dated in the future; this applies
            // whether or not the check fired.
            if (violationTime > _timeManager.CurrentDateTime)
            {
                violationTime = _timeManager.CurrentDateTime;
            }

            violationType = LogbookViolationType.Driving;
            return result;
        }

        /// <summary>
        /// Fires when no driving-window time is left (zero or negative) and WorkDay is not already
        /// raised today. The violation is placed at the window end if the drive began before it,
        /// otherwise at startTime, and is clamped to now.
        /// </summary>
        public bool CheckForDrivingWindowLimitViolation(LogbookRuleModel currentRule, double workDaySeconds,
            DateTime startTime, DateTime drivingWindowEndTime, List<LogbookViolationType> workDayViolationList,
            DateTime now, out DateTime violationTime, out LogbookViolationType violationType)
        {
            violationTime = new DateTime(startTime.Ticks);
            bool result = false;
            if (workDaySeconds <= 0 &&
                !workDayViolationList.Contains(LogbookViolationType.WorkDay))
            {
                if (_commonFunctions.CompareDateTime(startTime, drivingWindowEndTime) < 0)
                {
                    violationTime = drivingWindowEndTime;
                }

                result = true;
            }

            if (violationTime > now)
            {
                violationTime = now;
            }

            violationType = LogbookViolationType.WorkDay;
            return result;
        }

        /// <summary>
        /// Fires once work-period seconds reach MaxWorkPeriodDuration, with no grace margin, unless
        /// DutyPeriod is already raised today. Example: max 50400 s, worked 50500 s gives
        /// currentTime minus 100 s, but no earlier than startTime.
        /// </summary>
        public bool CheckForDutyPeriodViolation(LogbookRuleModel currentRule, double workPeriodSeconds,
            DateTime startTime, DateTime currentTime,
            List<LogbookViolationType> workDayViolationList, out DateTime violationTime,
            out LogbookViolationType violationType)
        {
            violationTime = new DateTime(startTime.Ticks);
            bool result = false;
            if (workPeriodSeconds >= currentRule.MaxWorkPeriodDuration &&
                !workDayViolationList.Contains(LogbookViolationType.DutyPeriod))
            {
                var violationStartTime =
                    currentTime.AddSeconds(currentRule.MaxWorkPeriodDuration - workPeriodSeconds);
                if (_commonFunctions.CompareDateTime(startTime, violationStartTime) < 0)
                {
                    violationTime = violationStartTime;
                }

                result = true;
            }

            violationType = LogbookViolationType.DutyPeriod;
            return result;
        }

        #endregion

        /// <summary>
        /// Reads the label written by CreateViolationLogbookEntry and AddAndSaveViolation.
        /// </summary>
        public string GetViolationTextAttribute(string attributes)
        {
            return _commonFunctions.GetAttributeValue(attributes, "VIOLATION_TYPE");
        }

        /// <summary>
        /// Reads the extra attribute present only on DutyPeriod violations.
        /// </summary>
        public string GetDutyPeriodViolationTextAttribute(string attributes)
        {
            return _commonFunctions.GetAttributeValue(attributes, "VIOLATION_TYPE_DUTYPERIOD");
        }
    }
}
