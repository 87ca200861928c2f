/*
 * Mutable holder of the driver's logbook state, with no logic beyond its defaults and
 * ResetPeriodData. Main keeps one instance in DriverState and swaps in a new one on ResetState,
 * while Main.UpdateInPeriodEntries and Main.ReloadDriverStateCurrentPeriod change PeriodEntryList
 * and CurrentPeriod on the instance in place.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Droid.NZ.Models
{
    /// <summary>
    /// The logbook state of the driver on this device, shared by the main screen, the pop-up
    /// screens and the rules strategy. Durations are in seconds.
    /// </summary>
    public class LogbookDriverState
    {
        public bool HasNewViolations { get; set; }
        public LogbookPeriod CurrentPeriod { get; set; }
        public List<LogbookEntry> PeriodEntryList { get; set; }
        /// <summary>
        /// Not touched by ResetPeriodData, so the rule survives a period reset.
        /// </summary>
        public LogbookRuleModel CurrentRule { get; set; }
        public string OrgCommonId { get; set; }
        public string OrgAddress { get; set; }
        public string OrgName { get; set; }
        public bool IsLoggedIn { get; set; }
        public int ViolationCount { get; set; }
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
        public LogbookBreakType SkippedBreakType { get; set; }
        public LogbookEntry CurrentViolation { get; set; }
        public LogbookEntry SelectedViolation { get; set; }
        public LogbookEntry LastOverworkViolation { get; set; }
        public LogbookEntry WorkDayLimitViolation { get; set; }
        public LogbookBreakType NextNearestBreakType { get; set; }
        /// <summary>
        /// Non-nullable: a new instance and ResetPeriodData both leave it at DateTime.MinValue.
        /// </summary>
        public DateTime WorkDayLimitDueTime { get; set; }
        public double DrivingTimeLeft { get; set; }
        public double DrivingWindowLeft { get; set; }

        public LogbookDriverState()
        {
            // Starting with an empty list instead of null lets Main.UpdateInPeriodEntries call
            // FindIndex and Add on a new state without a check.
            PeriodEntryList = new List<LogbookEntry>();
        }

        /// <summary>
        /// Clears what belongs to the current work period; the organisation and login details stay.
        /// </summary>
        public void ResetPeriodData()
        {
            // Left untouched: CurrentRule, the three Org fields, IsLoggedIn,
            // AllowDutyPeriodSettingsChange, SkippedBreakType and NextNearestBreakType.
            CurrentPeriod = null;
            // A new list rather than Clear, so any code still holding the old list keeps its
            // entries.
            PeriodEntryList = new List<LogbookEntry>();
            // Counts, durations and time-left values go back to zero and flags to false, the same
            // as in a new instance.
            ViolationCount = 0;
            HasNewViolations = false;
            DrivingDuration = 0;
            WorkDayDuration = 0;
            WorkPeriodDuration = 0;
            IsDriving = false;
            IsWorking = false;
            IsResting = false;
            IsOverworkViolationActive = false;
            TenHourEquivalenceDrivingDuration = 0;
            TenHourEquivalenceWorkDuration = 0;
            TenHourEquivalenceRestDuration = 0;
            RequiredSleeperBerthDurationForCurrentDrivingWindow = 0;
            LastValidEntry = null;
            LastWorkEntry = null;
            LastStartWorkDayEntry = null;
            CurrentEntry = null;
            CurrentViolation = null;
            SelectedViolation = null;
            LastOverworkViolation = null;
            WorkDayLimitViolation = null;
            WorkDayLimitDueTime = DateTime.MinValue;
            DrivingTimeLeft = 0;
            DrivingWindowLeft = 0;
        }
    }
}
