namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Manual is 0, so an unset entry type reads as Manual.
    /// </summary>
    public enum LogbookEntryType
    {
        Manual = 0,
        System,
        Auto
    }
}
