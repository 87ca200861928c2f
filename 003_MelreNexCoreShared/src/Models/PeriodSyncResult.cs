namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// Whether a period's records went to the server.
    /// </summary>
    public class PeriodSyncResult
    {
        public LogbookPeriod Period { get; set; }

        public bool SyncSuccess { get; set; }
    }
}
