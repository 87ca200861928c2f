using Cirrious.CrossCore;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Repository.Attributes;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A note on a logbook entry (LogId is the entry's id). Pending and dynamic notes live in
    /// memory only.
    /// </summary>
    public class LogbookNote : BaseNoteModel
    {
        [JsonIgnore]
        public string LogId { get; set; }

        [JsonProperty("noteType")]
        public LogbookNoteType NoteType { get; set; }

        [JsonProperty("latitude")]
        public double Latitude { get; set; }

        [JsonProperty("longitude")]
        public double Longitude { get; set; }

        [JsonIgnore]
        public RevisionType RevisionType { get; set; }

        [Ignore]
        [JsonIgnore]
        public bool IsPending { get; set; }

        /// <summary>
        /// Set on notes worked out from the entries (such as rest durations), which are not stored.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public bool IsDynamic { get; set; }

        public LogbookNote()
        {
        }

        /// <summary>
        /// Needs the Mvx container for the created timestamp, while the empty constructor leaves it
        /// unset.
        /// </summary>
        public LogbookNote(string logId, string note, double latitude, double longitude, LogbookNoteType noteType)
        {
            LogId = logId;
            Note = note;
            Latitude = latitude;
            Longitude = longitude;
            NoteType = noteType;
            CreatedTimeStamp = Mvx.Resolve<ITimeManager>().CurrentDateTime;
        }

        public LogbookNote(string logId, string note, LogbookNoteType noteType) : this(logId, note, 0, 0, noteType)
        {
        }

        public LogbookNote(string logId, string note) : this(logId, note, 0, 0, LogbookNoteType.Normal)
        {
        }
    }
}
