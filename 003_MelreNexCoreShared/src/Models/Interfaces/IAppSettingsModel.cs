namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// Locally saved app settings. The UnknownVehicle values hold a manually entered vehicle when
    /// VehicleId does not point to a known one.
    /// </summary>
    public interface IAppSettingsModel: IBaseAutoIncrementModel
    {
        /// <summary>
        /// Driver id for remote host
        /// </summary>
        long DriverId { get; set; }

        /// <summary>
        /// app version during the app was last used
        /// </summary>
        string PreviousAppVersion { set; get; }

        /// <summary>
        /// Vehicle id for robot host
        /// </summary>
        long VehicleId { get; set; }

        /// <summary>
        /// Vehicle rego entered manually
        /// </summary>
        string UnknownVehicleRego { get; set; }

        /// <summary>
        /// Vehicle odo entered manually
        /// </summary>
        double UnknownVehicleOdo { get; set; }
    }
}
