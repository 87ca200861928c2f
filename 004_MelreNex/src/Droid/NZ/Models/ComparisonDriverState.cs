/*
 * Plain data holder with no logic, whose properties have the same names and types as those of
 * LogbookDriverState, minus PeriodEntryList and CurrentRule. A field added to the state has to be
 * added here as well to appear in the report.
 */
using System;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Droid.NZ.Models
{
    /// <summary>
    /// The part of LogbookDriverState written, as JSON, into a rules engine comparison report.
    /// </summary>
    public class ComparisonDriverState
    {
        /// <summary>
        /// Flags left unset stay false.
        /// </summary>
        public bool HasNewViolations { get; set; }
        public LogbookPeriod CurrentPeriod { get; set; }
        public string OrgCommonId { get; set; }
        public string OrgAddress { get; set; }
        public string OrgName { get; set; }
        public bool IsLoggedIn { get; set; }
        public int ViolationCount { get; set; }
        /// <summary>
        /// Durations are in seconds, as in LogbookDriverState.
        /// </summary>
        public double DrivingDuration { get; set; }
        public double WorkDayDuration { get; set; }
        public double WorkPeriodDuration { get; set; }
        public bool IsDriving { get; set; }
        public bool IsWorking { get; set; }
        public bool AllowDutyPeriodSettingsChange { get; set; }
        public bool IsResting { get; set; }
        public bool IsOverworkViolationActive { get; set; }
        public double TenHourEquivalenceDrivingDuration { get; set; }
        public double TenHourEquivalenceWorkDuration { get; set; }
        public double TenHourEquivalenceRestDuration { get; set; }
        public double RequiredSleeperBerthDurationForCurrentDrivingWindow { get; set; }
        public LogbookEntry LastValidEntry { get; set; }
        public LogbookEntry LastWorkEntry { get; set; }
        public LogbookEntry LastStartWorkDayEntry { get; set; }
        public LogbookEntry CurrentEntry { get; set; }
        /// <summary>
        /// An enum property left unset keeps the enum's zero value.
        /// </summary>
        public LogbookBreakType SkippedBreakType { get; set; }
        public LogbookEntry CurrentViolation { get; set; }
        public LogbookEntry SelectedViolation { get; set; }
        public LogbookEntry LastOverworkViolation { get; set; }
        public LogbookEntry WorkDayLimitViolation { get; set; }
        public LogbookBreakType NextNearestBreakType { get; set; }
        /// <summary>
        /// Non-nullable: left unset it is DateTime.MinValue, the same value that ResetPeriodData
        /// writes into the state.
        /// </summary>
        public DateTime WorkDayLimitDueTime { get; set; }
        public double DrivingTimeLeft { get; set; }
        public double DrivingWindowLeft { get; set; }
    }
}
