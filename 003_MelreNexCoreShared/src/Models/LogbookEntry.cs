/*
 * Defines one logbook event, keyed by its UUID string Id, stored in SQLite and sent as JSON. Many
 * properties carry explicit JSON names, and a few differ from their column or property names.
 * Period is stored as column PeriodId and sent as "periodGid". Some properties stay local to the
 * device: IsPendingEntry and Notes are kept out of the table. DriverSignature, Vehicle, Status and
 * SyncStatus are kept out of JSON. Both constructors set Sequence to -1, give Notes an empty list
 * and set the odometer source to User.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository.Attributes;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using Newtonsoft.Json;
using System.Diagnostics;

namespace MelreNex.Core.Shared.Models
{
    [DebuggerDisplay("Id = {Id}, EventType = {EventType}, IsPendingEntry = {IsPendingEntry}")]
    public class LogbookEntry : BaseUuidModel, ILogbookEntry
    {
        /// <summary>
        /// In-memory flag only: neither stored in the table nor serialised.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public bool IsPendingEntry { get; set; }

        [JsonProperty("periodGid")]
        [SQLite.Column("PeriodId")]
        public string Period { get; set; }

        /// <summary>
        /// Signature bytes are stored locally but never sent in the JSON.
        /// </summary>
        [JsonIgnore]
        public byte[] DriverSignature { get; set; }

        [JsonProperty("orderHint")]
        public int Order { get; set; }

        [JsonProperty("odometerReadingSource")]
        public OdometerReadingSourceEnum OdometerReadingSource { get; set; }

        /// <summary>
        /// Starts at -1 from either constructor; the Sequence marker attribute has no behaviour of
        /// its own.
        /// </summary>
        [Sequence]
        [JsonProperty("sequence")]
        public long Sequence { get; set; }

        [JsonProperty("eventType")]
        public LogbookEventType EventType { get; set; }

        [JsonProperty("deviceId")]
        public string Device { get; set; }

        /// <summary>
        /// Sent as "startTime"; this is the event time, separate from TimeStamp, which is sent as
        /// "created".
        /// </summary>
        [JsonProperty("startTime")]
        public DateTime? EntryTimeStamp { get; set; }

        [JsonProperty("odometerReading")]
        public double? Odo { get; set; }

        /// <summary>
        /// Stored but not serialised; only VehicleRego goes out, as "vehicleReg".
        /// </summary>
        [JsonIgnore]
        public string Vehicle { get; set; }

        [JsonProperty("vehicleReg")]
        public string VehicleRego { get; set; }

        [JsonProperty("startLatitude")]
        public double? Latitude { get; set; }

        [JsonProperty("startLongitude")]
        public double? Longitude { get; set; }

        [JsonProperty("readableLocation")]
        public string Address { get; set; }

        //OutOfRange Additional Info
        [JsonProperty("readableLocationStartExtra")]
        public string ManualAddress { get; set; }

        [JsonProperty("attributes")]
        public string Attributes { get; set; }

        /// <summary>
        /// Status and SyncStatus stay on the device; the "status" sent in JSON comes from
        /// DepotStatus.
        /// </summary>
        [JsonIgnore]
        public LogbookStatus Status { get; set; }

        [JsonIgnore]
        public SyncStatus SyncStatus { get; set; }

        [JsonProperty("status")]
        public LogbookEntryDepotStatus DepotStatus { get; set; }

        [JsonProperty("created")]
        public DateTime? TimeStamp { get; set; }

        [JsonProperty("entryType")]
        public LogbookEntryType EntryType { get; set; }

        [JsonProperty("revisionType")]
        public RevisionType RevisionType { get; set; }

        [JsonProperty("revisionEditor")]
        public string RevisionEditor { get; set; }

        [JsonProperty("originalEntry")]
        public string OriginalEntry { get; set; }

        [JsonProperty("revisionSupersededTimestamp")]
        public DateTime? RevisionSupersededTimeStamp { get; set; }

        /// <summary>
        /// Serialised as "notes" but not a table column, so notes must be saved and loaded apart
        /// from the entry.
        /// </summary>
        [Ignore]
        [JsonProperty("notes")]
        public List<LogbookNote> Notes { get; set; }

        /// <summary>
        /// Used by storage and JSON readers; Notes starts empty so callers can add without a null
        /// check.
        /// </summary>
        public LogbookEntry()
        {
            Sequence = -1;
            Notes = new List<LogbookNote>();
            OdometerReadingSource = OdometerReadingSourceEnum.User;
        }

        public LogbookEntry(string periodId, LogbookEventType eventType, LogbookEntryType entryType, LogbookEntryDepotStatus depotStatus, DateTime? startTime, double? odo, string locationText)
        {
            Period = periodId;
            EventType = eventType;
            EntryType = entryType;
            DepotStatus = depotStatus;
            EntryTimeStamp = startTime;
            Odo = odo;
            Address = locationText;
            // Needs ITimeManager registered with Mvx; uses CurrentDateTime, not the local variant.
            TimeStamp = Mvx.Resolve<ITimeManager>().CurrentDateTime;
            Sequence = -1;
            Notes = new List<LogbookNote>();
            OdometerReadingSource = OdometerReadingSourceEnum.User;
        }
    }
}
