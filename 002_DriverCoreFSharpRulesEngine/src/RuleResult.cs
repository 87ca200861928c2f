using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core.FSharp.RulesEngine
{
    /// <summary>
    /// A rule after the activities were applied to it, with the violations it found, newest first.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RuleResult
    {
        internal readonly HosRule _rule;
        internal readonly FSharpList<Violation> _violations;

        public RuleResult(HosRule rule, FSharpList<Violation> violations)
        {
            _rule = rule;
            _violations = violations;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public HosRule rule => _rule;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<Violation> violations => _violations;
    }
}
