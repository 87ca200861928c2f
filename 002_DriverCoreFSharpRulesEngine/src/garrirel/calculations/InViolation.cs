using System;
using Driver.Core.FSharp.RulesEngine;
using Microsoft.FSharp.Core;

namespace garrirel.calculations
{
    /// <summary>
    /// A violation still under way: it started at startTime and has no end yet.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class InViolation
    {
        internal readonly DateTime _startTime;
        internal readonly ViolationKind _kind;

        public InViolation(DateTime startTime, ViolationKind kind)
        {
            _startTime = startTime;
            _kind = kind;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public DateTime startTime => _startTime;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public ViolationKind kind => _kind;
    }
}
