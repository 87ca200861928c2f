using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Map
    {
        /// <summary>The pairs as a .NET dictionary; a later pair replaces an earlier one of the same key.</summary>
        public static Dictionary<TKey, TValue> toIDictionary<TKey, TValue>(FSharpList<Tuple<TKey, TValue>> pairs)
        {
            var dictionary = new Dictionary<TKey, TValue>();
            foreach (var pair in pairs)
                dictionary[pair.Item1] = pair.Item2;
            return dictionary;
        }
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Option
    {
        /// <summary>Some value gives Ok value; None gives Error error.</summary>
        public static FSharpResult<T, TError> toResult<TError, T>(TError error, FSharpOption<T> option) =>
            option == null ? FSharpResult<T, TError>.NewError(error) : FSharpResult<T, TError>.NewOk(option.Value);
    }

    /// <summary>The depot's clock.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ServerTime
    {
        public ServerTime(DateTime time)
        {
            Time = time;
        }

        public DateTime Time { get; }
    }
}
