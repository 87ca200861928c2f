/*
 * Declares driver operations: a settable CurrentDriver shared by callers, lookups by license
 * number, depot id or first and last name, and listing and counting local drivers. It also covers
 * saving a driver or its settings and deleting all users.
 */
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface IDriverManager
    {
        DriverModel CurrentDriver { get; set; }

        DriverModel SaveAndClearDriverPin(DriverModel driverModel);
        IDriverModel GetDriverByLicenseNo(string licenseNo);
        DriverSettingsModel SaveOrUpdateDriverSettingsModel(DriverSettingsModel driverSettingsModel);

        DriverSettingsModel GetDriverSettingsModel(long driverId);

        IDriverModel GetDriverByDepotId(long depotId);

        IDriverModel GetDriverByName(string firstName, string lastName);
        IList<DriverModel> GetAllLocalDrivers();

        int CountUsers();
        void DeleteUsersAll();
        int SaveDriver(DriverModel driver);
    }
}
