/*
 * Holds one snapshot of a driver's period as a database row with an auto-increment id: the driver
 * and organisation details shown on it, the period start and snapshot time, the totals, and the
 * PDF and signature as raw bytes. Status and AttemptsAtUpdatingServer follow the row's upload to
 * the server.
 */
using System;
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A snapshot of a driver's period with its PDF, kept until the server has taken it.
    /// </summary>
    public class LogbookSnapshotModel : BaseAutoIncrementModel
    {
        public string SnapshotIdentifier { get; set; }
        public LogbookSnapshotType SnapshotType { get; set; }
        public string PeriodGID { get; set; }
        public long? DriverId { get; set; }
        public string DriverFirstName { get; set; }
        public string DriverLastName { get; set; }
        public string DriverLicenseNumber { get; set; }
        public string OrgCommonId { get; set; }
        public string OrgName { get; set; }
        public string OrgAddress { get; set; }
        public string Country { get; set; }
        public string RequestedBy { get; set; }
        public DateTime? SnapshotTime { get; set; }
        public DateTime? StartOfPeriod { get; set; }
        public DateTime? CreatedTimeStamp { get; set; }
        /// <summary>
        /// Whole minutes, the same unit as LogbookPeriod's totals.
        /// </summary>
        public int TotalMinutesWorked { get; set; }
        public int TotalNumberViolations { get; set; }
        public byte[] PdfContent { get; set; }
        public byte[] SignatureContent { get; set; }
        public SyncStatus Status { get; set; }
        /// <summary>
        /// Counts upload tries for this row; as an int it starts at zero.
        /// </summary>
        public int AttemptsAtUpdatingServer { get; set; }
    }
}
