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
        Synced = 3,
        // Names the code also uses for the members above; each shares its member's value.
        New = ToBeSynced, NotSynced = ToBeSynced, NotSynched = ToBeSynced, Pending = ToBeSynced, PendingCreate = ToBeSynced, PendingSync = ToBeSynced, Unsynced = ToBeSynced,
        PartialSynced = SyncError,
        SYNCHED = Synced
    }
}
