namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Implicit numbers 0 to 11; inserting a member renumbers those after it.
    /// </summary>
    public enum LogbookInfographicEnum
    {
        RestSatisfied = 0,
        Restart,
        RestedFor,
        RestRecommended,
        DriveTimeRemaining,
        TimeOnDuty,
        SuggestedEndTime,
        DutyRemaining,
        DriveWarning,
        SplitSleeper,
        ResetDrivingLimit,
        ReadyForNewPeriod
    }
}
