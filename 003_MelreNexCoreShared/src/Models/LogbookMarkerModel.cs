using System;
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A marker drawn on a timeline for one entry (or a day's part of it); EntryId is null for
    /// the dummy markers that fill a day.
    /// </summary>
    public class LogbookMarkerModel
    {
        public string EntryId { get; set; }

        public LogbookEventType EventType { get; set; }

        public bool Manual { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public DateTime LogTime { get; set; }

        public string Desc { get; set; }
    }
}
