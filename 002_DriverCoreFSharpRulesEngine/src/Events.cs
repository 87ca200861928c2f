using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core.FSharp.RulesEngine
{
    /// <summary>
    /// A driver's duty changes in time order, from start (the driver is resting before it) up to
    /// now.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Events
    {
        internal readonly DateTime _start;
        internal readonly FSharpList<Tuple<DutyStatus, DateTime>> _events;
        internal readonly DateTime _now;

        public Events(DateTime start, FSharpList<Tuple<DutyStatus, DateTime>> events, DateTime now)
        {
            _start = start;
            _events = events;
            _now = now;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public DateTime start => _start;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<Tuple<DutyStatus, DateTime>> events => _events;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public DateTime now => _now;
    }
}
