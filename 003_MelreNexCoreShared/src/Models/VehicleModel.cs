using MelreNex.Core.Shared.Models.Interfaces;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A vehicle known to the device, from the depot's list or typed by the driver.
    /// </summary>
    public class VehicleModel : BaseAutoIncrementModel, IVehicleModel
    {
        public long DepotId { get; set; }

        public string Registration { get; set; }

        public string Model { get; set; }

        public string Make { get; set; }

        public string DisplayName { get; set; }

        public double LastOdoReading { get; set; }

        public VehicleModel()
        {
        }

        public VehicleModel(string registration, string model)
        {
            Registration = registration;
            Model = model;
        }
    }
}
