/*
 * Reads and updates the stored app settings record held in GARROTODriverDatabase. Every Save and
 * Clear method uses the same read-modify-write: load the record, create a fresh one if none exists
 * yet, change one or two fields, and save the whole record back. The other fields are carried over
 * unchanged. IsDemoModeActive lives only in memory and is never written to the database;
 * SyncService checks it before going to the server.
 */
using Cirrious.CrossCore;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.NZ.Managers
{
    public class AppSettingsManager : IAppSettingsManager
    {
        /// <summary>
        /// Exists only in memory, so it is lost when this instance goes away.
        /// </summary>
        public bool IsDemoModeActive { get; set; }

        #region IAppSettingsManager implementation

        public AppSettingsModel GetAppSettings()
        {
            // The methods below treat a null result as "no record saved yet".
            AppSettingsModel appSettings = GARROTODriverDatabase.GetAppSettings<AppSettingsModel>();
            return appSettings;
        }

        public void SaveDriverId(long driverId)
        {
            var appSettings = this.GetAppSettings();

            // On first use nothing is stored, so a new record is created. All its other fields
            // keep their default values.
            if (appSettings == null)
            {
                appSettings = new AppSettingsModel();
            }
            // Only the driver id changes; the vehicle fields saved earlier are kept.
            appSettings.DriverId = driverId;
            GARROTODriverDatabase.SaveItem(appSettings);
        }

        public void SavePreviousAppVersionNumber(string appVersion)
        {
            var appSettings = this.GetAppSettings();

            if (appSettings == null)
            {
                appSettings = new AppSettingsModel();
            }
            // The previous version is kept in the same record, so saving it also saves back every
            // other field that was loaded.
            appSettings.PreviousAppVersion = appVersion;
            GARROTODriverDatabase.SaveItem(appSettings);
        }

        public void SaveLogbookRegistrationNumber(string logbookRegistrationNumber)
        {
            var appSettings = this.GetAppSettings();

            if (appSettings == null)
            {
                appSettings = new AppSettingsModel();
            }
            // Stored as given; null or empty values are not checked.
            appSettings.LogbookRegistrationNumber = logbookRegistrationNumber;
            GARROTODriverDatabase.SaveItem(appSettings);
        }


        public void SaveVehicleId(long vehicleId)
        {
            var appSettings = this.GetAppSettings();

            if (appSettings == null)
            {
                appSettings = new AppSettingsModel();
            }

            // Choosing a known vehicle clears the unknown registration, so the two are never both
            // set by this method. The unknown odometer is left as it was.
            appSettings.VehicleId = vehicleId;
            appSettings.UnknownVehicleRego = string.Empty;

            GARROTODriverDatabase.SaveItem(appSettings);
        }

        public void SaveUnknownVehicle(string rego, double odo)
        {
            var appSettings = this.GetAppSettings();

            if (appSettings == null)
            {
                appSettings = new AppSettingsModel();
            }

            appSettings.UnknownVehicleRego = rego;
            appSettings.UnknownVehicleOdo = odo;
            // -1 stands for "no known vehicle" while an unknown vehicle's registration and
            // odometer are recorded.
            appSettings.VehicleId = -1;

            GARROTODriverDatabase.SaveItem(appSettings);
        }

        public void ClearDriverData()
        {
            var appSettings = this.GetAppSettings();

            if (appSettings == null)
            {
                appSettings = new AppSettingsModel();
            }
            // -1 marks "no driver". The vehicle fields and the other settings stay as they are.
            appSettings.DriverId = -1;

            GARROTODriverDatabase.SaveItem(appSettings);
        }

        public void ClearVehicleData()
        {
            var appSettings = this.GetAppSettings();
            if (appSettings == null)
            {
                appSettings = new AppSettingsModel();
            }

            // Only the unknown-vehicle fields are reset, with the odometer set to 0. VehicleId is
            // not changed, so a known vehicle stays selected.
            appSettings.UnknownVehicleRego = string.Empty;
            appSettings.UnknownVehicleOdo = 0;

            GARROTODriverDatabase.SaveItem(appSettings);
        }

        #endregion
    }
}
