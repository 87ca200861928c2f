/*
 * Contract for updating settings asynchronously, with a boolean outcome.
 */
using System.Threading.Tasks;

namespace Driver.Core
{
    public interface ISettingsUpdateService
    {
        Task<bool> UpdateSettings();
    }
}
