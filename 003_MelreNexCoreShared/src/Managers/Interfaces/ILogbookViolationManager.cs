using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.ViewModels.Model;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    /// <summary>
    /// Detects, saves, versions and invalidates logbook violation entries. CurrentViolation,
    /// WorkDayLimitViolation, LastOverworkViolation, ViolationCount and WorkDayViolationList are
    /// shared mutable state, so Reset and the invalidate methods must be kept in step with them.
    /// </summary>
    public interface ILogbookViolationManager
    {

        /// <summary>
        /// Detects any new violations that have occured.
        /// </summary>
        /// <returns>Dictionary of LogbookViolationType and violation time.</returns>
        IDictionary<LogbookViolationType, DateTime> CheckForNewViolations(
            double dutyPeriodDuration,
            double drivingWindowLeft,
            double drivingDuration,
            double durationAfterLastValidBreak,
            DateTime currentDateTime,
            DateTime workDayLimitDuetime,
            IList<LogbookEntry> dayEntries,
            List<LogbookViolationType> workDayViolationList,
            LogbookEntry currentLogbookEntry);

        /// <summary>
        /// Checks the given list of entries for any violations and returns them.
        /// </summary>
        IList<LogbookEntry> GetCurrentViolations(IList<LogbookEntry> periodEntries);

        /// <summary>
        /// Adds a new violation to the database and returns the entry for the given time and type.
        /// </summary>
        LogbookEntry AddAndSaveViolation(DateTime violationTime, LogbookViolationType violationType);

        /// <summary>
        /// Gets the drive time within the driving window from the log entries.
        /// </summary>
        double GetDrivingTimeAndViolationDateTimeForDayFromEntries(
            LogbookRuleModel currentRule,
            IList<LogbookEntry> dayEntries, 
            DateTime startTime,
            out DateTime violationTime);

        /// <summary>
        /// Invalidates all violations after the given date time and calls add event version method on them.
        /// </summary>
        int InvalidateAndVersionViolationsAfterDateTime(DateTime startTime);

        /// <summary>
        /// Looks up one violation entry by its entry id. The result may be null when no entry has
        /// that id.
        /// </summary>
        LogbookEntry GetLogbookViolationEntry(string violationEntryId);

        /// <summary>
        /// Reference to the current logbook entry violation, this should only ever be one.  It resets when the decert methods trigger.  
        /// It is shallow copied into the periods.  Each period holds their LastOverworkViolation, this is just the current violation which cause an overwork if he reaches it.
        /// </summary>
        LogbookEntry CurrentViolation { get; set; }

        /// <summary>
        /// The current limit which the driver has reached. This could be driving window, work day, work period.
        /// </summary>
        LogbookEntry WorkDayLimitViolation { get; set; }

        /// <summary>
        /// the last overwork violation the driver has experienced!
        /// </summary>
        LogbookEntry LastOverworkViolation { get; set; }

        /// <summary>
        ///  Flag to prevent logging violations time & again when a driver is suspected of overworking work period duration
        /// </summary>
        int ViolationCount { get; set; }

        /// <summary>
        /// Clears the in-memory violation state held by this manager. It is declared with no
        /// parameters, so it is not tied to any period.
        /// </summary>
        void Reset();

        /// <summary>
        /// Set while an overwork violation is still unsatisfied. It is passed to
        /// GetFirstActiveViolationType as isOverworkActive.
        /// </summary>
        bool IsOverworkViolationActive { get; set; }

        /// <summary>
        /// Violation types already raised in the current work day. The Check methods receive it so
        /// that a type already in the list is not raised a second time.
        /// </summary>
        List<LogbookViolationType> WorkDayViolationList { get; set; }

        /// <summary>
        /// Maps an entry back to its violation type. The return type is nullable, so callers must
        /// handle entries that are not violations.
        /// </summary>
        LogbookViolationType? GetViolationTypeFromEntry(LogbookEntry entry);

        /// <summary>
        /// Saves each type and time pair from a CheckForNewViolations result. The dictionary key is
        /// the violation type, so a single call holds at most one time per type.
        /// </summary>
        IList<LogbookEntry> SaveViolations(IDictionary<LogbookViolationType, DateTime> violations);

        /// <summary>
        /// Chooses how violation markers are drawn on the timeline for the current state.
        /// </summary>
        ViolationMarkerStyle GetViolationMarkerStyle();

        /// <summary>
        /// Checks for an unsatisfied rest violation
        /// </summary>
        bool CheckForUnsatisfiedRestViolation(LogbookRuleModel currentRule, 
                                              double durationAfterBreak,
                                              DateTime startTime, 
                                              DateTime currentTime,
                                              List<LogbookViolationType> workDayViolationList,
                                              out DateTime violationTime, 
                                              out LogbookViolationType violationType);
        /// <summary>
        /// Checks for driving limit violations (split on-duty/driving time).
        /// </summary>
        /// <param name="currentRule">current rule model containing driving windows</param>
        /// <param name="dayEntries">list of current days logbook entries</param>
        /// <param name="workDaySeconds">work day duration seconds</param>
        /// <param name="drivingTimeSeconds">driving time seconds</param>
        /// <param name="startTime">work day start time</param>
        /// <param name="drivingWindowEndTime">driving window end time</param>
        /// <param name="workDayViolationList">list of violations for work day</param>
        bool CheckForDrivingLimitViolation(LogbookRuleModel currentRule,
                                           IList<LogbookEntry> dayEntries,
                                           double workDaySeconds,
                                           double drivingTimeSeconds,
                                           DateTime startTime,
                                           DateTime drivingWindowEndTime,
                                           List<LogbookViolationType> workDayViolationList,
                                           out DateTime violationTime,
                                           out LogbookViolationType violationType);

        /// <summary>
        /// Checks for driving window limit violations.
        /// </summary>
        /// <param name="currentRule">current rule model containing driving window</param>
        /// <param name="workDaySeconds">work day duration seconds</param>
        /// <param name="startTime">work day start time</param>
        /// <param name="drivingWindowEndTime">driving window end time</param>
        /// <param name="workDayViolationList">list of work day violations</param>
        bool CheckForDrivingWindowLimitViolation(LogbookRuleModel currentRule,
                                                 double workDaySeconds,
                                                 DateTime startTime, 
                                                 DateTime drivingWindowEndTime, 
                                                 List<LogbookViolationType> workDayViolationList,
                                                 DateTime now,
                                                 out DateTime violationTime, 
                                                 out LogbookViolationType violationType);

        /// <summary>
        /// Checks for duty period violation after each event entry
        /// </summary>
        /// <param name="currentRule">current rule model containing derivng window</param>
        /// <param name="workPeriodSeconds">here work period duration time</param>
        /// <param name="startTime">work day start time</param>
        /// <param name="currentTime">current time</param>
        /// <param name="workDayViolationList">list of work day violations</param>
        /// <param name="violationTime">time of the actual violation</param>
        /// <param name="violationType">violation type if this check push the driver to a violation</param>
        bool CheckForDutyPeriodViolation(LogbookRuleModel currentRule,
                                         double workPeriodSeconds,
                                         DateTime startTime, 
                                         DateTime currentTime,
                                         List<LogbookViolationType> workDayViolationList,
                                         out DateTime violationTime,
                                         out LogbookViolationType violationType);

        /// <summary>
        /// Creates a violation entry
        /// </summary>
        LogbookEntry CreateViolationLogbookEntry(LogbookViolationType violationType, DateTime violationDateTime, DateTime now);

        /// <summary>
        /// Returns violation entries from the given list of entries
        /// </summary>
        Dictionary<LogbookViolationType, LogbookEntry> GetViolationEntriesFromGivenEntries(IList<LogbookEntry> entries);

        /// <summary>
        /// Reads the violation text out of an entry's attributes string.
        /// </summary>
        string GetViolationTextAttribute(string attributes);
        /// <summary>
        /// Reads the duty period violation text out of an entry's attributes string. This is kept
        /// separate from GetViolationTextAttribute because duty period violations store their text
        /// under their own attribute.
        /// </summary>
        string GetDutyPeriodViolationTextAttribute(string attributes);
        /// <summary>
        /// System note text to record with a violation of the given type.
        /// </summary>
        string GetViolationSystemNote(LogbookViolationType violationType);

        /// <summary>
        /// Finds the violation entry in a period by its identifier. SaveLogbookViolation uses the
        /// same period and identifier pair to find an older version.
        /// </summary>
        LogbookEntry GetLogbookViolationEntryByPeriodAndIdentifier(LogbookPeriod period, string identifier);
        
        /// <summary>
        /// Gets the violation entry which caused the work day to become overworked if there has been one during the previous work day
        /// </summary>
        LogbookEntry GetPreviousWorkOverworkViolation(IList<LogbookEntry> entries);

        /// <summary>
        /// Invalidate Violations from the date which is greater than or equal to given date & calls AddEvent()
        /// </summary>
        void InvalidateViolationsFromDate(LogbookPeriod logbookPeriod, DateTime processDate);

        /// <summary>
        /// Finds the entry for the work day limit that has been reached, if there is one, within
        /// the given entries.
        /// </summary>
        LogbookEntry GetWorkDayLimitViolation(IList<LogbookEntry> entries);

        /// <summary>
        /// Rebuilds WorkDayViolationList from stored entries, for example after a restart.
        /// </summary>
        List<LogbookViolationType> GetWorkDayViolationList(IList<LogbookEntry> entries);

        /// <summary>
        /// Works out which violation to show first from the overwork flag and the two tracked
        /// entries. Any of these may be unset.
        /// </summary>
        string GetFirstActiveViolationType(bool isOverworkActive, LogbookEntry lastOverworkViolation, LogbookEntry workDayLimitViolation);
    }
}
