/*
 * Extends an association with locale, organisation details, device make and model, an optional
 * vehicle id and four feature flags. Because it inherits from AssociationModel, the same
 * table-style fields and ID apply. Its full constructor builds on the base constructor.
 */
using MelreNex.Core.Shared.Models.Interfaces;

namespace MelreNex.Core.Shared.Models
{
    public class DeviceActivationModel : AssociationModel, IDeviceActivationModel
    {
        public string Locale { get; set; }
        public string OrganisationId { get; set; }
        public string OrganisationName { get; set; }
        public string OrganisationAddress { get; set; }
        public string DeviceMake { get; set; }
        public string DeviceModel { get; set; }
        /// <summary>
        /// Nullable, so "no associated vehicle" is null rather than zero.
        /// </summary>
        public long? AssociatedVehicleId { get; set; }

        public DeviceActivationModel()
        {
        }

        /// <summary>
        /// The base constructor runs first, so the record is inactive and timestamped with local
        /// time before make and model are added; Locale and organisation fields stay null.
        /// </summary>
        public DeviceActivationModel(string deviceID, string deviceMake, string deviceModel, string registration, string authToken) : base (deviceID, registration, authToken)
        {
            DeviceMake = deviceMake;
            DeviceModel = deviceModel;
        }

	    /// <summary>
	    /// These flags are never set by a constructor and default to false.
	    /// </summary>
	    public bool IsLogbookEnabled { get; set; }
		public bool IsMessagingEnabled { get; set; }
		public bool IsCasualUser { get; set; }
        public bool IsVehicleMessaging { get; set; }
    }
}
