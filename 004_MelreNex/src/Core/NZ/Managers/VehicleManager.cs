/*
 * Holds the current vehicle in memory and reads and writes vehicles in the device database. The
 * current vehicle is chosen by registration, depot id, app settings or the active association. A
 * registration that is not stored gives a new unsaved vehicle, while a depot id that is not stored
 * keeps the previous current vehicle. Saves merge a new vehicle into a stored one with the same
 * registration, and GetVehicleOdo keeps the stored reading from going down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// The current vehicle and the vehicles kept on the device.
    /// </summary>
    public class VehicleManager : IVehicleManager
    {
        // Until a vehicle is set, one without a registration, which the screens show as a new vehicle.
        public VehicleModel CurrentVehicle { get; private set; } = new VehicleModel(string.Empty, null);

        public VehicleModel GetVehicle(int id)
        {
            return GARROTODriverDatabase.GetItem<VehicleModel>(id);
        }

        public IVehicleModel GetVehicleByRegistration(string rego)
        {
            return GARROTODriverDatabase.GetVehicleByRego<VehicleModel>(rego);
        }

        public void SetVehicleByRegistration(string rego)
        {
            // An unknown registration gives a vehicle held in memory only; nothing is saved.
            CurrentVehicle = GARROTODriverDatabase.GetVehicleByRego<VehicleModel>(rego) ?? new VehicleModel(rego, null);
        }

        public void SetVehicleManually(LogbookEntry entry)
        {
            // A null entry or an empty registration leaves the current vehicle unchanged.
            if (!string.IsNullOrEmpty(entry?.VehicleRego))
            {
                SetVehicleByRegistration(entry.VehicleRego);
            }
        }

        public void SetVehicleFromSettings(AppSettingsModel settings)
        {
            if (settings == null)
            {
                return;
            }

            // A depot vehicle id takes precedence over an unknown-vehicle registration; with
            // neither, the current vehicle stays as it is.
            if (settings.VehicleId != 0)
            {
                GetVehicleByDepotId(settings.VehicleId);
            }
            else if (!string.IsNullOrEmpty(settings.UnknownVehicleRego))
            {
                CurrentVehicle = new VehicleModel(settings.UnknownVehicleRego, null) { LastOdoReading = settings.UnknownVehicleOdo };
            }
        }

        public void GetVehicleByDepotId(long depotId)
        {
            // When no stored vehicle has this depot id, the current vehicle is kept, which can be
            // null after ResetCurrentVehicle.
            CurrentVehicle = GARROTODriverDatabase.GetVehicleByDepotId<VehicleModel>(depotId) ?? CurrentVehicle;
        }

        public IList<VehicleModel> GetAllLocalVehicles()
        {
            return GARROTODriverDatabase.GetAllItems<VehicleModel>().ToList();
        }

        public void DeleteVehiclesAll()
        {
            GARROTODriverDatabase.DeleteAllRows<VehicleModel>();
        }

        public int CountVehicles()
        {
            return GARROTODriverDatabase.CountItemsInTable<VehicleModel>();
        }

        public void DeleteAllVehicles()
        {
            DeleteVehiclesAll();
        }

        public void SaveVehicles(List<VehicleModel> vehicles)
        {
            // All vehicles are saved in one transaction, each through SaveVehicle's merge.
            GARROTODriverDatabase.PleaseDo(() => vehicles.ForEach(i => SaveVehicle(i)));
        }

        /// <summary>
        /// A vehicle already stored under the same registration is updated in place, keeping the
        /// greater odometer reading.
        /// </summary>
        public int SaveVehicle(VehicleModel vehicle)
        {
            var stored = GARROTODriverDatabase.GetVehicleByRego<VehicleModel>(vehicle.Registration);
            // Only a vehicle without an ID is merged. Example: stored ID 7 at 120000 and incoming
            // ID 0 at 119500 saves as ID 7 with 120000.
            if (vehicle.ID == 0 && stored != null)
            {
                vehicle.ID = stored.ID;
                vehicle.LastOdoReading = Math.Max(vehicle.LastOdoReading, stored.LastOdoReading);
            }
            return GARROTODriverDatabase.SaveItem(vehicle);
        }

        public double GetVehicleOdo(string rego, double odo)
        {
            var vehicle = GARROTODriverDatabase.GetVehicleByRego<VehicleModel>(rego);
            if (vehicle == null)
            {
                // An unknown registration returns the given reading without storing anything.
                return odo;
            }

            // Example: with 5000 stored, odo 4800 returns 5000, while odo 5200 is saved and
            // returned.
            if (odo > vehicle.LastOdoReading)
            {
                vehicle.LastOdoReading = odo;
                GARROTODriverDatabase.SaveItem(vehicle);
            }
            return vehicle.LastOdoReading;
        }

        public void UpdateVehicleOdo(string rego, double odo)
        {
            var vehicle = GARROTODriverDatabase.GetVehicleByRego<VehicleModel>(rego);
            if (vehicle != null)
            {
                // Unlike GetVehicleOdo, this sets the reading even when it is lower.
                vehicle.LastOdoReading = odo;
                GARROTODriverDatabase.SaveItem(vehicle);
            }

            // The in-memory current vehicle is updated too, including an unsaved one that the
            // database lookup cannot find.
            if (CurrentVehicle != null && CurrentVehicle.Registration == rego)
            {
                CurrentVehicle.LastOdoReading = odo;
            }
        }

        public string GenerateVehicleQueryString(DeviceActivationModel activeAssoc, long? vehicleId = null)
        {
            // Only the organisation id is escaped. Example: org "a b" with vehicle 12 gives
            // orgId=a%20b&vehicleId=12, and no association gives orgId=.
            var query = "orgId=" + Uri.EscapeDataString(activeAssoc?.OrganisationId ?? string.Empty);
            return vehicleId.HasValue ? query + "&vehicleId=" + vehicleId.Value : query;
        }

        public IList<string> GetRegoForAllVehicles()
        {
            return GetAllLocalVehicles().Select(i => i.Registration).ToList();
        }

        public void ResetCurrentVehicle()
        {
            CurrentVehicle = null;
        }

        public void UpdateCurrentVehicleFromAssociation(DeviceActivationModel model)
        {
            if (model == null)
            {
                return;
            }

            // The associated vehicle id takes precedence over the registration.
            if (model.AssociatedVehicleId.HasValue)
            {
                GetVehicleByDepotId(model.AssociatedVehicleId.Value);
            }
            else if (!string.IsNullOrEmpty(model.VehicleRegistration))
            {
                SetVehicleByRegistration(model.VehicleRegistration);
            }
        }
    }
}
