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
        ReadyForNewPeriod,
        // Names the code also uses for the members above; each shares its member's value.
        RestIcon = RestSatisfied,
        DutyResetIcon = Restart,
        GenericRestIcon = RestedFor,
        FortyHourIcon = RestRecommended,
        TimeRemainingIcon = DriveTimeRemaining,
        DrivingWindowStandardIcon = DutyRemaining,
        DrivingWindowWarningIcon = DriveWarning,
        SplitSleeperIcon = SplitSleeper,
        ResetDrivingLimitIcon = ResetDrivingLimit,
        // Infographics with no member above take new numbers.
        TenHourIcon = 12
    }
}
