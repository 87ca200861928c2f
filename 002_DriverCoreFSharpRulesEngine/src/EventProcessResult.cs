using System;
using garrirel.calculations;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core.FSharp.RulesEngine
{
    /// <summary>
    /// What the rules give at one event: each rule's result, the time remaining, the current and
    /// past violations, the time worked and the rest taken.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class EventProcessResult
    {
        /// <summary>
        /// Fields are set once in the constructor and never change afterwards.
        /// </summary>
        internal readonly System.TimeSpan _eventTime;
        internal readonly FSharpList<RuleResult> _ruleResults;
        internal readonly System.TimeSpan _remainingTime;
        internal readonly FSharpList<InViolation> _inViolations;
        internal readonly FSharpList<PastViolation> _pastViolations;
        internal readonly System.TimeSpan _timeWorked;
        internal readonly System.TimeSpan _restValue;

        /// <summary>
        /// The parameter order matches the Field indexes 0 to 6 below. F# code builds and reads the
        /// record by that order, so keep the two in step.
        /// </summary>
        public EventProcessResult(System.TimeSpan eventTime, FSharpList<RuleResult> ruleResults, System.TimeSpan remainingTime, FSharpList<InViolation> inViolations, FSharpList<PastViolation> pastViolations, System.TimeSpan timeWorked, System.TimeSpan restValue)
        {
            _eventTime = eventTime;
            _ruleResults = ruleResults;
            _remainingTime = remainingTime;
            _inViolations = inViolations;
            _pastViolations = pastViolations;
            _timeWorked = timeWorked;
            _restValue = restValue;
        }

        /// <summary>
        /// The index is the field's position in the F# record, and F# reflection reads the fields
        /// in this order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public System.TimeSpan eventTime => _eventTime;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<RuleResult> ruleResults => _ruleResults;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public System.TimeSpan remainingTime => _remainingTime;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpList<InViolation> inViolations => _inViolations;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpList<PastViolation> pastViolations => _pastViolations;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public System.TimeSpan timeWorked => _timeWorked;

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public System.TimeSpan restValue => _restValue;
    }
}
