/*
 * Contract for fetching all of the organization's drivers or a single one by ID, each returned as
 * a result carrying a logbook driver error.
 */
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    public interface ILogbookDriverService
	{
		Task<FSharpResult<AllDriverResponse, LogbookDriverError>> AllOrganizationDrivers();
		Task<FSharpResult<SingleDriverModelResponse, LogbookDriverError>> SingleOrganizationDriver(long driverId);
    }
}
