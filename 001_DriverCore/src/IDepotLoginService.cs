/*
 * Contract for logging a driver in to the depot, in a normal and a forced form, each returning a
 * login status or a web error.
 */
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Driver.Core.Http;

namespace Driver.Core
{
    public interface IDepotLoginService
    {
        Task<FSharpResult<LoginStatus, WebError>> Login(long driverId);
        Task<FSharpResult<LoginStatus, WebError>> LoginForce(long driverId);
    }
}
