/*
 * Contract for producing a driver's HOS counter result, or a rules engine error, from the driver
 * ID.
 */
using Driver.Core;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    public interface IRulesEngine
    {
        Task<FSharpResult<HosCounterResult, RulesEngineError>> LoadAndExecute (long driverId);
    }
}
