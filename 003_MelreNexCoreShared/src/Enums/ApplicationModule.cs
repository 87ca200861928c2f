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
        VEHICLE_MESSAGING,
        // Names the code also uses for the members above; each shares its member's value.
        Logbook = LOGBOOK, Messaging = MESSAGING, CasualUser = CASUAL_USER, VehicleMessaging = VEHICLE_MESSAGING,
        // Modules with no member above take new numbers.
        Depot = 4,
        DriverEditLogbook,
        Fuel,
        ManualEntriesModule,
        MultiLog,
        ResourceCenter,
        WorkManager
    }
}
