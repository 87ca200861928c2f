namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Explicit 0 to 3; ToBeSynced is 0 and is the unset value.
    /// </summary>
    public enum SyncStatus
    {
        ToBeSynced = 0,
        Syncing = 1,
        SyncError = 2,
        Synced = 3
    }
}
