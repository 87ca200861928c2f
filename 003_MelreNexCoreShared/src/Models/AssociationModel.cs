/*
 * Records the link between a device and a vehicle registration, including the authentication
 * token, passphrase, timestamp and an IsActive flag, keyed by the inherited auto-increment ID. The
 * three-argument constructor fills these and takes its timestamp from the Mvx-resolved
 * ITimeManager. The empty constructor leaves every property at its default.
 */
using System;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository.Attributes;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;

namespace MelreNex.Core.Shared.Models
{
    public class AssociationModel : BaseAutoIncrementModel, IAssociationModel
    {
        public bool IsActive { get; set; }
        public string VehicleRegistration { get; set; }
        public string DeviceID { get; set; }
        public string RegistrationID { get; set; }
        public string Passphrase { get; set; }
        public string AuthenticationToken { get; set; }
        public DateTime Timestamp { get; set; }
        public string FriendlyName { get; set; }
        public string VehicleModel { get; set; }

        public AssociationModel()
        {

        }

        /// <summary>
        /// A new association always starts inactive, with Passphrase and FriendlyName set to empty
        /// strings rather than null; RegistrationID and VehicleModel are not set and stay null.
        /// </summary>
        public AssociationModel(string deviceID, string registration, string authToken)
        {
            IsActive = false;
            // Local time, not CurrentDateTime, so this timestamp follows the device clock's zone;
            // it needs ITimeManager registered with Mvx.
            Timestamp = Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;
            DeviceID = deviceID;
            AuthenticationToken = authToken;
            Passphrase = string.Empty;
            VehicleRegistration = registration;
            FriendlyName = string.Empty;
        }
    }
}
