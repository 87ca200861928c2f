/*
 * Contract for saving an authorization response through a single call.
 */
using Driver.Core.Http;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    public interface ISaveAuth
    {
        void SaveAuthorization(AuthResponse r);
    }
}
