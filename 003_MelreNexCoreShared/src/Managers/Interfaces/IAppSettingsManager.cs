/*
 * Contract for app settings: a demo-mode flag, reading the whole settings model, saving driver,
 * vehicle and registration details and the previous app version, and clearing driver or vehicle
 * data.
 */
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface IAppSettingsManager
    {
        bool IsDemoModeActive { get; set; }

        AppSettingsModel GetAppSettings();

        void SavePreviousAppVersionNumber(string appVersion);

        void SaveDriverId(long driverId);

        void SaveLogbookRegistrationNumber(string logbookRegistrationNumber);

        void SaveVehicleId(long vehicleId);

        void SaveUnknownVehicle(string rego, double odo);

        void ClearDriverData();

        void ClearVehicleData();
    }
}
