namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// No explicit numbers: LOGBOOK is 0, so an unset value reads as LOGBOOK.
    /// </summary>
    public enum ApplicationModule
    {
        LOGBOOK,
        MESSAGING,
        CASUAL_USER,
        VEHICLE_MESSAGING
    }
}
