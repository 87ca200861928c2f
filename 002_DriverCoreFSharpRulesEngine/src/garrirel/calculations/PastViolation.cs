/*
 * Holds an ended violation as a record whose three fields are set once in the constructor and
 * never changed. Each property returns its field, and the Field attributes number them 0 to 2 in
 * constructor order, the order F# code sees the record's fields in.
 */
using System;
using Driver.Core.FSharp.RulesEngine;
using Microsoft.FSharp.Core;

namespace garrirel.calculations
{
    /// <summary>
    /// A violation that has ended: it ran from startTime to endTime.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class PastViolation
    {
        internal readonly DateTime _startTime;
        internal readonly DateTime _endTime;
        internal readonly ViolationKind _kind;

        /// <summary>
        /// Values are stored as given: nothing here checks that endTime falls after startTime.
        /// </summary>
        public PastViolation(DateTime startTime, DateTime endTime, ViolationKind kind)
        {
            _startTime = startTime;
            _endTime = endTime;
            _kind = kind;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public DateTime startTime => _startTime;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public DateTime endTime => _endTime;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public ViolationKind kind => _kind;
    }
}
