#pragma warning disable 1591

namespace Driver.Core.FSharp.RulesEngine {
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Microsoft.FSharp.Core;
    
    
    /// <summary>
    /// Record of two longs with no setters, so a value is fixed once constructed; ordering and
    /// equality consider both fields.
    /// </summary>
    [Serializable()]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Rest : IEquatable<Rest>, IStructuralEquatable, IComparable<Rest>, IComparable, IStructuralComparable {
        
        /// <summary>
        /// Backing store read by ez, restValue and elapsed, so these three getters always agree.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal long rest;
        
        /// <summary>
        /// Backing store read by both Counter and counterValue.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal long counter;
        
        /// <summary>
        /// Marked as record field 0, the position F# code uses for this value when it builds or
        /// matches a Rest.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public long ez {
            get {
                return this.rest;
            }
        }
        
        /// <summary>
        /// Marked as record field 1, the second constructor argument.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public long Counter {
            get {
                return this.counter;
            }
        }

        /// <summary>
        /// The counter value held when the rest began; negative when the counter was overdue.
        /// </summary>
        public long counterValue {
            get {
                return this.counter;
            }
        }

        /// <summary>
        /// The rest taken so far, in seconds; elapsed is the same value.
        /// </summary>
        public long restValue {
            get {
                return this.rest;
            }
        }

        public long elapsed {
            get {
                return this.rest;
            }
        }
        
        /// <summary>
        /// Arguments go in field order, rest before counter; no range check is made, so zero or
        /// negative values are stored as given.
        /// </summary>
        public Rest(long rest, long counter) {
            this.rest = rest;
            this.counter = counter;
        }
        
        /// <summary>
        /// Uses the F# %+A format, which prints the record with its field names and values.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Rest, string>, Unit, string, string, Rest>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Orders by rest, then by counter. Example: Rest(30,5) against Rest(30,8) ties on rest, so
        /// 5 &lt; 8 gives -1; Rest(40,0) against Rest(30,100) gives 1 because rest decides before
        /// the counter is read.
        /// </summary>
        public int CompareTo(Rest obj) {
            if ((object)this != null) {
                if ((object)obj != null) {
                    int num;
                    IComparer comparer = LanguagePrimitives.GenericComparer;
                    long objA = this.rest;
                    long objB = obj.rest;
                    if (objA < objB) {
                        num = -1;
                    }
                    else if (objA > objB) {
                        num = 1;
                    }
                    else {
                        num = 0;
                    }
                    int num4 = num;
                    // Any nonzero result from the rest comparison is final; the counter is reached
                    // only when both rest values are equal.
                    if (num4 < 0) {
                        return num4;
                    }
                    if (num4 > 0) {
                        return num4;
                    }
                    comparer = LanguagePrimitives.GenericComparer;
                    objA = this.counter;
                    objB = obj.counter;
                    if (objA < objB) {
                        return -1;
                    }
                    if (objA > objB) {
                        return 1;
                    }
                    return 0;
                }
                // A non-null instance sorts after a null argument.
                return 1;
            }
            // With a null receiver, a null argument counts as equal and any other value sorts
            // after it.
            if ((object)obj != null) {
                return -1;
            }
            return 0;
        }
        
        /// <summary>
        /// The cast throws InvalidCastException for an argument that is not a Rest; a null argument
        /// stays null and yields 1 through the typed overload.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo(((Rest)(obj)));
        }
        
        /// <summary>
        /// The comparer argument is not consulted, so the result matches CompareTo(Rest) for any
        /// comp passed.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            Rest objB = ((Rest)(obj));
            if ((object)this != null) {
                // Testing obj here is the same as testing objB, because the cast keeps null as
                // null.
                if (obj != null) {
                    int num;
                    long objA = this.rest;
                    long objB2 = objB.rest;
                    if (objA < objB2) {
                        num = -1;
                    }
                    else if (objA > objB2) {
                        num = 1;
                    }
                    else {
                        num = 0;
                    }
                    int num2 = num;
                    if (num2 < 0) {
                        return num2;
                    }
                    if (num2 > 0) {
                        return num2;
                    }
                    objA = this.counter;
                    objB2 = objB.counter;
                    if (objA < objB2) {
                        return -1;
                    }
                    if (objA > objB2) {
                        return 1;
                    }
                    return 0;
                }
                return 1;
            }
            if (obj != null) {
                return -1;
            }
            return 0;
        }
        
        /// <summary>
        /// Mixes the counter first and then rest into one int, so equal records hash alike; comp is
        /// not used.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if ((object)this != null) {
                int num = 0;
                long num2 = this.counter;
                long num3 = num2;
                // Each long is folded by XORing its low and high 32 bits. For counter = 5 the fold
                // is 5 and num was 0, so num becomes -1640531527 + 5 = -1640531522. For counter =
                // -1 both halves are -1, so the fold is 0.
                num = (-1640531527 + (((int)num3 ^ (int)(num3 >> 32)) + ((num << 6) + (num >> 2))));
                long num4 = this.rest;
                long num5 = num4;
                // Folds rest in the same way, but now adds the shifted earlier num, so swapping
                // the two values normally changes the hash; int overflow wraps in the default
                // unchecked context.
                num = (-1640531527 + (((int)num5 ^ (int)(num5 >> 32)) + ((num << 6) + (num >> 2))));
                return num;
            }
            return 0;
        }
        
        /// <summary>
        /// Routes to the structural hash so that Equals and GetHashCode agree.
        /// </summary>
        public sealed override int GetHashCode() {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// Returns false for null or for any object that is not a Rest, and otherwise needs both
        /// rest and counter to match; comp is ignored.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if ((object)this != null) {
                Rest rest = (obj as Rest);
                if (rest != null) {
                    Rest objB = rest;
                    if (this.rest == objB.rest) {
                        return this.counter == objB.counter;
                    }
                    return false;
                }
                return false;
            }
            return (obj == null);
        }
        
        /// <summary>
        /// Both fields must be equal; a null argument is unequal to a non-null instance.
        /// </summary>
        public bool Equals(Rest obj) {
            if ((object)this != null) {
                if ((object)obj != null) {
                    if (this.rest == obj.rest) {
                        return this.counter == obj.counter;
                    }
                    return false;
                }
                return false;
            }
            return (object)obj == null;
        }
        
        /// <summary>
        /// The as cast never throws, so values of another type just give false.
        /// </summary>
        public sealed override bool Equals(object obj) {
            Rest rest = (obj as Rest);
            if ((object)rest != null) {
                Rest objB = rest;
                return this.Equals(objB);
            }
            return false;
        }
    }
    
    /// <summary>
    /// Single-case wrapper around one long; as there is only one case, Tag is constant and every
    /// instance carries the same shape.
    /// </summary>
    [Serializable()]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class MaxRest : IEquatable<MaxRest>, IStructuralEquatable, IComparable<MaxRest>, IComparable, IStructuralComparable {
        /// <summary>
        /// Set only in the constructor and readonly afterwards.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly long item;
        
        /// <summary>
        /// Public way to build a value; the constructor is internal, so code outside the assembly
        /// creates instances only through this factory.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static MaxRest NewMaxRest(long item) {
            return new MaxRest(item);
        }
        
        [DebuggerNonUserCode()]
        internal MaxRest(long item) {
            this.item = item;
        }
        
        [DebuggerNonUserCode()]
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public long Item {
            [DebuggerNonUserCode()]
            get {
                return this.item;
            }
        }
        
        /// <summary>
        /// Always 0, the index of the only case.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode()]
        public int Tag {
            [DebuggerNonUserCode()]
            get {
                return 0;
            }
        }
        
        /// <summary>
        /// Supplies the debugger display text through the attribute on the class, using %+0.8A for
        /// a shortened form of the printed value.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode()]
        internal object __DebugDisplay() {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<MaxRest, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<MaxRest, string>, Unit, string, string, MaxRest>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Plain numeric ordering of item. Example: MaxRest(10) against MaxRest(20) gives -1; null
        /// sorts before any instance.
        /// </summary>
        public int CompareTo(MaxRest obj) {
            if ((object)this != null) {
                if ((object)obj != null) {
                    MaxRest x = this;
                    MaxRest y = obj;
                    IComparer comparer = LanguagePrimitives.GenericComparer;
                    long objA = x.item;
                    long objB = y.item;
                    if (objA < objB) {
                        return -1;
                    }
                    if (objA > objB) {
                        return 1;
                    }
                    return 0;
                }
                return 1;
            }
            if ((object)obj != null) {
                return -1;
            }
            return 0;
        }
        
        public int CompareTo(object obj) {
            return this.CompareTo(((MaxRest)(obj)));
        }
        
        /// <summary>
        /// Casts first, so a non-MaxRest argument throws InvalidCastException; comp is not used.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            MaxRest y = ((MaxRest)(obj));
            if ((object)this != null) {
                if (obj != null) {
                    MaxRest x = this;
                    long objA = x.item;
                    long objB = y.item;
                    if (objA < objB) {
                        return -1;
                    }
                    if (objA > objB) {
                        return 1;
                    }
                    return 0;
                }
                return 1;
            }
            if (obj != null) {
                return -1;
            }
            return 0;
        }
        
        /// <summary>
        /// Same folding as Rest with a single value: item 7 folds to 7, giving -1640531527 + 7 =
        /// -1640531520.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if ((object)this != null) {
                int num = 0;
                MaxRest x = this;
                num = 0;
                long num2 = x.item;
                long num3 = num2;
                num = (-1640531527 + (((int)num3 ^ (int)(num3 >> 32)) + ((num << 6) + (num >> 2))));
                return num;
            }
            return 0;
        }
        
        public sealed override int GetHashCode() {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// Equal only when obj is a MaxRest holding the same item; comp is ignored.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if ((object)this != null) {
                MaxRest maxRest = (obj as MaxRest);
                if ((object)maxRest != null) {
                    MaxRest x = this;
                    MaxRest y = maxRest;
                    return x.item == y.item;
                }
                return false;
            }
            return (obj == null);
        }
        
        public bool Equals(MaxRest obj) {
            if ((object)this != null) {
                if ((object)obj != null) {
                    MaxRest x = this;
                    MaxRest y = obj;
                    return x.item == y.item;
                }
                return false;
            }
            return (object)obj == null;
        }
        
        /// <summary>
        /// Non-MaxRest or null arguments give false without an exception.
        /// </summary>
        public sealed override bool Equals(object obj) {
            MaxRest maxRest = (obj as MaxRest);
            if ((object)maxRest != null) {
                MaxRest y = maxRest;
                return this.Equals(y);
            }
            return false;
        }
    }
    
    /// <summary>
    /// Same single-case wrapper shape as MaxRest, kept as a separate type so the two limits cannot
    /// be mixed up or compared with each other.
    /// </summary>
    [Serializable()]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class MaxCounter : IEquatable<MaxCounter>, IStructuralEquatable, IComparable<MaxCounter>, IComparable, IStructuralComparable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly long item;

        /// <summary>
        /// The only public constructor path, as with NewMaxRest.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static MaxCounter NewMaxCounter(long item) {
            return new MaxCounter(item);
        }
        
        [DebuggerNonUserCode()]
        internal MaxCounter(long item) {
            this.item = item;
        }
        
        [DebuggerNonUserCode()]
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public long Item {
            [DebuggerNonUserCode()]
            get {
                return this.item;
            }
        }
        
        /// <summary>
        /// Constant 0, since only one case exists.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode()]
        public int Tag {
            [DebuggerNonUserCode()]
            get {
                return 0;
            }
        }
        
        [SpecialName]
        [DebuggerNonUserCode()]
        internal object __DebugDisplay() {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<MaxCounter, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<MaxCounter, string>, Unit, string, string, MaxCounter>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Orders by item numerically, with null sorting before any instance.
        /// </summary>
        public int CompareTo(MaxCounter obj) {
            if ((object)this != null) {
                if ((object)obj != null) {
                    MaxCounter x = this;
                    MaxCounter y = obj;
                    IComparer comparer = LanguagePrimitives.GenericComparer;
                    long objA = x.item;
                    long objB = y.item;
                    if (objA < objB) {
                        return -1;
                    }
                    if (objA > objB) {
                        return 1;
                    }
                    return 0;
                }
                return 1;
            }
            if ((object)obj != null) {
                return -1;
            }
            return 0;
        }
        
        public int CompareTo(object obj) {
            return this.CompareTo(((MaxCounter)(obj)));
        }
        
        /// <summary>
        /// Throws InvalidCastException for a non-MaxCounter argument before any comparison; comp is
        /// ignored.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            MaxCounter y = ((MaxCounter)(obj));
            if ((object)this != null) {
                if (obj != null) {
                    MaxCounter x = this;
                    long objA = x.item;
                    long objB = y.item;
                    if (objA < objB) {
                        return -1;
                    }
                    if (objA > objB) {
                        return 1;
                    }
                    return 0;
                }
                return 1;
            }
            if (obj != null) {
                return -1;
            }
            return 0;
        }
        
        /// <summary>
        /// One fold step over item, so MaxCounter(7) and MaxRest(7) get the same hash value even
        /// though they are never equal.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if ((object)this != null) {
                int num = 0;
                MaxCounter x = this;
                num = 0;
                long num2 = x.item;
                long num3 = num2;
                num = (-1640531527 + (((int)num3 ^ (int)(num3 >> 32)) + ((num << 6) + (num >> 2))));
                return num;
            }
            return 0;
        }
        
        public sealed override int GetHashCode() {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// Requires a MaxCounter argument with the same item; a MaxRest holding the same number is
        /// not equal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if ((object)this != null) {
                MaxCounter maxCounter = (obj as MaxCounter);
                if ((object)maxCounter != null) {
                    MaxCounter x = this;
                    MaxCounter y = maxCounter;
                    return x.item == y.item;
                }
                return false;
            }
            return (obj == null);
        }
        
        public bool Equals(MaxCounter obj) {
            if ((object)this != null) {
                if ((object)obj != null) {
                    MaxCounter x = this;
                    MaxCounter y = obj;
                    return x.item == y.item;
                }
                return false;
            }
            return (object)obj == null;
        }
        
        public sealed override bool Equals(object obj) {
            MaxCounter maxCounter = (obj as MaxCounter);
            if ((object)maxCounter != null) {
                MaxCounter y = maxCounter;
                return this.Equals(y);
            }
            return false;
        }
    }
}
