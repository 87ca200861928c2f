using System;
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// Header of a vehicle safety inspection. Status and AttemptsAtUpdatingServer track upload to
    /// the server, and the items point back to this record by its Id.
    /// </summary>
    public interface IInspectionDetails : IBaseUuidModel
    {
        /// <summary>
        /// Gets or sets the Vehicle Safety Inspection details version id
        /// </summary>
        int? Version { get; set; }

        /// <summary>
        /// Gets or sets the driver id
        /// </summary>
        long? DriverId { get; set; }


        /// <summary>
        /// Gets or sets the Vehicle Registration at the time of the inspection
        /// </summary>
        string RegistrationPlate { get; set; }

        /// <summary>
        /// Gets or sets the odo at the time of the inspection
        /// </summary>
        double Odo { get; set; }

        /// <summary>
        /// Gets or sets the latitude where the inspection was performed
        /// </summary>
        string Location { get; set; }

        /// <summary>
        /// Gets or sets the Registration source at the time of the inspection
        /// </summary>
        string RegistrationIssuingAuthority { get; set; }

        /// <summary>
        /// Gets or sets the inspection categroy as in company/casual
        /// </summary>
        string Category { get; set; }

        /// <summary>
        /// Overall result of the inspection as a string. SafetyStatus holds the typed safety state
        /// separately.
        /// </summary>
        string OverallResult { get; set; }

        /// <summary>
        /// Gets or sets the created date time of the safety inspection
        /// </summary>
        DateTime? CreatedTimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the driver inspection status for sending the inspection to the server or fetching locally.
        /// </summary>
        InspectionSendingStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the incoded signature string
        /// </summary>
        string SignatureJson { get; set; }

        /// <summary>
        /// Gets or sets the safety status of the inspection
        /// </summary>
        VehicleSafetyStatus SafetyStatus { get; set; }

        /// <summary>
        /// Gets or sets the number of attempts made to send the inspection to the server
        /// </summary>
        int AttemptsAtUpdatingServer { get; set; }
    }
}
