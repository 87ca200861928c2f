/*
 * Holds a message as a device database row with an auto-increment id: its text, aliases,
 * organisation and user ids, an optional attachment and position, flags, status, upload-try count
 * and timestamps.
 */
using System;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models.Interfaces;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A message stored on the device; timestamps are local time.
    /// </summary>
    public class MessageModel : BaseAutoIncrementModel, IMessageModel
    {
        /// <summary>
        /// Nullable, so a row can exist with no depot id set.
        /// </summary>
        public int? DepotMessageID { get; set; }
        public int? OriginalMessageID { get; set; }
        public long? DriverId { get; set; }
        public string Text { get; set; }
        public string FromAlias { get; set; }
        public string ToAlias { get; set; }
        public string OrganisationCommonID { get; set; }
        public string UserCommonID { get; set; }
        public string Attachment { get; set; }
        public string ExternalReference { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Latitude and Longitude are nullable, so a missing position reads as null rather than
        /// zero.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public bool ServerOriginated { get; set; }
        public bool Broadcast { get; set; }
        public MessageStatus Status { get; set; }
        public bool UpdateServerStatus { get; set; }
        public int AttemptsAtUpdatingServer { get; set; }
        public DateTime CreatedTimeStamp { get; set; }
        public DateTime ModifiedTimeStamp { get; set; }
        public DateTime SentTimeStamp { get; set; }
        /// <summary>
        /// The only nullable timestamp here; the other three hold DateTime.MinValue when never set.
        /// </summary>
        public DateTime? ReceivedTimeStamp { get; set; }
    }
}
