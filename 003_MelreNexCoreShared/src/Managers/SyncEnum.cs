namespace MelreNex.Core.Shared.Managers
{
    /// <summary>
    /// NEW is 0, so an unset SyncType reads as NEW.
    /// </summary>
    public enum SyncType
    {
        NEW = 0,
        UPDATED = 1,
        // Names the code also uses for the members above; each shares its member's value.
        Initial = NEW
    }

    public delegate bool DeleteInvalidRecordFilter<T>(T record);
}
