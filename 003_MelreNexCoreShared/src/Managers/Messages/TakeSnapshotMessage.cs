/*
 * Carries the snapshot request itself, with its id, time, entries, device location, requester and
 * signature bytes. The entry list and the byte array are stored by reference, so changes the
 * sender makes after publishing are seen by the receiver.
 */
using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core.Location;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// Asks for a snapshot of the given entries to be taken.
    /// </summary>
    public class TakeSnapshotMessage : MvxMessage
    {
        public TakeSnapshotMessage(object sender, string snapshotIdentifier, DateTime snapshotTime, List<LogbookEntryWrapper> entries, DeviceLocation location, string requestedBy, byte[] signature) : base(sender)
        {
            SnapshotIdentifier = snapshotIdentifier;
            SnapshotTime = snapshotTime;
            Entries = entries;
            Location = location;
            RequestedBy = requestedBy;
            Signature = signature;
        }

        public string SnapshotIdentifier { get; set; }

        public DateTime SnapshotTime { get; set; }

        public List<LogbookEntryWrapper> Entries { get; set; }

        public DeviceLocation Location { get; set; }

        public string RequestedBy { get; set; }

        public byte[] Signature { get; set; }
    }
}
