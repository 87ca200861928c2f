using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Repository.Attributes;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// One entry of a snapshot as sent with it; types are kept as their names.
    /// </summary>
    public class LogbookSnapshotActivityModel : BaseAutoIncrementModel
    {
        public int SnapshotId { get; set; }
        public string EventType { get; set; }
        public string EventSubType { get; set; }
        public string EntryType { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public int DurationMinutes { get; set; }
        public int WorkDurationMinutes { get; set; }
        public string ReadableLocation { get; set; }
        public string ReadableLocationExtra { get; set; }
        public int OrderHint { get; set; }
        public double? OdometerReading { get; set; }
        public string VehicleReg { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }

        /// <summary>
        /// Loaded from the snapshot notes table, not stored in this row.
        /// </summary>
        [Ignore]
        public List<LogbookSnapshotNoteModel> Notes { get; set; }
    }
}
