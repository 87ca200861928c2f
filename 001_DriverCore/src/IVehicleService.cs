/*
 * Contract for fetching vehicles, either the full list or one by ID; each call returns a result
 * that carries a vehicle error on failure.
 */
using System.Threading.Tasks;
using Driver.Core;

namespace Driver.Core
{
    public interface IVehicleService
    {
        Task<Microsoft.FSharp.Core.FSharpResult<
            Microsoft.FSharp.Collections.FSharpList<VehicleResponseEntry>, 
            VehicleError>> GetVehicles();

        Task<Microsoft.FSharp.Core.FSharpResult<
            VehicleResponseEntry, 
            VehicleError>> GetVehicle(long Id);
    }
}
