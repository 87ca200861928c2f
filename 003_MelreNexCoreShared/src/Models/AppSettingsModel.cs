/*
 * Stores persisted app state as one auto-increment record: prior app version, selected driver and
 * vehicle ids, logbook registration, and the UnknownVehicleRego and UnknownVehicleOdo values.
 */
using MelreNex.Core.Shared.Repository.Attributes;
using MelreNex.Core.Shared.Models.Interfaces;

namespace MelreNex.Core.Shared.Models
{
    public class AppSettingsModel : BaseAutoIncrementModel, IAppSettingsModel
    {
        public string PreviousAppVersion { get; set; }
        public long DriverId { get; set; }
        public long VehicleId { get; set; }
        public string LogbookRegistrationNumber { get; set; }
		public string UnknownVehicleRego { get; set; }
		public double UnknownVehicleOdo { get; set; }
    }
}
