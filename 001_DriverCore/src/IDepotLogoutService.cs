/*
 * Contract for logging out, either as a void call or as an awaitable task.
 */
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    public interface IDepotLogoutService
    {
        void Logout();
        Task<Unit> LogoutAsync();
    }
}
