/*
 * Contract for one set of logbook rules. It creates work days and periods and checks rest and
 * break durations against a LogbookRuleModel. It works out the next break due, the next allowed
 * start time and the limits on manual entries, and builds the user-facing text for each case.
 * Times are DateTime values; durations are doubles, several named in seconds, with TimeSpan
 * overloads for break checks.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public interface ILogbookRulesStrategy
    {
        LogbookLabels LogbookLabels { get; }

        void CreateWorkPeriod(DateTime startWorkTime);

        /// <summary>
        /// Callers that omit isTenHourEquivalenceReset pass false.
        /// </summary>
        void CreateWorkDay(DateTime startWorkTime, string message, bool isTenHourEquivalenceReset = false);

        double GetDurationAfterLastValidBreak();

        void InitWorkPeriodData();

        /// <summary>
        /// Returns whether the rest meets the minimum and also hands back message through the out
        /// parameter, which every implementation must assign on each return path.
        /// </summary>
        bool IsMinimumRestDurationForDayOrPeriodMet(LogbookEntry restEntry, out string message, DateTime currentTime);

        bool HasWorkDayLimitPassed(DateTime time);

        bool ShowRequiredRestOnFinish();

        bool EntriesExceededMaxDays(LogbookRuleModel currentRule, LogbookPeriod currentPeriod, DateTime currentTime);

        double GetMinimumRestRequired(LogbookRuleModel currentRule, LogbookBreakType breakType);

        /// <summary>
        /// The break-duration overloads are chosen by the argument's static type, double or
        /// TimeSpan, with one TimeSpan variant also taking a break type.
        /// </summary>
        bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, double duration);

        bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, TimeSpan duration);

        bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, TimeSpan duration, LogbookBreakType breakType);

        bool HasMaxWorkAllowedReached(LogbookRuleModel currentRule, TimeSpan duration, LogbookBreakType breakType);

        double GetMaximumWorkAllowed(LogbookRuleModel currentRule, LogbookBreakType breakType);

        string GetRequiredRestDurationText(LogbookRuleModel currentRule, LogbookBreakType breakType);

        /// <summary>
        /// Takes the durations as doubles but the time left until the work-day limit as a TimeSpan,
        /// and returns a single break type.
        /// </summary>
        LogbookBreakType GetNearestBreakDue(LogbookRuleModel currentRule, LogbookEventType eventType, double durationBeforeBreak, double drivingTimeSeconds, double workDaySeconds, double workPeriodSeconds, TimeSpan workDayLimitDueTimeSpan);

        /// <summary>
        /// Takes the work-day limit result as a bool flag, where GetNearestBreakDue takes the
        /// remaining TimeSpan instead.
        /// </summary>
        LogbookBreakType GetBreakTypeRequired(LogbookRuleModel currentRule, double drivingTimeSeconds, double workDaySeconds, double workPeriodSeconds, bool isWorkDayLimitExceeded);

        DateTime GetNextAllowedStartDate(LogbookRuleModel currentRule, LogbookEntry lastEntry, DateTime currentTime, LogbookBreakType breakType);

        DateTime GetWorkDayBreakDueTime(double minWorkDayBreak, DateTime startTime);

		/// <summary>
		/// Pairs with IsManualEntryAllowed: this returns the earliest allowed start, while the
		/// other checks a chosen manualStartDate against the finish time and current time.
		/// </summary>
		DateTime GetEarliestManualStartDateForPreviousWork(LogbookRuleModel currentRule, DateTime finishWorkEntryTime);

		bool IsManualEntryAllowed(LogbookRuleModel currentRule, DateTime finishWorkEntryTime, DateTime currentTime, DateTime manualStartDate);

        string GetActionMessageText(LogbookRuleModel currentRule, LogbookEventType eventType, LogbookBreakType breakType, DateTime dueTime);

        string GetActionAlertText(LogbookRuleModel currentRule, LogbookBreakType breakType);

        string GetNextAllowedWorkMessage(LogbookRuleModel currentRule, LogbookEntry lastEntry, DateTime currentTime, LogbookBreakType breakType);

        string GetRestModeActionText(LogbookRuleModel currentRule, LogbookBreakType breakType, double restPercent, double restDuration);

        double CalculateWeekWorkDuration(IList<LogbookEntry> entries, int maxDays, DateTime currentTime);

        string GetManualLocationTextPrefix();
    }
}   
