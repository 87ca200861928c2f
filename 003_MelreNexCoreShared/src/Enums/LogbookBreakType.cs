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
        Unknown = 8
    }
}
