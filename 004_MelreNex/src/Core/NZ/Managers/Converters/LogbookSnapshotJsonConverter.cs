/*
 * Builds the JsonObject for a snapshot header in the depot's field names. Unlike the activity
 * converter, every key is always present here. Missing optional values are sent as null, except a
 * missing driver id, which is sent as 0.
 */
using System;
using System.Json;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;

namespace MelreNex.Core.NZ.Managers.Converters
{
    /// <summary>
    /// A snapshot as the depot takes it, keyed by its identifier; the PDF and signature go as base64.
    /// </summary>
    public class LogbookSnapshotJsonConverter
    {
        /// <summary>
        /// The result carries no activities; LogbookSnapshotActivityJsonConverter builds those one
        /// by one.
        /// </summary>
        public JsonObject toJson(LogbookSnapshotModel model)
        {
            // SnapshotType is sent as the enum member's name, not its number. The snapshot time
            // and period start are sent as ISO 8601 strings when set and as null otherwise.
            return new JsonObject
            {
                ["id"] = model.SnapshotIdentifier,
                ["snapshotType"] = model.SnapshotType.ToString(),
                ["periodGid"] = model.PeriodGID,
                ["driverId"] = model.DriverId ?? 0,
                ["driverFirstName"] = model.DriverFirstName,
                ["driverLastName"] = model.DriverLastName,
                ["driverLicenseNumber"] = model.DriverLicenseNumber,
                ["orgCommonId"] = model.OrgCommonId,
                ["orgName"] = model.OrgName,
                ["orgAddress"] = model.OrgAddress,
                ["country"] = model.Country,
                ["requestedBy"] = model.RequestedBy,
                ["snapshotTime"] = model.SnapshotTime?.ToIso8601Format(),
                ["startOfPeriod"] = model.StartOfPeriod?.ToIso8601Format(),
                ["totalMinutesWorked"] = model.TotalMinutesWorked,
                ["totalNumberViolations"] = model.TotalNumberViolations,
                ["pdfContent"] = model.PdfContent != null ? Convert.ToBase64String(model.PdfContent) : null,
                ["signatureContent"] = model.SignatureContent != null ? Convert.ToBase64String(model.SignatureContent) : null
            };
        }
    }
}
