using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.ViewModels.Model;
using System;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    /// <summary>
    /// Overwork and rest-insufficiency violation handling. CheckForOverworkViolation signals that
    /// there is no violation by returning DateTime.MaxValue, so callers must compare against that
    /// value and not against null.
    /// </summary>
    public interface ILogbookViolationNzManager
    {

        /// <summary>
        /// Calculate the Rest time after the violation and update the violation end time
        /// </summary>
        LogbookEntry UpdateLogbookViolationEndTime(string entryId, DateTime endTime);

        /// <summary>
        /// Gives the time at which the violation in the given entry ends.
        /// </summary>
        DateTime GetViolationEndDateTimeFromEntry(LogbookEntry entry);

        /// <summary>
        /// Rest time taken after the violation, from the given entries.
        /// UpdateLogbookViolationEndTime uses this value to set the end time.
        /// </summary>
        double GetRestDurationAfterViolation(List<LogbookEntry> entries, LogbookEntry violation);

        /// <summary>
        /// Gets the last unsatisfied overwork violation which is active, given the collection of entries.
        /// The entries need to be sorted in descending manner, so the first one in the entries will be the latest entry.
        /// Every other overworks are satisfied in other entries are ignored.
        /// </summary>
        LogbookEntry GetActiveOverworkViolation(IList<LogbookEntry> entries);

        /// <summary>
        /// Counts the number of logbook violations.
        /// </summary>
        /// <param name="entries">The collection of entries.</param>
        /// <returns>A count of the current number of logbook violations.</returns>
        int CountLogbookViolations(IList<LogbookEntry> entries);

        /// <summary>
        /// Saves the logbook violation. If it already has a violation with the same period id & identifier, it invalidates it and puts
        /// a new versioned one.
        /// </summary>
        LogbookEntry SaveLogbookViolation(LogbookPeriod period, LogbookEventType eventType, LogbookEntryType entryType, LogbookEntryDepotStatus depotStatus, DateTime? startTime, string detailText);

        /// <summary>
        /// Returns the violation time for Overwork Violation
        /// or the Rest Insufficiency Violation depending on various checks.
        /// </summary>
        /// <param name="currentRule">The current rule.</param>
        /// <param name="durationBeforeBreak">Duration before break.</param>
        /// <param name="drivingTimeSeconds">Driving time seconds.</param>
        /// <param name="workDaySeconds">Work day seconds.</param>
        /// <param name="workPeriodSeconds">Work period seconds.</param>
        /// <param name="currentTime">The current DateTime.</param>
        /// <param name="isOverworkViolation">Flag that returns whether the violation time returned is overrwork or rest.</param>
        /// <returns>Current DateTime if there is a violation taking place; otherwise, DateTime.MaxValue.</returns>
        DateTime CheckForOverworkViolation(LogbookRuleModel currentRule,
            double durationBeforeBreak,
            double drivingTimeSeconds,
            double workDaySeconds,
            double workPeriodSeconds,
            DateTime currentTime,
            out bool isOverworkViolation,
            out LogbookViolationType violationType);

        /// <summary>
        /// Checks the work day limits for a violation on a work day event.
        /// </summary>
        /// <param name="currentRule">The current rule.</param>
        /// <param name="breakType">The violation type.</param>
        /// <param name="entryTime">The violation entry DateTime.</param>
        /// <param name="currentTime">The current DateTime.</param>
        bool CheckForInsufficientBreak(LogbookRuleModel currentRule, LogbookBreakType breakType, DateTime entryTime, DateTime currentTime);
    }
}
