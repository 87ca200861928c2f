using System;

namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// Links this device to a vehicle. It also holds the credentials and the token used for its web
    /// requests.
    /// </summary>
    public interface IAssociationModel : IBaseAutoIncrementModel
    {
        /// <summary>
        /// Flag indicating if this is an active association or not.
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// Vehicle Registration.
        /// </summary>
        string VehicleRegistration { get; set; }

        /// <summary>
        /// Device Unique Id.
        /// </summary>
        string DeviceID { get; set; }

        /// <summary>
        /// Registration Id.
        /// </summary>
        string RegistrationID { get; set; }

        /// <summary>
        /// Pass Phrase.
        /// </summary>
        string Passphrase { get; set; }

        /// <summary>
        /// Authentication token
        /// </summary>
        string AuthenticationToken { get; set; }

        /// <summary>
        /// Entry timestamp.
        /// </summary>
        DateTime Timestamp { get; set; }

        /// <summary>
        /// The given sort of friendly name for which vehicle the device is associated with
        /// </summary>
        string FriendlyName { get; set; }
    }
}
