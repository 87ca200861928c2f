/*
 * Turns a result holding an async in either branch into one deferred async that runs whichever
 * branch is present.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

namespace Driver.Core
{
    public static class Async
    {
        public static FSharpAsync<T> sequenceResult<T>(FSharpResult<FSharpAsync<T>, FSharpAsync<T>> r)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<T>>(unitVar =>
            {
                // Both branches hold an async, and the choice is made only when the delayed async
                // starts.
                if (r.IsError)
                    return r.ErrorValue;
                return r.ResultValue;
            }));
        }
    }
}
