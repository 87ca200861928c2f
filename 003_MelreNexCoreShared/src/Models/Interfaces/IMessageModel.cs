/*
 * Describes the stored form of a message between driver and depot. It holds identity, text and
 * addressing, an optional attachment and position, flags for origin and broadcast, a status with
 * bookkeeping for server updates, and the message's timestamps.
 */
using System;
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// A message between the driver and the depot. ID is the local key, DepotMessageID the
    /// server's.
    /// </summary>
    public interface IMessageModel : IBaseAutoIncrementModel
    {
        /// <summary>
        /// Nullable, so a message can exist locally before the server has given it an id.
        /// </summary>
        int? DepotMessageID { get; set; }
        int? OriginalMessageID { get; set; }
        long? DriverId { get; set; }
        string Text { get; set; }
        string FromAlias { get; set; }
        string ToAlias { get; set; }
        string OrganisationCommonID { get; set; }
        string UserCommonID { get; set; }
        string Attachment { get; set; }
        string ExternalReference { get; set; }
        string Address { get; set; }
        double? Latitude { get; set; }
        double? Longitude { get; set; }
        bool ServerOriginated { get; set; }
        bool Broadcast { get; set; }
        MessageStatus Status { get; set; }
        bool UpdateServerStatus { get; set; }
        int AttemptsAtUpdatingServer { get; set; }
        DateTime CreatedTimeStamp { get; set; }
        DateTime ModifiedTimeStamp { get; set; }
        DateTime SentTimeStamp { get; set; }
        /// <summary>
        /// Only the received time is nullable, so a message not yet received has none, while the
        /// created, modified and sent times always hold a value.
        /// </summary>
        DateTime? ReceivedTimeStamp { get; set; }
    }
}
