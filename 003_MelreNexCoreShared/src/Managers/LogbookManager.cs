using System;

namespace MelreNex.Core.Shared.Managers
{
    /// <summary>
    /// Types that go with the logbook manager.
    /// </summary>
    public static class LogbookManager
    {
        /// <summary>
        /// Passed to the handler called when a logbook entry has been updated.
        /// </summary>
        public class UpdateEntryEventArgs : EventArgs
        {
            public bool ReloadEntriesFromDb { get; set; }
        }
    }
}
