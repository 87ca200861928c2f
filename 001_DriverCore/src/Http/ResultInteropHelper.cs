/*
 * Extension methods let C# code consume F# Result and option values by passing one callback per
 * case; exactly one callback runs for each value.
 */
using System;
using Microsoft.FSharp.Core;

namespace Driver.Core.Http
{
    /// <summary>Lets C# callers branch on an F# Result.</summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class ResultInteropHelper
    {
        public static void Match<T, TError>(this FSharpResult<T, TError> result, Action<T> success, Action<TError> error)
        {
            if (result.IsOk)
                success(result.ResultValue);
            else
                error(result.ErrorValue);
        }

        /// <summary>Branches on an F# option: some with its value, or none.</summary>
        public static void Match<T>(this FSharpOption<T> option, Action<T> some, Action none)
        {
            // The static getter is used because an F# None is null, and calling an instance member
            // on it would throw.
            if (FSharpOption<T>.get_IsSome(option))
                some(option.Value);
            else
                none();
        }

        /// <summary>
        /// Returns the result of whichever callback matches the case, so both callbacks must
        /// produce the same type.
        /// </summary>
        public static TResult Map<T, TError, TResult>(this FSharpResult<T, TError> result, Func<T, TResult> success, Func<TError, TResult> error)
        {
            return result.IsOk ? success(result.ResultValue) : error(result.ErrorValue);
        }
    }
}
