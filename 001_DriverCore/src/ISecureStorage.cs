/*
 * Contract for writing and reading string values by key, asynchronously.
 */
using System.Threading.Tasks;

namespace Driver.Core
{
    public interface ISecureStorage
    {
        Task SetAsync(string key, string value);
        Task<string> GetAsync(string key);
    }
}
