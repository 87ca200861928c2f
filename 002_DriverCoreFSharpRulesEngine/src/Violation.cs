using System;
using Microsoft.FSharp.Core;

namespace Driver.Core.FSharp.RulesEngine
{
    /// <summary>
    /// A violation a rule found: PastViolation (tag 0) has ended, InViolation (tag 1) is still
    /// under way. Instances come only from the New* factories.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class Violation
    {
        /// <summary>
        /// The tag is hidden from the debugger because Tag shows the same value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [System.Diagnostics.DebuggerNonUserCode]
        internal Violation(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag => _tag;

        public bool IsPastViolation => _tag == 0;

        public bool IsInViolation => _tag == 1;

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static Violation NewPastViolation(garrirel.calculations.PastViolation item)
        {
            return new PastViolation(item);
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static Violation NewInViolation(garrirel.calculations.InViolation item)
        {
            return new InViolation(item);
        }

        [Serializable]
        public class PastViolation : Violation
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly garrirel.calculations.PastViolation item;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PastViolation(garrirel.calculations.PastViolation item) : base(0)
            {
                this.item = item;
            }

            /// <summary>
            /// The first number is the union case's index and the second is the field's index
            /// within that case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public garrirel.calculations.PastViolation Item => item;
        }

        [Serializable]
        public class InViolation : Violation
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly garrirel.calculations.InViolation item;

            [System.Diagnostics.DebuggerNonUserCode]
            internal InViolation(garrirel.calculations.InViolation item) : base(1)
            {
                this.item = item;
            }

            /// <summary>
            /// Case 1, field 0, matching the tag passed to the base constructor.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public garrirel.calculations.InViolation Item => item;
        }
    }
}
