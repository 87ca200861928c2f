namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Explicit numbers 0 to 10; OverworkRestart is 0, so it is also the unset value.
    /// </summary>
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
        ExceededWeekDutyTime = 10
    }
}
