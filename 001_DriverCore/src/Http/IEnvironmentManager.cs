/*
 * Contract that supplies the current server environment through a single call.
 */
using Driver.Core.Http;

namespace Driver.Core.Http
{
    public interface IEnvironmentManager
    {
        ServerEnvironment Env();
    }
}
