using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    /// <summary>
    /// Tracks the current vehicle and the local vehicle table. DeleteVehiclesAll and
    /// DeleteAllVehicles both exist with different names, so check which one a caller relies on.
    /// </summary>
    public interface IVehicleManager
    {
        /// <summary>
        /// The vehicle in use. Only the Set methods, ResetCurrentVehicle and
        /// UpdateCurrentVehicleFromAssociation change it.
        /// </summary>
        VehicleModel CurrentVehicle { get; }

        /// <summary>
        /// Looks up a vehicle by its local id.
        /// </summary>
        VehicleModel GetVehicle(int id);

        /// <summary>
        /// Looks up a vehicle by its registration.
        /// </summary>
        IVehicleModel GetVehicleByRegistration(string rego);

        /// <summary>
        /// Makes the vehicle with this registration the current vehicle.
        /// </summary>
        void SetVehicleByRegistration(string rego);

        /// <summary>
        /// Sets the current vehicle from the details on a logbook entry.
        /// </summary>
        void SetVehicleManually(LogbookEntry entry);

        /// <summary>
        /// Sets the current vehicle from the saved app settings.
        /// </summary>
        void SetVehicleFromSettings(AppSettingsModel settings);

        /// <summary>
        /// Gets the depot vehicle given the device's depot id and sets the current vehicle accordingly
        /// </summary>
        void GetVehicleByDepotId(long depotId);

        /// <summary>
        /// Returns every vehicle stored locally.
        /// </summary>
        IList<VehicleModel> GetAllLocalVehicles();

        /// <summary>
        /// Removes all local vehicles.
        /// </summary>
        void DeleteVehiclesAll();

        /// <summary>
        /// Return number of Vehicles in database
        /// </summary>
        int CountVehicles();

        /// <summary>
        /// Removes all local vehicles.
        /// </summary>
        void DeleteAllVehicles();

        /// <summary>
        /// Saves a batch of vehicles to the local table.
        /// </summary>
        void SaveVehicles(List<VehicleModel> vehicles);

        /// <summary>
        /// Saves a single vehicle to database
        /// </summary>
        int SaveVehicle(VehicleModel vehicle);

        /// <summary>
        /// Gets the vehicle odo from the given depot. Checks if the given odo from the depot is greater then the
        /// Greatest Previously Known Odo (GPKO), if so, saves that value as the GPKO and returns it. Else, returns the
        /// GPKO.
        /// </summary>
        double GetVehicleOdo(string rego, double odo);

        /// <summary>
        /// Updates the odometer value for a vehicle.
        /// </summary>
        /// <param name="rego">The vehicle's registrion.</param>
        /// <param name="odo">The odometer value.</param>
        void UpdateVehicleOdo(string rego, double odo);

        /// <summary>
        /// Builds the query string used to request vehicles for the active association. When
        /// vehicleId is given, the request asks for that one vehicle.
        /// </summary>
        string GenerateVehicleQueryString(DeviceActivationModel activeAssoc, long? vehicleId = null);

        /// <summary>
        /// Registrations of all local vehicles, for example for picking or validating a rego.
        /// </summary>
        IList<string> GetRegoForAllVehicles();

        /// <summary>
        /// Clears the current vehicle.
        /// </summary>
        void ResetCurrentVehicle();

        /// <summary>
        /// Sets the current vehicle from the association's vehicle details.
        /// </summary>
        void UpdateCurrentVehicleFromAssociation(DeviceActivationModel model);
    }
}
