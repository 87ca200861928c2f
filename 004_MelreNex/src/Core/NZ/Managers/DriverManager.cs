using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// The current driver and the drivers kept on the device.
    /// </summary>
    public class DriverManager : IDriverManager
    {
        DriverModel _currentDriver;
        bool _currentDriverLoaded;

        /// <summary>
        /// Kept by its depot id in the app settings, so the driver logged in before a restart is
        /// the current driver again; -1 there means none. Setting it tells the screens that show
        /// the driver.
        /// </summary>
        public DriverModel CurrentDriver
        {
            get
            {
                if (!_currentDriverLoaded)
                {
                    var driverId = new AppSettingsManager().GetAppSettings()?.DriverId ?? -1;
                    if (driverId > 0)
                        _currentDriver = GetDriverByDepotId(driverId) as DriverModel;
                    _currentDriverLoaded = true;
                }
                return _currentDriver;
            }
            set
            {
                _currentDriverLoaded = true;
                _currentDriver = value;
                if (value?.DepotId != null)
                    new AppSettingsManager().SaveDriverId(value.DepotId.Value);
                else
                    new AppSettingsManager().ClearDriverData();
                Mvx.Resolve<IMvxMessenger>().Publish(new CurrentDriverUpdatedMessage(this));
            }
        }

        /// <summary>
        /// The driver is kept without the PIN entered at login.
        /// </summary>
        public DriverModel SaveAndClearDriverPin(DriverModel driverModel)
        {
            driverModel.Pin = null;
            SaveDriver(driverModel);
            return driverModel;
        }

        public IDriverModel GetDriverByLicenseNo(string licenseNo)
        {
            return GARROTODriverDatabase.GetDriverByLicenseNo<DriverModel>(licenseNo);
        }

        public DriverSettingsModel SaveOrUpdateDriverSettingsModel(DriverSettingsModel driverSettingsModel)
        {
            var stored = GetDriverSettingsModel(driverSettingsModel.DriverId);
            driverSettingsModel.Id = stored?.Id;
            GARROTODriverDatabase.SaveItem(driverSettingsModel);
            return driverSettingsModel;
        }

        public DriverSettingsModel GetDriverSettingsModel(long driverId)
        {
            return GARROTODriverDatabase.GetAllItems<DriverSettingsModel>().FirstOrDefault(i => i.DriverId == driverId);
        }

        public IDriverModel GetDriverByDepotId(long depotId)
        {
            return GARROTODriverDatabase.GetDriverByDepotId<DriverModel>(depotId);
        }

        public IDriverModel GetDriverByName(string firstName, string lastName)
        {
            return GARROTODriverDatabase.GetDriverByFirstNameAndLastName<DriverModel>(firstName, lastName);
        }

        public IList<DriverModel> GetAllLocalDrivers()
        {
            return GARROTODriverDatabase.GetAllItems<DriverModel>().ToList();
        }

        public int CountUsers()
        {
            return GARROTODriverDatabase.CountItemsInTable<DriverModel>();
        }

        public void DeleteUsersAll()
        {
            GARROTODriverDatabase.DeleteAllRows<DriverModel>();
        }

        /// <summary>
        /// A driver already stored under the same depot id is updated in place.
        /// </summary>
        public int SaveDriver(DriverModel driver)
        {
            if (driver.ID == 0 && driver.DepotId.HasValue)
            {
                driver.ID = GARROTODriverDatabase.GetDriverByDepotId<DriverModel>(driver.DepotId.Value)?.ID ?? 0;
            }
            return GARROTODriverDatabase.SaveItem(driver);
        }
    }
}
