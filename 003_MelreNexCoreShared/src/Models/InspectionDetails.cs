/*
 * UUID-keyed header for a vehicle inspection. It holds vehicle and trailer, odometer, location,
 * category, overall result, signature JSON, sending status, safety status and a counter of server
 * update attempts. Version, DriverId and CreatedTimeStamp are nullable and may stay unset.
 */
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository.Attributes;
using Newtonsoft.Json;
using System;

namespace MelreNex.Core.Shared.Models
{
    public class InspectionDetails : BaseUuidModel, IInspectionDetails
    {
        public int? Version { get; set; }
        public long? DriverId { get; set; }
        public string RegistrationPlate { get; set; }
        public string Trailer { get; set; }
        public double Odo { get; set; }
        public string Location { get; set; }
        public string RegistrationIssuingAuthority { get; set; }
        public string Category { get; set; }
        public string OverallResult { get; set; }

        public DateTime? CreatedTimeStamp { get; set; }

        public InspectionSendingStatus Status { get; set; }
        public string SignatureJson { get; set; }
        public VehicleSafetyStatus SafetyStatus { get; set; }
        public int AttemptsAtUpdatingServer { get; set; }
    }
}
