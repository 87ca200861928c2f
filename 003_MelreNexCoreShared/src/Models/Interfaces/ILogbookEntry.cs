using System;
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// A logbook event row, keyed by its string id and grouped by its period id.
    /// </summary>
    public interface ILogbookEntry : IBaseUuidModel
    {
        string Period { get; set; }

        LogbookEventType EventType { get; set; }

        LogbookEntryType EntryType { get; set; }

        DateTime? EntryTimeStamp { get; set; }

        string Attributes { get; set; }

        SyncStatus SyncStatus { get; set; }
    }
}
