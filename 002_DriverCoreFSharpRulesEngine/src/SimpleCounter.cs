/*
 * SimpleCounter is a tagged counter state with five cases: Full, Depleting, Empty, Overdue and
 * Resting. Empty carries no data and is one shared instance. Resting carries a Rest, and the other
 * three each carry a long. Each case has its own nested subclass that holds the value in a
 * readonly field, and the base class stores only an integer tag. Code outside the assembly creates
 * values only through the NewX factories or Empty. Equality, hashing and ordering first compare
 * the tags and then the carried values, so every instance behaves as an immutable value.
 */
namespace Driver.Core.FSharp.RulesEngine
{
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The tag numbers follow the declared case order (Full 0, Depleting 1, Empty 2, Overdue 3,
    /// Resting 4), and comparison ordering depends on that numbering, so reordering or inserting
    /// cases changes how values sort.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class SimpleCounter : IEquatable<SimpleCounter>, IStructuralEquatable, IComparable<SimpleCounter>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Full holds its value in a readonly field that is set once by the internal constructor,
        /// so a Full instance never changes after creation.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(SimpleCounter.FullProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Full : SimpleCounter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly long item;

            [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
            public long Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            /// <summary>
            /// Passing 0 to the base constructor fixes the tag that IsFull, CompareTo, Equals and
            /// GetHashCode use to recognise this case and to cast safely to Full.
            /// </summary>
            [DebuggerNonUserCode]
            internal Full(long item) : base(0)
            {
                this.item = item;
            }
        }

        /// <summary>
        /// Depleting has the same shape as Full but uses tag 1, so a Depleting and a Full with the
        /// same number are never equal.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(SimpleCounter.DepletingProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Depleting : SimpleCounter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly long item;

            [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public long Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            /// <summary>
            /// Tag 1 must match the case index that CompareTo, Equals and GetHashCode switch on.
            /// </summary>
            [DebuggerNonUserCode]
            internal Depleting(long item) : base(1)
            {
                this.item = item;
            }
        }

        /// <summary>
        /// Empty always returns the same cached instance, so two Empty values are also
        /// reference-equal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
        public static SimpleCounter Empty
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get
            {
                return SimpleCounter._unique_Empty;
            }
        }

        /// <summary>
        /// Overdue uses tag 3, which places it after Empty and before Resting when values are
        /// sorted.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(SimpleCounter.OverdueProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Overdue : SimpleCounter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly long item;

            [CompilationMapping(SourceConstructFlags.Field, 3, 0), DebuggerNonUserCode]
            public long Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            [DebuggerNonUserCode]
            internal Overdue(long item) : base(3)
            {
                this.item = item;
            }
        }

        /// <summary>
        /// Resting is the only case that carries a Rest rather than a long, so its comparison,
        /// equality and hashing are handed to Rest's own methods.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(SimpleCounter.RestingProxy))]
        public class Resting : SimpleCounter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Rest item;

            [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public Rest Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            /// <summary>
            /// Tag 4 is the highest, so a Resting value sorts after every other case no matter what
            /// its Rest holds.
            /// </summary>
            [DebuggerNonUserCode]
            internal Resting(Rest item) : base(4)
            {
                this.item = item;
            }
        }

        /// <summary>
        /// Tag is the cheapest way to tell cases apart; switching on it avoids type tests.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
        public int Tag { [DebuggerNonUserCode] get { return this._tag; }  }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// This single instance backs the Empty property, and it is built with tag 2 directly
        /// because Empty has no subclass of its own.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly SimpleCounter _unique_Empty = new SimpleCounter(2);

        /// <summary>
        /// The constructor takes the tag as given, so each subclass must pass its own case number
        /// for the Is properties and the switches to work.
        /// </summary>
        [DebuggerNonUserCode]
        internal SimpleCounter(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Each Is property is a plain tag comparison, which stays correct only while the
        /// subclasses pass matching tags.
        /// </summary>
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsFull { [DebuggerNonUserCode] get { return (this._tag == 0); } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
        public bool IsDepleting { [DebuggerNonUserCode] get { return (this._tag == 1); } }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsEmpty { [DebuggerNonUserCode] get { return (this._tag == 2); } }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsOverdue { [DebuggerNonUserCode] get { return (this._tag == 3); } }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsResting { [DebuggerNonUserCode] get { return (this._tag == 4); } }

        /// <summary>
        /// The factories do no validation, so any long, including zero or a negative value, is
        /// accepted as the carried value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static SimpleCounter NewFull(long item)
        {
            return new SimpleCounter.Full(item);
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static SimpleCounter NewDepleting(long item)
        {
            return new SimpleCounter.Depleting(item);
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static SimpleCounter NewOverdue(long item)
        {
            return new SimpleCounter.Overdue(item);
        }

        /// <summary>
        /// A null Rest passes straight through to the Resting case without a check.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static SimpleCounter NewResting(Rest item)
        {
            return new SimpleCounter.Resting(item);
        }

        /// <summary>
        /// The DebuggerDisplay attributes on the class and its cases call this method to produce
        /// the text the debugger shows for a value.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SimpleCounter, string>>(
                new PrintfFormat<FSharpFunc<SimpleCounter, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// The formatted text names the case and its carried value, using the "%+A" structured
        /// format.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SimpleCounter, string>>(
                new PrintfFormat<FSharpFunc<SimpleCounter, string>, Unit, string, string, SimpleCounter>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Values are ordered first by tag and then by the carried value. For example, Full 9
        /// against Overdue 1 returns 0 - 3 = -3, because the case decides the order before the
        /// numbers are looked at.
        /// </summary>
        public int CompareTo(SimpleCounter obj)
        {
            if (this == null)
            {
                return (!(obj == null)) ? -1 : 0;
            }
            if (obj != null)
            {
                int tag = this._tag;
                int num2 = obj._tag;
                // The raw tag difference is returned here, so callers should test only the sign.
                // Full versus Resting gives -4, not -1.
                if (tag != num2)
                {
                    return (tag - num2);
                }
                switch (this.Tag)
                {
                    case 0:
                    {
                        Full full = (Full) this;
                        Full full2 = (Full) obj;
                        long item = full.item;
                        long num4 = full2.item;
                        // The longs are compared explicitly rather than subtracted, so extreme
                        // values such as long.MinValue against long.MaxValue cannot overflow. The
                        // result is always -1, 0 or 1.
                        if (item < num4)
                        {
                            return -1;
                        }
                        return ((item > num4) ? 1 : 0);
                    }
                    case 1:
                    {
                        Depleting depleting = (Depleting) this;
                        Depleting depleting2 = (Depleting) obj;
                        long num5 = depleting.item;
                        long num6 = depleting2.item;
                        if (num5 < num6)
                        {
                            return -1;
                        }
                        return ((num5 > num6) ? 1 : 0);
                    }
                    // Both values are the Empty case and carry no data, so they are equal.
                    case 2:
                        return 0;

                    case 3:
                    {
                        Overdue overdue = (Overdue) this;
                        Overdue overdue2 = (Overdue) obj;
                        long num7 = overdue.item;
                        long num8 = overdue2.item;
                        if (num7 < num8)
                        {
                            return -1;
                        }
                        return ((num7 > num8) ? 1 : 0);
                    }
                    // Without a caller-supplied comparer, the Rest values are compared with the
                    // generic comparer.
                    case 4:
                    {
                        Resting resting = (Resting) this;
                        Resting resting2 = (Resting) obj;
                        IComparer comparer4 = LanguagePrimitives.GenericComparer;
                        Rest rest = resting.item;
                        Rest rest2 = resting2.item;
                        return rest.CompareTo(rest2, comparer4);
                    }
                }
                return 0;
            }
            // Any non-null counter sorts after a null one.
            return 1;
        }

        /// <summary>
        /// A null argument reaches the typed overload as null and returns 1. An argument that is
        /// not a SimpleCounter makes the cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((SimpleCounter) obj);
        }

        /// <summary>
        /// This follows the same tag-then-value order as CompareTo(SimpleCounter), but it passes
        /// the supplied comparer down to Rest for the Resting case. The long cases ignore the
        /// comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            SimpleCounter counter = (SimpleCounter) obj;
            if (this == null)
            {
                return ((counter == null) ? 0 : -1);
            }
            if (counter != null)
            {
                int tag = this._tag;
                int num2 = counter._tag;
                if (tag != num2)
                {
                    return (tag - num2);
                }
                switch (this.Tag)
                {
                    case 0:
                    {
                        Full full = (Full) this;
                        Full full2 = (Full) counter;
                        long item = full.item;
                        long num4 = full2.item;
                        if (item < num4)
                        {
                            return -1;
                        }
                        return ((item > num4) ? 1 : 0);
                    }
                    case 1:
                    {
                        Depleting depleting = (Depleting) this;
                        Depleting depleting2 = (Depleting) counter;
                        long num5 = depleting.item;
                        long num6 = depleting2.item;
                        if (num5 < num6)
                        {
                            return -1;
                        }
                        return ((num5 > num6) ? 1 : 0);
                    }
                    case 2:
                        return 0;

                    case 3:
                    {
                        Overdue overdue = (Overdue) this;
                        Overdue overdue2 = (Overdue) counter;
                        long num7 = overdue.item;
                        long num8 = overdue2.item;
                        if (num7 < num8)
                        {
                            return -1;
                        }
                        return ((num7 > num8) ? 1 : 0);
                    }
                    case 4:
                    {
                        Resting resting = (Resting) this;
                        Resting resting2 = (Resting) counter;
                        Rest rest = resting.item;
                        Rest rest2 = resting2.item;
                        // The supplied comparer flows into Rest's comparison, so structural
                        // comparison of nested data uses the caller's rules.
                        return rest.CompareTo(rest2, comp);
                    }
                }
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// The hash is built from the tag and the carried value, so values that Equals treats as
        /// equal get equal hashes. The long cases fold the upper 32 bits into the lower with XOR.
        /// For example, item -1 folds to -1 ^ -1 = 0, and item 0x100000002 folds to 2 ^ 1 = 3.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int num = 0;
            switch (this.Tag)
            {
                case 0:
                {
                    Full full = (Full) this;
                    num = 0;
                    long item = full.item;
                    // Here num is 0, so the shift term adds nothing. For Full 5 this gives
                    // -1640531527 + 5 = -1640531522.
                    num = -1640531527 + ((((int) item) ^ ((int) (item >> 32))) + ((num << 6) + (num >> 2)));
                    return num;
                }
                case 1:
                {
                    Depleting depleting = (Depleting) this;
                    num = 1;
                    long item = depleting.item;
                    // With num 1 the shift term is (1 << 6) + (1 >> 2) = 64, so Depleting 5 hashes
                    // to -1640531527 + 69 = -1640531458. This differs from Full 5 even though the
                    // numbers match.
                    num = -1640531527 + ((((int) item) ^ ((int) (item >> 32))) + ((num << 6) + (num >> 2)));
                    return num;
                }
                // Every Empty value hashes to its tag, which agrees with all Empty values being
                // equal.
                case 2:
                    return 2;

                case 3:
                {
                    Overdue overdue = (Overdue) this;
                    num = 3;
                    long item = overdue.item;
                    // With num 3 the shift term is 192, which sets Overdue hashes apart from Full
                    // and Depleting values carrying the same long.
                    num = -1640531527 + ((((int) item) ^ ((int) (item >> 32))) + ((num << 6) + (num >> 2)));
                    return num;
                }
                case 4:
                {
                    Resting resting = (Resting) this;
                    num = 4;
                    // With num 4 the shift term is 256 + 1 = 257, added to Rest's own hash. That
                    // hash is computed with the comparer passed in.
                    num = -1640531527 + ((resting.item.GetHashCode(comp) + ((num << 6) + (num >> 2))));
                    return num;
                }
            }
            return this._tag;
        }

        /// <summary>
        /// The parameterless hash delegates to the generic equality comparer, so it matches
        /// Equals(object) for all the long cases.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// This structural equality takes any object. A non-SimpleCounter or null argument yields
        /// false, and values of different cases are never equal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return object.ReferenceEquals(obj, null);
            }
            SimpleCounter counter = obj as SimpleCounter;
            if (counter != null)
            {
                int tag = this._tag;
                int num2 = counter._tag;
                if (tag != num2)
                {
                    return false;
                }
                // There is no Empty branch because matching tags already prove that both values
                // are Empty. Control falls through to the final true.
                switch (this.Tag)
                {
                    case 0:
                    {
                        Full full = (Full) this;
                        Full full2 = (Full) counter;
                        return (full.item == full2.item);
                    }
                    case 1:
                    {
                        Depleting depleting = (Depleting) this;
                        Depleting depleting2 = (Depleting) counter;
                        return (depleting.item == depleting2.item);
                    }
                    case 3:
                    {
                        Overdue overdue = (Overdue) this;
                        Overdue overdue2 = (Overdue) counter;
                        return (overdue.item == overdue2.item);
                    }
                    case 4:
                    {
                        Resting resting = (Resting) this;
                        Resting resting2 = (Resting) counter;
                        Rest rest = resting.item;
                        Rest rest2 = resting2.item;
                        // The comparer is passed on so that nested equality inside Rest follows
                        // the caller's rules.
                        return rest.Equals(rest2, comp);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The typed equality matches the structural version for the long cases. For Resting it
        /// calls Rest's Equals without a comparer.
        /// </summary>
        public bool Equals(SimpleCounter obj)
        {
            if (this == null)
            {
                return object.ReferenceEquals(obj, null);
            }
            if (obj != null)
            {
                int tag = this._tag;
                int num2 = obj._tag;
                if (tag != num2)
                {
                    return false;
                }
                switch (this.Tag)
                {
                    case 0:
                    {
                        Full full = (Full) this;
                        Full full2 = (Full) obj;
                        return (full.item == full2.item);
                    }
                    case 1:
                    {
                        Depleting depleting = (Depleting) this;
                        Depleting depleting2 = (Depleting) obj;
                        return (depleting.item == depleting2.item);
                    }
                    case 3:
                    {
                        Overdue overdue = (Overdue) this;
                        Overdue overdue2 = (Overdue) obj;
                        return (overdue.item == overdue2.item);
                    }
                    case 4:
                    {
                        Resting resting = (Resting) this;
                        Resting resting2 = (Resting) obj;
                        return resting.item.Equals(resting2.item);
                    }
                }
                // This is reached only when both values are Empty.
                return true;
            }
            return false;
        }

        /// <summary>
        /// The as-cast turns null or any other type into false before the typed Equals runs.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            SimpleCounter obj2 = obj as SimpleCounter;
            return ((obj2 != null) && this.Equals(obj2));
        }

        /// <summary>
        /// FullProxy is the debugger's view of a Full value, selected by the DebuggerTypeProxy
        /// attribute on that case. It exposes only Item and hides the raw field.
        /// </summary>
        [SpecialName]
        internal class FullProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SimpleCounter.Full _obj;

            [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
            public long Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }

            [DebuggerNonUserCode]
            public FullProxy(SimpleCounter.Full obj)
            {
                this._obj = obj;
            }
        }

        /// <summary>
        /// DepletingProxy gives the debugger the same Item-only view for Depleting values.
        /// </summary>
        [SpecialName]
        internal class DepletingProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SimpleCounter.Depleting _obj;

            [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
            public long Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }

            [DebuggerNonUserCode]
            public DepletingProxy(SimpleCounter.Depleting obj)
            {
                this._obj = obj;
            }
        }

        /// <summary>
        /// OverdueProxy gives the debugger the Item-only view for Overdue values.
        /// </summary>
        [SpecialName]
        internal class OverdueProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SimpleCounter.Overdue _obj;

            [CompilationMapping(SourceConstructFlags.Field, 3, 0), DebuggerNonUserCode]
            public long Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }

            [DebuggerNonUserCode]
            public OverdueProxy(SimpleCounter.Overdue obj)
            {
                this._obj = obj;
            }
        }

        /// <summary>
        /// RestingProxy shows the carried Rest as Item, so the debugger can expand it like any
        /// other object.
        /// </summary>
        [SpecialName]
        internal class RestingProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SimpleCounter.Resting _obj;

            [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public Rest Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }

            [DebuggerNonUserCode]
            public RestingProxy(SimpleCounter.Resting obj)
            {
                this._obj = obj;
            }
        }
    }
}
