using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.NZ.Repository.SQLite
{
    /// <summary>
    /// Event type names the database queries use.
    /// </summary>
    public static class EventType
    {
        public const LogbookEventType FINISHED_WORK = LogbookEventType.FinishWork;
    }
}
