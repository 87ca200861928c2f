/*
 * Applies a set of driver logbook rules. It opens work periods and work days, rebuilds driver
 * state from stored entries, and works out which rest or break is due next and how long it must
 * be. Every method reads or writes one shared LogbookDriverState, and the thresholds in its
 * CurrentRule are handled as seconds (they are compared with TotalSeconds and added with
 * AddSeconds). CreateWorkPeriod must run before CreateWorkDay, because CreateWorkDay writes into
 * CurrentPeriod. InitWorkPeriodData restores the same state from storage. Several members return
 * fixed values such as false, 0 or an empty string.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Cirrious.CrossCore;
using Android.Content;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Models;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.RuleExecuter;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public class LogbookRulesStrategyNZ : ILogbookRulesStrategy
    {
        /// <summary>
        /// Used to build the labels and to load the localised strings for the rest messages.
        /// </summary>
        private Context context;
        /// <summary>
        /// Mutable state shared with the rest of the logbook screens; most methods here update it
        /// in place.
        /// </summary>
        private LogbookDriverState driverState;
        private LogbookLabels logbookLabels;
        private readonly IAssociationManager _associationManager;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly IDriverManager _driverManager;
        /// <summary>
        /// Minimum number of whole days, counted from TimeSpan.Days, between the cleaned manual
        /// start date and the current time before IsManualEntryAllowed permits an entry.
        /// </summary>
        public const int DAYS_TO_ALLOW_MANUAL_ENTRIES = 1;

        /// <summary>
        /// Takes the driver state from Main.Current and resolves every manager from the Mvx
        /// container, so those registrations must exist before construction.
        /// </summary>
        public LogbookRulesStrategyNZ(Context context)
        {
            this.context = context;
            this.driverState = Main.Current.DriverState;
            this.logbookLabels = new LogbookLabelsNZ(context);
            this._associationManager = Mvx.Resolve<IAssociationManager>();
            this._commonFunctions = Mvx.Resolve<ICommonFunctions>();
            this._logbookEntryManager = Mvx.Resolve<ILogbookEntryManager>();
            this._driverManager = Mvx.Resolve<IDriverManager>();
        }

        /// <summary>
        /// Same as the default constructor, but the caller supplies the driver state.
        /// </summary>
        public LogbookRulesStrategyNZ(Context context, LogbookDriverState driverState)
        {
            this.context = context;
            this.driverState = driverState;
            this.logbookLabels = new LogbookLabelsNZ(context);
            this._associationManager = Mvx.Resolve<IAssociationManager>();
            this._commonFunctions = Mvx.Resolve<ICommonFunctions>();
            this._logbookEntryManager = Mvx.Resolve<ILogbookEntryManager>();
            this._driverManager = Mvx.Resolve<IDriverManager>();
        }

        /// <summary>
        /// All managers are injected here, but other methods still resolve ILogbookManager and
        /// other services from Mvx at call time.
        /// </summary>
        public LogbookRulesStrategyNZ(Context context, LogbookDriverState driverState,
            IAssociationManager associationManager, ICommonFunctions commonFunctions, ILogbookEntryManager logbookEntryManager, IDriverManager driverManager)
        {
            this.context = context;
            this.driverState = driverState;
            this.logbookLabels = new LogbookLabelsNZ(context);
            this._associationManager = associationManager;
            this._commonFunctions = commonFunctions;
            this._logbookEntryManager = logbookEntryManager;
            this._driverManager = driverManager;
        }

        public LogbookLabels LogbookLabels
        {
            get { return this.logbookLabels; }
        }

        /// <summary>
        /// Finalises any existing period first, then requires that the store reports no active
        /// period before saving a new one. DepotId.Value throws if the current driver has no depot
        /// id.
        /// </summary>
        public void CreateWorkPeriod(DateTime startWorkTime)
        {
            var ruleExecuterStrategy = Mvx.Resolve<IRuleExecuterStrategy>();
            ruleExecuterStrategy.FinalizeExistingPeriod(true);

            // Should be no active period as previous one was finalized
            var activePeriod = Mvx.Resolve<ILogbookManager>().GetActiveLogbookPeriodByDriverId(_driverManager.CurrentDriver.DepotId.Value);
            if (activePeriod == null)
            {
                // The "as" cast leaves CurrentPeriod null if the saved object is not a
                // LogbookPeriod; ResetPeriodData then clears the per-period figures for the fresh
                // period.
                driverState.CurrentPeriod = Mvx.Resolve<ILogbookManager>().SaveLogbookPeriod(startWorkTime, _driverManager.CurrentDriver.DepotId.Value) as LogbookPeriod;
                driverState.ResetPeriodData();
            }
            else
            {
                // Reached when the active period is still present after finalising, so no second
                // active period is created.
                throw new InvalidOperationException("An existing active period was not finalised properly.");
            }
        }

        /// <summary>
        /// Needs CurrentPeriod to be set already. When the period has no entries yet, this start
        /// becomes the period's FirstStartWork and is persisted before the day entry is saved.
        /// </summary>
        public void CreateWorkDay(DateTime startWorkTime, string message, bool isTenHourEquivalenceReset = false)
        {
            if (driverState.PeriodEntryList.Count == 0)
            {
                driverState.CurrentPeriod.FirstStartWork = startWorkTime;
                Mvx.Resolve<ILogbookManager>().UpdateLogbookPeriod(driverState.CurrentPeriod, true);
            }

            // The saved entry is also appended to the in-memory list, so later duration
            // calculations see it without reloading the period.
            driverState.LastStartWorkDayEntry = Mvx.Resolve<ILogbookManager>().SaveLogbookEntry(driverState.CurrentPeriod, LogbookEventType.StartWorkDay, LogbookEntryType.StartWorkDay, LogbookEntryDepotStatus.None, startWorkTime, null, null, null);
            driverState.PeriodEntryList.Add(driverState.LastStartWorkDayEntry);
            Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.LastStartWorkDayEntry.Id, message, LogbookNoteType.User);

            // Example: with a start of 06:00 and a MinBreakAfterDay of 36000 seconds, the due time
            // is 06:00 + 24 h − 10 h = 20:00 on the same day, after CleanTime has been applied to
            // the start.
            driverState.WorkDayLimitDueTime = GetWorkDayBreakDueTime(driverState.CurrentRule.MinBreakAfterDay, startWorkTime);
            // Clearing the violation lets HasWorkDayLimitPassed report the limit again for the new
            // day.
            driverState.WorkDayLimitViolation = null;

            driverState.WorkDayDuration = 0;
        }

        /// <summary>
        /// Also refreshes WorkDayDuration and WorkPeriodDuration on the driver state as a side
        /// effect. The return value is the work counted after the last valid rest in the current
        /// day, in the units that CalculateWorkHours returns.
        /// </summary>
        public double GetDurationAfterLastValidBreak()
        {
            IList<LogbookEntry> workdayEntryList = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntriesFromPeriodEntries(driverState.PeriodEntryList);
            driverState.WorkDayDuration = Mvx.Resolve<ILogbookManager>().CalculateWorkHours(workdayEntryList, false);
            driverState.WorkPeriodDuration = Mvx.Resolve<ILogbookManager>().CalculateWorkHours(driverState.PeriodEntryList, false);
            IList<LogbookEntry> afterLastValidBreakEntryList = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntriesAfterLastValidRest(workdayEntryList, false);
            double duration = Mvx.Resolve<ILogbookManager>().CalculateWorkHours(afterLastValidBreakEntryList, false);

            return duration;
        }

        /// <summary>
        /// Rebuilds driver state from storage. With no active period it returns early, leaving
        /// CurrentPeriod null and the other state fields as they were.
        /// </summary>
        public void InitWorkPeriodData()
        {
            _logbookEntryManager.CurrentDriverPeriods = Mvx.Resolve<ILogbookManager>().GetLogbookPeriodsIdByDriverId(_driverManager.CurrentDriver.DepotId.Value);
            driverState.CurrentPeriod = Mvx.Resolve<ILogbookManager>().GetActiveLogbookPeriodByDriverId(_driverManager.CurrentDriver.DepotId.Value) as LogbookPeriod;
            if (driverState.CurrentPeriod == null)
            {
                return;
            }

            driverState.LastStartWorkDayEntry = Mvx.Resolve<ILogbookManager>().GetLastWorkDayStartWork(driverState.CurrentPeriod);
            if (driverState.LastStartWorkDayEntry != null)
            {
                // A missing timestamp falls back to default(DateTime). If no start-work entry
                // exists, WorkDayLimitDueTime keeps its earlier value.
                driverState.WorkDayLimitDueTime = GetWorkDayBreakDueTime(driverState.CurrentRule.MinBreakAfterDay, driverState.LastStartWorkDayEntry.EntryTimeStamp.GetValueOrDefault());
            }

            // The period entries must be loaded before GetDurationAfterLastValidBreak, which reads
            // PeriodEntryList.
            driverState.PeriodEntryList = _logbookEntryManager.GetLogbookEntriesByPeriod(driverState.CurrentPeriod, true);
            var workDayEntryList = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntriesFromPeriodEntries(driverState.PeriodEntryList);
            var lastBreakEntry = Mvx.Resolve<ILogbookManager>().GetLastValidLogbookEntry(workDayEntryList, true);
            if (lastBreakEntry != null)
            {
                // This call updates WorkDayDuration and WorkPeriodDuration, so the arguments
                // passed on the next line already hold the recalculated values.
                double afterLastBreakDurtion = GetDurationAfterLastValidBreak();
                driverState.NextNearestBreakType = GetNearestBreakDue(driverState.CurrentRule, lastBreakEntry.EventType, afterLastBreakDurtion, driverState.DrivingDuration, driverState.WorkDayDuration, driverState.WorkPeriodDuration,
                    driverState.WorkDayLimitDueTime.Subtract(_logbookEntryManager.GetEntryEndTime(lastBreakEntry)));
            }
            // Violations are counted whether or not a last break was found.
            driverState.ViolationCount = Mvx.Resolve<ILogbookManager>().CountLogbookViolations(driverState.PeriodEntryList);
        }

        /// <summary>
        /// Checks the longer period rest first, so when both thresholds are met the next-shift
        /// message is chosen. Example: with thresholds of 86400 and 36000 seconds, 40000 elapsed
        /// seconds gives the next-day message and true, while 30000 seconds gives false and a null
        /// message.
        /// </summary>
        public bool IsMinimumRestDurationForDayOrPeriodMet(LogbookEntry restEntry, out string message, DateTime currentTime)
        {
            DateTime currentLocalTime = _commonFunctions.CleanTime(currentTime);
            DateTime lastEntryLocalTime = _commonFunctions.CleanTime(restEntry.EntryTimeStamp.GetValueOrDefault());
            TimeSpan difference = currentLocalTime.Subtract(lastEntryLocalTime);
            double differenceInSeconds = difference.TotalSeconds;
            message = null;
            // currentLocalTime is reused here to hold the rest entry's own local time, which is
            // the time the message shows.
            currentLocalTime = Mvx.Resolve<ITimeManager>().ToLocalDateTime(restEntry.EntryTimeStamp).GetValueOrDefault();
            var formattedTime = currentLocalTime.ToString(LocalisedDateFormats.GetDateTimeFormat());
            if (differenceInSeconds >= driverState.CurrentRule.MinBreakAfterPeriod)
            {
                message = string.Format(context.GetString(Resource.String.timenz_next_shift), formattedTime);
                return true;
            }
            else if (differenceInSeconds >= driverState.CurrentRule.MinBreakAfterDay)
            {
                message = string.Format(context.GetString(Resource.String.timenz_next_day), formattedTime);
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only while no violation is recorded for the day, the due time is a valid date and
        /// the given time is later than it. Once WorkDayLimitViolation is set, this returns false.
        /// </summary>
        public bool HasWorkDayLimitPassed(DateTime time)
        {
            return driverState.WorkDayLimitViolation == null && _commonFunctions.ValidDate(driverState.WorkDayLimitDueTime) && _commonFunctions.CompareDateTime(time, driverState.WorkDayLimitDueTime) > 0;
        }

        public bool ShowRequiredRestOnFinish()
        {
            return true;
        }

        public bool EntriesExceededMaxDays(LogbookRuleModel currentRule, LogbookPeriod currentPeriod, DateTime currentTime)
        {
            return false;
        }

        /// <summary>
        /// The driving break uses MinBreak. The day-limit and end-of-day types share the day rest.
        /// Any other type needs 0 seconds.
        /// </summary>
        public double GetMinimumRestRequired(LogbookRuleModel currentRule, LogbookBreakType breakType)
        {
            switch (breakType)
            {
                case LogbookBreakType.MinBreakAfterMinutesDriven:
                    return currentRule.MinBreak;
                case LogbookBreakType.MaxDayDuration:
                case LogbookBreakType.DueByEndOfCurrentDay:
                    return currentRule.MinBreakAfterDay;
                case LogbookBreakType.MaxPeriodDuration:
                    return currentRule.MinBreakAfterPeriod;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The double overload expects seconds, matching the TimeSpan overload below. Both compare
        /// only against MinBreak, whatever break is in progress.
        /// </summary>
        public bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, double duration)
        {
            return duration >= currentRule.MinBreak;
        }

        public bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, TimeSpan duration)
        {
            return duration.TotalSeconds >= currentRule.MinBreak;
        }

        /// <summary>
        /// The limit comes from GetMinimumRestRequired for the given break type instead of always
        /// using MinBreak.
        /// Unknown types map to 0, so any duration meets them.
        /// </summary>
        public bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, TimeSpan duration, LogbookBreakType breakType)
        {
            return duration.TotalSeconds >= GetMinimumRestRequired(currentRule, breakType);
        }

        /// <summary>
        /// Reached at equality. Because unknown break types map to 0, any non-negative duration
        /// counts as reached for them.
        /// </summary>
        public bool HasMaxWorkAllowedReached(LogbookRuleModel currentRule, TimeSpan duration, LogbookBreakType breakType)
        {
            return duration.TotalSeconds >= GetMaximumWorkAllowed(currentRule, breakType);
        }

        /// <summary>
        /// The driving break is limited by DurationBeforeMinBreak. DueByEndOfCurrentDay and unknown
        /// types fall to 0.
        /// </summary>
        public double GetMaximumWorkAllowed(LogbookRuleModel currentRule, LogbookBreakType breakType)
        {
            switch (breakType)
            {
                case LogbookBreakType.MaxDayDuration:
                    return currentRule.MaxWorkDayDuration;
                case LogbookBreakType.MaxPeriodDuration:
                    return currentRule.MaxWorkPeriodDuration;
                case LogbookBreakType.MinBreakAfterMinutesDriven:
                    return currentRule.DurationBeforeMinBreak;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The driving break is formatted in minutes and the day and period rests in hours.
        /// Unmatched types give an empty string.
        /// </summary>
        public string GetRequiredRestDurationText(LogbookRuleModel currentRule, LogbookBreakType breakType)
        {
            switch (breakType)
            {
                case LogbookBreakType.MaxPeriodDuration:
                    return _commonFunctions.FormatSecondsToHours(currentRule.MinBreakAfterPeriod, " HR");
                case LogbookBreakType.MaxDayDuration:
                case LogbookBreakType.DueByEndOfCurrentDay:
                    return _commonFunctions.FormatSecondsToHours(currentRule.MinBreakAfterDay, " HR");
                case LogbookBreakType.MinBreakAfterMinutesDriven:
                    return _commonFunctions.FormatSecondsToMinutes(currentRule.MinBreak, " MIN");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Works out the seconds left before each of four limits, clamps negatives to 0, sorts them
        /// ascending and returns the type with the least time left. Ties among the smallest values
        /// go to the lowest enum number. Example: if the day and period limits both have 0 seconds
        /// left, whichever of those two has the lower numeric value is returned.
        /// </summary>
        public LogbookBreakType GetNearestBreakDue(LogbookRuleModel currentRule, LogbookEventType eventType,
            double durationBeforeBreak, double drivingTimeSeconds, double workDaySeconds, double workPeriodSeconds, TimeSpan workDayLimitDueTimeSpan)
        {
            double workDayDueTimeLeft = currentRule.MaxWorkDayDuration - workDaySeconds;
            double workPeriodDueTimeLeft = currentRule.MaxWorkPeriodDuration - workPeriodSeconds;
            double durationBeforeMinBreakLeft = currentRule.DurationBeforeMinBreak - durationBeforeBreak;
            double workDayLimitDueTimeLeft = workDayLimitDueTimeSpan.TotalSeconds;

            workDayDueTimeLeft = workDayDueTimeLeft < 0 ? 0 : workDayDueTimeLeft;
            workPeriodDueTimeLeft = workPeriodDueTimeLeft < 0 ? 0 : workPeriodDueTimeLeft;
            durationBeforeMinBreakLeft = durationBeforeMinBreakLeft < 0 ? 0 : durationBeforeMinBreakLeft;
            workDayLimitDueTimeLeft = workDayLimitDueTimeLeft < 0 ? 0 : workDayLimitDueTimeLeft;

            var entryTimeLeftToDue = new Dictionary<LogbookBreakType, double>();
            entryTimeLeftToDue.Add(LogbookBreakType.MaxPeriodDuration, workPeriodDueTimeLeft);
            entryTimeLeftToDue.Add(LogbookBreakType.MaxDayDuration, workDayDueTimeLeft);
            entryTimeLeftToDue.Add(LogbookBreakType.DueByEndOfCurrentDay, workDayLimitDueTimeLeft);
            entryTimeLeftToDue.Add(LogbookBreakType.MinBreakAfterMinutesDriven, durationBeforeMinBreakLeft);
            // OrderBy is stable, so tied values keep insertion order. Being deferred, the query is
            // re-sorted on each ElementAt call.
            var timeLeftToDue = entryTimeLeftToDue.OrderBy(x => x.Value);
            var minTimeLeftToDue = timeLeftToDue.ElementAt(0);
            int count = 0;
            // The dictionary always holds four entries, so element 0 exists. The loop walks
            // forward only while the next value equals the minimum, swapping in a tied entry with
            // a lower enum number.
            do
            {
                var compareEntry = timeLeftToDue.ElementAt(count);
                if ((int)(compareEntry.Key) < (int)minTimeLeftToDue.Key) { minTimeLeftToDue = compareEntry; }
                count++;
                if (count >= timeLeftToDue.Count()) break;
            } while (timeLeftToDue.ElementAt(count).Value == minTimeLeftToDue.Value);

            return minTimeLeftToDue.Key;
        }

        /// <summary>
        /// Checks are in priority order (period, then day, then the end-of-day limit) and use
        /// strict greater-than, so a total exactly at the maximum does not trigger. With nothing
        /// exceeded, the driving break is returned.
        /// </summary>
        public LogbookBreakType GetBreakTypeRequired(LogbookRuleModel currentRule,
            double drivingTimeSeconds, double workDaySeconds, double workPeriodSeconds, bool isWorkDayLimitExceeded)
        {
            if (workPeriodSeconds > currentRule.MaxWorkPeriodDuration)
            {
                return LogbookBreakType.MaxPeriodDuration;
            }
            if (workDaySeconds > currentRule.MaxWorkDayDuration)
            {
                return LogbookBreakType.MaxDayDuration;
            }
            if (isWorkDayLimitExceeded)
            {
                return LogbookBreakType.DueByEndOfCurrentDay;
            }
            return LogbookBreakType.MinBreakAfterMinutesDriven;
        }

        /// <summary>
        /// Period and day rests are added to the end time of the last entry. Any other break type
        /// allows a start at currentTime.
        /// </summary>
        public DateTime GetNextAllowedStartDate(LogbookRuleModel currentRule, LogbookEntry lastEntry,
            DateTime currentTime, LogbookBreakType breakType)
        {
            var endTime = _logbookEntryManager.GetEntryEndTime(lastEntry);
            if (breakType == LogbookBreakType.MaxPeriodDuration)
            {
                return endTime.AddSeconds(currentRule.MinBreakAfterPeriod);
            }
            if (breakType == LogbookBreakType.MaxDayDuration || breakType == LogbookBreakType.DueByEndOfCurrentDay)
            {
                return endTime.AddSeconds(currentRule.MinBreakAfterDay);
            }
            return currentTime;
        }

        /// <summary>
        /// Gives the point 24 hours after the cleaned start, less the minimum day break in seconds;
        /// see the worked example in CreateWorkDay.
        /// </summary>
        public DateTime GetWorkDayBreakDueTime(double minWorkDayBreak, DateTime startTime)
        {
            var time = _commonFunctions.CleanTime(startTime);
            time = time.AddHours(24);
            return time.AddSeconds(-minWorkDayBreak);
        }

        /// <summary>
        /// The earliest manual start is the finish time plus the full period rest.
        /// </summary>
        public DateTime GetEarliestManualStartDateForPreviousWork(LogbookRuleModel currentRule, DateTime finishWorkEntryTime)
        {
            return finishWorkEntryTime.AddSeconds(currentRule.MinBreakAfterPeriod);
        }

        /// <summary>
        /// A driver barred from manual entries is still allowed when the DriverEditLogbook module
        /// is available.
        /// </summary>
        public bool IsManualEntryAllowed(LogbookRuleModel currentRule, DateTime finishWorkEntryTime, DateTime currentTime, DateTime manualStartDate)
        {
            bool canSuperEdit = _associationManager.AvailableModules.Contains(ApplicationModule.DriverEditLogbook);
            if (_driverManager.CurrentDriver.DisAllowManualEntries && !canSuperEdit)
            {
                return false;
            }

            // TimeSpan.Days counts whole days only, so a 23-hour gap gives 0 and false. A manual
            // start after the current time gives a negative span and also false.
            var difference = _commonFunctions.CleanTime(currentTime).Subtract(_commonFunctions.CleanTime(manualStartDate));
            return difference.Days >= DAYS_TO_ALLOW_MANUAL_ENTRIES;
        }

        public string GetActionMessageText(LogbookRuleModel currentRule, LogbookEventType eventType, LogbookBreakType breakType, DateTime dueTime)
        {
            return string.Empty;
        }

        public string GetActionAlertText(LogbookRuleModel currentRule, LogbookBreakType breakType)
        {
            return string.Empty;
        }

        public string GetNextAllowedWorkMessage(LogbookRuleModel currentRule, LogbookEntry lastEntry, DateTime currentTime, LogbookBreakType breakType)
        {
            return string.Empty;
        }

        public string GetRestModeActionText(LogbookRuleModel currentRule, LogbookBreakType breakType, double restPercent, double restDuration)
        {
            return string.Empty;
        }

        /// <summary>
        /// Always returns 0, whatever entries are passed.
        /// </summary>
        public double CalculateWeekWorkDuration(IList<LogbookEntry> entries, int maxDays, DateTime currentTime)
        {
            return 0;
        }

        /// <summary>
        /// Both outputs are set to null and false is returned, so callers never see a rest
        /// equivalence from this set of rules.
        /// </summary>
        public bool IsRestEquivelance(IList<LastConsecutiveRestDurationResult> previousEntries, out DateTime? endTime, out LogbookEntry entry)
        {

            endTime = null;
            entry = null;
            return false;
        }

        public string GetManualLocationTextPrefix()
        {
            return "";
        }
    }
}
