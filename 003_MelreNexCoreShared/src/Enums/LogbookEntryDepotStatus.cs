namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Valid is 2 and Invalid is 3, the same numbers as in LogbookViolationDepotStatus.
    /// </summary>
    public enum LogbookEntryDepotStatus
    {
        NonFinal = 0,
        Final,
        Valid,
        Invalid
    }
}
