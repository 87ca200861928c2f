/*
 * Builds a display record for one logbook entry from that entry and the entry that follows it. The
 * second constructor copies the current entry's fields and converts its timestamp to local time as
 * StartTime. EndTime, the end position, the end address and the end odometer come from the next
 * entry. With no next entry, EndTime is the given now converted to local time and the other end
 * fields stay null or default. The parameterless constructor leaves every value unset except an
 * empty notes list.
 */
using System;
using System.Collections.Generic;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A logbook entry as the screens show it: its start and the start of the entry that follows,
    /// in local time, with the readings at both ends. Without a following entry it runs until now.
    /// </summary>
    public class LogbookEntryWrapper
    {
        public LogbookEntry AssociatedEntry { get; set; }
        public List<LogbookNote> AssociatedNotes { get; set; }
        public string ID { get; set; }
        public string PeriodId { get; set; }
        public LogbookEventType EventType { get; set; }
        public LogbookEntryType EntryType { get; set; }
        public LogbookEntryDepotStatus DepotStatus { get; set; }
        public SyncStatus Status { get; set; }
        public string Attributes { get; set; }
        public string DeviceId { get; set; }
        public string VehicleRego { get; set; }
        public byte[] DriverSignatureContent { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public DateTime? TimeStamp { get; set; }
        public double? StartLatitude { get; set; }
        public double? StartLongitude { get; set; }
        public double? EndLatitude { get; set; }
        public double? EndLongitude { get; set; }
        public string LocationText { get; set; }
        public string ManualLocationText { get; set; }
        public string ManualLocationEndText { get; set; }
        public double? OdoReading { get; set; }
        public double? OdoReadingStart { get; set; }
        public double? OdoReadingEnd { get; set; }
        public OdometerReadingSourceEnum OdometerReadingSourceStart { get; set; }
        public OdometerReadingSourceEnum OdometerReadingSourceEnd { get; set; }
        public int OrderHint { get; set; }
        public long Sequence { get; set; }
        public bool IsPendingEntry { get; set; }
        public RevisionType RevisionType { get; set; }
        public string RevisionEditor { get; set; }
        public string OriginalEntry { get; set; }
        public DateTime? RevisionSupersededTimeStamp { get; set; }

        /// <summary>
        /// The distance between the start and end readings, 0 unless both are known.
        /// </summary>
        public double TotalOdo => OdoReadingStart.HasValue && OdoReadingEnd.HasValue ? OdoReadingEnd.Value - OdoReadingStart.Value : 0;

        public LogbookEntryWrapper()
        {
            AssociatedNotes = new List<LogbookNote>();
        }

        /// <summary>
        /// now is a UTC time like the entries' own. Without a timeManager the one in the Mvx
        /// container converts the times.
        /// </summary>
        public LogbookEntryWrapper(LogbookEntry current, LogbookEntry next, DateTime now, ITimeManager timeManager = null)
        {
            // The container is queried only when no time manager is passed, so callers that pass
            // one do not depend on its registration.
            if (timeManager == null)
                timeManager = Mvx.Resolve<ITimeManager>();

            // current is read straight away, so a null current throws a NullReferenceException.
            AssociatedEntry = current;
            // When current has notes, the same list object is used, so a note added here is also
            // added to the entry. Otherwise the empty list keeps AssociatedNotes from being null.
            AssociatedNotes = current.Notes ?? new List<LogbookNote>();
            ID = current.Id;
            PeriodId = current.Period;
            EventType = current.EventType;
            EntryType = current.EntryType;
            DepotStatus = current.DepotStatus;
            Status = current.SyncStatus;
            Attributes = current.Attributes;
            DeviceId = current.Device;
            VehicleRego = current.VehicleRego;
            DriverSignatureContent = current.DriverSignature;
            TimeStamp = current.TimeStamp;
            // StartTime is converted to local time here, while TimeStamp above is copied
            // unchanged.
            StartTime = timeManager.ToLocalDateTime(current.EntryTimeStamp);
            StartLatitude = current.Latitude;
            StartLongitude = current.Longitude;
            LocationText = current.Address;
            ManualLocationText = current.ManualAddress;
            // The current reading is kept twice: OdoReading as the entry's own reading and
            // OdoReadingStart as the start of the span that TotalOdo measures.
            OdoReading = current.Odo;
            OdoReadingStart = current.Odo;
            OdometerReadingSourceStart = current.OdometerReadingSource;
            OrderHint = current.Order;
            Sequence = current.Sequence;
            IsPendingEntry = current.IsPendingEntry;
            RevisionType = current.RevisionType;
            RevisionEditor = current.RevisionEditor;
            OriginalEntry = current.OriginalEntry;
            RevisionSupersededTimeStamp = current.RevisionSupersededTimeStamp;

            // Example: current at 08:00 UTC with odo 1000 and next at 10:30 UTC with odo 1150 give
            // EndTime 10:30 in local time and TotalOdo 150. Without next, OdoReadingEnd stays null
            // and TotalOdo is 0.
            if (next != null)
            {
                EndTime = timeManager.ToLocalDateTime(next.EntryTimeStamp);
                EndLatitude = next.Latitude;
                EndLongitude = next.Longitude;
                ManualLocationEndText = next.ManualAddress;
                OdoReadingEnd = next.Odo;
                OdometerReadingSourceEnd = next.OdometerReadingSource;
            }
            else
            {
                // For an open entry only the end time is filled. The end position,
                // ManualLocationEndText and OdoReadingEnd stay null, and OdometerReadingSourceEnd
                // keeps its enum default.
                EndTime = timeManager.ToLocalDateTime(now);
            }
        }
    }
}
