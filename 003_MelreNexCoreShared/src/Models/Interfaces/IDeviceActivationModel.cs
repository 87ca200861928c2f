namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// An association extended with the organisation, device details and feature flags received at
    /// activation.
    /// </summary>
    public interface IDeviceActivationModel : IAssociationModel
    {
        /// <summary>
        /// Res kit language identifier
        /// </summary>
        string Locale { get; set; }

        /// <summary>
        /// The organisation id given by the web service
        /// </summary>
        string OrganisationId { get; set; }
        
        /// <summary>
        /// The organisation name given by the the web service
        /// </summary>
        string OrganisationName { get; set; }

        /// <summary>
        /// The device make of the associated device
        /// </summary>
        string DeviceMake { get; set; }

        /// <summary>
        /// The device model of the associated device
        /// </summary>
        string DeviceModel { get; set; }

        /// <summary>
        /// If set during association then the id of the vehicle associated, otherwise will be set later.
        /// </summary>
        long? AssociatedVehicleId { get; set; }

        /// <summary>
        /// Flag to indicate if the logbook functionality is enabled
        /// </summary>
        bool IsLogbookEnabled { get; set; }

        ///<summary>
        /// Flag to indicate is the MessageTab / options are valid / Available
        ///</summary>
        bool IsMessagingEnabled { get; set; }

    }
}
