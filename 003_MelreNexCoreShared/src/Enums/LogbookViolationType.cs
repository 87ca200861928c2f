/*
 * Violation kinds with explicit values 0 to 10, followed by alias names that reuse them.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum LogbookViolationType
    {
        OverworkRestart = 0,
        InsufficientBreakWorkDay = 1,
        InsufficientBreakWorkPeriod = 2,
        WorkDayLimitExceeded = 3,
        OverworkStandard = 4,
        OverworkWorkDay = 5,
        OverworkWorkPeriod = 6,
        ExceededStandardTime = 7,
        ExceededDrivingTime = 8,
        ExceededOnDutyTime = 9,
        ExceededWeekDutyTime = 10,
        // Names the code also uses for the members above; each shares its member's value.
        UNKNOWN = OverworkRestart, NoViolation = OverworkRestart, Overwork = OverworkRestart,
        BreakAfterDay = InsufficientBreakWorkDay, MissingWorkDay = InsufficientBreakWorkDay, MAX_HOURS_IN_WORKING_DAY = InsufficientBreakWorkDay,
        /// <summary>
        /// MAX_HOURS_IN_24 is 2, the value of InsufficientBreakWorkPeriod.
        /// </summary>
        BreakAfterPeriod = InsufficientBreakWorkPeriod, MissingWorkPeriod = InsufficientBreakWorkPeriod, MAX_HOURS_IN_24 = InsufficientBreakWorkPeriod,
        DepotLimit = WorkDayLimitExceeded,
        DurationBeforeMin = OverworkStandard, UninterruptedDriving = OverworkStandard,
        MaxDay = OverworkWorkDay, DailyOverWorked = OverworkWorkDay,
        MaxPeriod = OverworkWorkPeriod, PeriodOverWorked = OverworkWorkPeriod,
        Standard = ExceededStandardTime,
        Driving = ExceededDrivingTime,
        WorkDay = ExceededOnDutyTime,
        /// <summary>
        /// DutyPeriod is 10, the value of ExceededWeekDutyTime.
        /// </summary>
        DutyPeriod = ExceededWeekDutyTime
    }
}
