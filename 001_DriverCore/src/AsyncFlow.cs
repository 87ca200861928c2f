/*
 * Lets C# code compose F# async workflows by sending Return, Delay, Bind and TryWith through the
 * F# default async builder. Each C# delegate is wrapped as an FSharpFunc so the builder can call
 * it.
 */
namespace Driver.Core
{
    using System;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;

    internal static class AsyncFlow
    {
        private static FSharpAsyncBuilder builder
        {
            get
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder;
            }
        }

        internal static FSharpAsync<T> Return<T>(T value)
        {
            return builder.Return(value);
        }

        /// <summary>
        /// The body delegate runs only when the returned computation starts, and again on each
        /// start. It does not run when Delay is called.
        /// </summary>
        internal static FSharpAsync<T> Delay<T>(Func<FSharpAsync<T>> body)
        {
            return builder.Delay(FSharpFunc<Unit, FSharpAsync<T>>.FromConverter(_ => body()));
        }

        internal static FSharpAsync<U> Bind<T, U>(FSharpAsync<T> computation, Func<T, FSharpAsync<U>> binder)
        {
            return builder.Bind(computation, FSharpFunc<T, FSharpAsync<U>>.FromConverter(value => binder(value)));
        }

        internal static FSharpAsync<T> TryWith<T>(FSharpAsync<T> computation, Func<Exception, FSharpAsync<T>> handler)
        {
            return builder.TryWith(computation, FSharpFunc<Exception, FSharpAsync<T>>.FromConverter(ex => handler(ex)));
        }
    }
}
