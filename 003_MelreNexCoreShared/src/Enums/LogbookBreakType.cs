namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Numbers are explicit and not in declaration order: WorkDayBreak is 1, WorkDayLimitBreak is
    /// 2.
    /// </summary>
    public enum LogbookBreakType
    {
        WorkPeriodBreak = 0,
        WorkDayLimitBreak = 2,
        WorkDayBreak = 1,
        StandardBreak = 3,
        EndOfPeriodOffDuty = 4,
        EndOfDayOffDuty = 5,
        EndOfDrivingOffDuty = 6,
        StandardOffDuty = 7,
        Unknown = 8,
        // Names the code also uses for the members above; each shares its member's value.
        MaxPeriodDuration = WorkPeriodBreak, MaxHoursInWorkPeriod = WorkPeriodBreak, Period = WorkPeriodBreak, Partial = WorkPeriodBreak, MinBreakForPeriod = WorkPeriodBreak, PREDICTED = WorkPeriodBreak,
        MaxDayDuration = WorkDayBreak, MaxHoursInWorkDay = WorkDayBreak, Day = WorkDayBreak, Daily = WorkDayBreak, MinBreakForDay = WorkDayBreak,
        DueByEndOfCurrentDay = WorkDayLimitBreak, MaxHoursInDuration = WorkDayLimitBreak, MinBreakForDayOverrideWorkDayLimit = WorkDayLimitBreak,
        MinBreakAfterMinutesDriven = StandardBreak, MaxHoursBeforeMinBreak = StandardBreak,
        // Break types with no member above take new numbers.
        MinBreakForPeriodOverrideWorkDayLimit = 9,
        MinBreakForPeriodOrDayOverrideAfterTenHoursWorked = 10,
        MinBreakSatisfied = 11,
        RestTimeViolation = 12
    }
}
