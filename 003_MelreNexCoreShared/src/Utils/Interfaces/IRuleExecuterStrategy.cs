using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Utils.Interfaces
{
    /// <summary>
    /// Replays a period under the work-time rules and opens and closes work periods
    /// (RuleExecuterStrategy).
    /// </summary>
    public interface IRuleExecuterStrategy
    {
        IList<LogbookEntry> GetViolations(IList<LogbookEntry> periodEntries, DateTime currentDateTime);
        IEnumerable<LogbookEntry> SimulatePeriod(DateTime now, IEnumerable<LogbookEntry> periodEntries);
        double CalculateLastConsecutiveRestDuration(IList<LogbookEntry> periodEntries, DateTime now, out bool isOffOnly, bool includeOffOnly = false);
        double CalculateDrivingHours(IList<LogbookEntry> entries, LogbookEntry nextEntry, double deductDrivingSeconds = 0);
        double CalculateWeekWorkDuration(IList<LogbookEntry> entries, LogbookEntry nextEntry, int maxDays, DateTime currentTime);
        double CalculateWorkHours(IList<LogbookEntry> entries, LogbookEntry nextEntry, bool includeInvalidRest = false);
        void CreateWorkPeriod(DateTime startWorkTime);
        void FinalizeExistingPeriod(bool startOwnTransaction);
        bool IsMinimumRestDurationForDayOrPeriodMet(LogbookEntry restEntry, out string message, DateTime currentTime);
        bool EntriesExceededMaxDays(LogbookRuleModel currentRule, LogbookPeriod currentPeriod, DateTime currentTime);
        double GetMinimumRestRequired(LogbookRuleModel currentRule, LogbookBreakType breakType);
        bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, double duration);
        bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, TimeSpan duration);
        bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, TimeSpan duration, LogbookBreakType breakType);
        bool HasMaxWorkAllowedReached(LogbookRuleModel currentRule, TimeSpan duration, LogbookBreakType breakType);
        double GetMaximumWorkAllowed(LogbookRuleModel currentRule, LogbookBreakType breakType);
        string GetRequiredRestDurationText(LogbookRuleModel currentRule, LogbookBreakType breakType);
        LogbookBreakType GetNearestBreakDue(LogbookRuleModel currentRule, LogbookEventType eventType, double durationBeforeBreak, double drivingTimeSeconds, double workDaySeconds, double workPeriodSeconds, TimeSpan workDayLimitDueTimeSpan);
        LogbookBreakType GetBreakTypeRequired(LogbookRuleModel currentRule, double drivingTimeSeconds, double workDaySeconds, double workPeriodSeconds, bool isWorkDayLimitExceeded);
        DateTime GetNextAllowedStartDate(LogbookRuleModel currentRule, LogbookEntry lastEntry, DateTime currentTime, LogbookBreakType breakType);
        DateTime GetEarliestManualStartDateForPreviousWork(LogbookRuleModel currentRule, DateTime finishWorkEntryTime);
        string GetActionMessageText(LogbookRuleModel currentRule, LogbookEventType eventType, LogbookBreakType breakType, DateTime dueTime);
        string GetActionAlertText(LogbookRuleModel currentRule, LogbookBreakType breakType);
        string GetNextAllowedWorkMessage(LogbookRuleModel currentRule, LogbookEntry lastEntry, DateTime currentTime, LogbookBreakType breakType);
        string GetRestModeActionText(LogbookRuleModel currentRule, LogbookBreakType breakType, double restPercent, double restDuration);
    }
}
