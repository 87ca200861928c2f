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
        Invalid,
        // A violation from a finish moved back: sent again for the depot to judge; finalising,
        // which turns the non-final entries Final, leaves it as it is.
        Pending,
        // Names the code also uses for the members above; each shares its member's value.
        None = NonFinal, NONE = NonFinal, Normal = NonFinal, Ignore = NonFinal, PendingUpload = NonFinal, Unconfirmed = NonFinal, Sent = NonFinal,
        Success = Valid,
        Deleted = Invalid, Removed = Invalid
    }
}
