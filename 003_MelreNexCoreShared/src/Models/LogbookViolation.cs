/*
 * Carries a violation between device and server as JSON, under the server's field names set by
 * JsonProperty. Status, SyncStatus and IsPendingEntry never go into the JSON, and IsPendingEntry
 * and Notes are kept out of the database row by Ignore.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Repository.Attributes;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A violation as the server sees it. It is kept locally as a Violation logbook entry, with its
    /// type and end time in the entry's attributes.
    /// </summary>
    public class LogbookViolation : BaseUuidModel
    {
        [JsonProperty("violationType")]
        public string LogbookViolationType { get; set; }

        [JsonProperty("periodGid")]
        public string Period { get; set; }

        [JsonProperty("deviceId")]
        public string Device { get; set; }

        /// <summary>
        /// Sent as startTime, and EntryEndTimeStamp below as endTime, whatever the property names
        /// say.
        /// </summary>
        [JsonProperty("startTime")]
        public DateTime? EntryTimeStamp { get; set; }

        [JsonProperty("endTime")]
        public DateTime? EntryEndTimeStamp { get; set; }

        [JsonProperty("orderHint")]
        public int Order { get; set; }

        [JsonProperty("sequence")]
        public long Sequence { get; set; }

        [JsonProperty("attributes")]
        public string Attributes { get; set; }

        [JsonProperty("status")]
        public LogbookViolationDepotStatus DepotStatus { get; set; }

        /// <summary>
        /// Stored on the device but not sent; the server's own status travels in DepotStatus.
        /// </summary>
        [JsonIgnore]
        public LogbookStatus Status { get; set; }

        [JsonIgnore]
        public SyncStatus SyncStatus { get; set; }

        /// <summary>
        /// Neither stored nor sent, so it lasts only as long as this object.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public bool IsPendingEntry { get; set; }

        [JsonProperty("created")]
        public DateTime? TimeStamp { get; set; }

        [JsonProperty("revisionType")]
        public RevisionType RevisionType { get; set; }

        [JsonProperty("revisionEditor")]
        public string RevisionEditor { get; set; }

        [JsonProperty("originalEntry")]
        public string OriginalEntry { get; set; }

        [JsonProperty("revisionSupersededTimestamp")]
        public DateTime? RevisionSupersededTimeStamp { get; set; }

        /// <summary>
        /// Sent inside the violation's JSON but not stored in its row.
        /// </summary>
        [Ignore]
        [JsonProperty("notes")]
        public List<LogbookNote> Notes { get; set; }

        public LogbookViolation()
        {
            // Starts empty so notes can be added with no null check; JSON without a notes field
            // leaves this empty list in place.
            Notes = new List<LogbookNote>();
        }
    }
}
