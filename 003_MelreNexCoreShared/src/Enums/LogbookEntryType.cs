namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Manual is 0, so an unset entry type reads as Manual.
    /// </summary>
    public enum LogbookEntryType
    {
        Manual = 0,
        System,
        Auto,
        // Names the code also uses for the members above; each shares its member's value.
        MANUAL = Manual, AddEntry = Manual, None = Manual,
        Automatic = Auto, Driver = Auto, PERIOD = Auto, Normal = Auto, ChangeVehicle = Auto,
        StartWorkDay = System, Violation = System, Event = System, Default = System
    }
}
