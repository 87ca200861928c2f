/*
 * Contract for storing HERE Maps credentials from a response and reading them back as an async
 * option.
 */
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    public interface IHereMapsService
    {
        Task SetCredentials(HereMapsCredentialsResponse response);
        FSharpAsync<FSharpOption<HereMapsCredentials>> GetCredentials();
    }
}
