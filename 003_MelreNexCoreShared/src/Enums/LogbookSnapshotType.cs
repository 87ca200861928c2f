namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// ROADSIDE is 0, so an unset snapshot type reads as ROADSIDE.
    /// </summary>
    public enum LogbookSnapshotType
    {
        ROADSIDE = 0,
        PERIOD_END,
        CERTIFIED_DAY,
        // Names the code also uses for the members above; each shares its member's value.
        Normal = ROADSIDE, Snapshot = ROADSIDE,
        CompletedWorkPeriod = PERIOD_END,
        Day = CERTIFIED_DAY
    }
}
