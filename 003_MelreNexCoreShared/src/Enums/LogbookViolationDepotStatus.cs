namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// 2 and 3 line up with Valid and Invalid in LogbookEntryDepotStatus.
    /// </summary>
    public enum LogbookViolationDepotStatus : int
    {
        Valid = 2,
        Invalid = 3,
        // Success lines up with Valid in LogbookEntryDepotStatus.
        Pending = 0,
        Success = Valid
    }
}
