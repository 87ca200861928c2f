namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// A locally stored vehicle; LastOdoReading is kept in km.
    /// </summary>
    public interface IVehicleModel : IBaseAutoIncrementModel
    {
        long DepotId { get; set; }

        string Registration { get; set; }

        string Model { get; set; }

        string Make { get; set; }

        string DisplayName { get; set; }

        double LastOdoReading { get; set; }
    }
}
