using System;

namespace MelreNex.Core.NZ.Services
{
    /// <summary>
    /// Pushes the local logbook to the depot and pulls the depot's copy back.
    /// </summary>
    public interface ISyncService
    {
        bool SyncPushLogbookToDepot(DateTime? syncToDate = null);

        bool SyncPullLogbookFromDepot();
    }
}
