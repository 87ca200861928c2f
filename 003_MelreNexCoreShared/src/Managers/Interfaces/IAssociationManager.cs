using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Http;
using MelreNex.Core.Shared.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    /// <summary>
    /// This manager is responsible for managing the Device Activation Model
    /// which is a very close representation of what the device has been associated with. 
    /// </summary>
    public interface IAssociationManager : IAssociationService
    {
        /// <summary>
        /// No setter here: callers read the model and change it through the methods below.
        /// </summary>
        DeviceActivationModel DeviceActivationModel { get; }

        Task<bool> AttemptAssociationRefresh();

        AssociationModel GetPreviousAssociation();

        /// <summary>
        /// Will Setup the First Device Activation Model for a
        /// new installation.
        /// </summary>
        /// <returns>The device authorisation model.</returns>
        DeviceActivationModel SetupDeviceAuthorisationModel();

        /// <summary>
        /// Returns all the available application modules.
        /// </summary>
        HashSet<ApplicationModule> AvailableModules { get; }

        /// <summary>
        /// Retrieves the Available types of messaging for the current
        /// Device Activation
        /// </summary>
        MessagingAvailability MessagingAvailability { get; }

        /// <summary>
        /// Attempts to update the device registration on the Authentication Service
        /// </summary>
        /// <param name="registrationId"></param>
        WebServiceResultModel UpdateRegistrationId(string registrationId);
        DeviceActivationModel GetAssociation(int id);
        DeviceActivationModel GetActiveAssociation();
        /// <summary>
        /// The result is nullable, so callers handle null as well as a zero TimeSpan.
        /// </summary>
        TimeSpan? CheckLockApp();
        /// <summary>
        /// ClearAppData and RemoveAssociation are separate calls; neither is declared to imply the
        /// other.
        /// </summary>
        void ClearAppData();
        void RemoveAssociation();
    }
}
