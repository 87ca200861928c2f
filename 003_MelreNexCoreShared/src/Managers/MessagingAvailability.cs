using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Managers
{
    /// <summary>
    /// Defines the available types of Messaging.
    /// </summary>
    public enum MessagingAvailability
    {
        /// <summary>
        /// Indicates that no messaging is available
        /// </summary>
        None = 0,

        /// <summary>
        /// Equipped with an InVehicle device.
        /// </summary>
        DriverCentric = 1,

        /// <summary>
        /// Encompasses Casual Users and Drivers following the
        /// implementation of Theia (Vehicle Messaging)
        /// </summary>
        VehicleCentric = 2,
        // Names the code also uses for the members above; each shares its member's value.
        NotAvailable = None, Disabled = None,
        WithoutVehicleMessaging = DriverCentric, Available = DriverCentric,
        WithVehicleMessaging = VehicleCentric, Asset = VehicleCentric,
        ReadOnly = 3
    }
}
