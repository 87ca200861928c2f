/*
 * Declares three contracts: the current driver's ID, which may be null, the driver count for the
 * device, and two async login-status checks.
 */
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    public interface ICurrentDriver
    {
        long? CurrentDriverId { get; }
    }

    public interface IDatabaseService
    {
        int GetDriverCountForDevice();
    }

    public interface ILoginValidator
    {
        Task<DriverLoginStatus> IsDeviceSharedAndDriverLoggedOut();

        Task<DriverLoginStatus> GetDriverLoginStatus();
    }
}
