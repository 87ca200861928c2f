/*
 * Models an amount of elapsed time as a whole number of seconds held in one immutable long, with
 * addition, conversion to TimeSpan and a checked constructor. initSecond is the checked entry
 * point: it returns an F# Result error for negative input and otherwise wraps the value in ci, the
 * sealed subtype of Seconds, which derives from ElapsedTimeType. Equality, ordering and hashing
 * look only at the stored seconds, so instances of any of the three classes holding the same value
 * compare and hash alike. Addition and the internal factory produce the base type directly.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Driver.Core.FSharp.RulesEngine
{
    /// <summary>
    /// Represents elapsed time as seconds.
    /// </summary>
    public static class ElapsedTime
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public static long getValue(ElapsedTimeType item) => item.item;

        /// <summary>
        /// Implements the operator + for ElapsedTime.
        /// </summary>
        /// <param name="a">a.</param>
        /// <param name="b">The b.</param>
        /// <returns></returns>
        [SpecialName]
        public static ElapsedTimeType op_PlusPlus(ElapsedTimeType a, ElapsedTimeType b)
        {
            // The sum is built as a plain ElapsedTimeType, not a ci, so the result type no longer
            // records that initSecond checked it. For example, 90 plus 30 gives an item of 120.
            return ElapsedTimeType.NewElapsedTime(b.item + a.item);
        }

        /// <summary>
        /// Return the elapsed time as a TimeSpan
        /// </summary>
        /// <returns></returns>
        [CompilationSourceName("toTimeSpan")]
        public static System.TimeSpan ToTimeSpan(ElapsedTimeType elapsed)
        {
            // The long is widened to a double for FromSeconds. For example, 3661 gives 1 hour, 1
            // minute and 1 second.
            return System.TimeSpan.FromSeconds(elapsed.item);
        }

        /// <summary>
        /// Checks an amount of seconds; a negative amount (an end before its start) is an error.
        /// </summary>
        public static FSharpResult<ci, string> initSecond(long seconds)
        {
            // Only values below zero are rejected, so zero is a valid elapsed time.
            if (seconds < 0L)
            {
                // For example, -5 gives the error text "Elapsed time cannot be negative: -5
                // seconds".
                return FSharpResult<ci, string>.NewError("Elapsed time cannot be negative: " + seconds + " seconds");
            }

            return FSharpResult<ci, string>.NewOk(new ci(seconds));
        }

        /// <summary>
        /// The Seconds case: the elapsed time of an activity as the rules read it.
        /// </summary>
        [Serializable]
        public class Seconds : ElapsedTimeType
        {
            /// <summary>
            /// The constructor is internal, so code outside this assembly cannot create a Seconds
            /// directly.
            /// </summary>
            [DebuggerNonUserCode]
            internal Seconds(long item) : base(item)
            {
            }
        }

        /// <summary>
        /// Seconds that initSecond has checked, never negative.
        /// </summary>
        [Serializable]
        public sealed class ci : Seconds
        {
            /// <summary>
            /// In the code here, initSecond is the only place that creates a ci, after its
            /// negativity check.
            /// </summary>
            [DebuggerNonUserCode]
            internal ci(long item) : base(item)
            {
            }
        }

        /// <summary>
        /// An amount of elapsed time in seconds.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ElapsedTimeType : IEquatable<ElapsedTimeType>, IStructuralEquatable, IComparable<ElapsedTimeType>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// This is the only state of the type, and it is set once in the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly long item;

            internal static ElapsedTimeType NewElapsedTime(long item)
            {
                return new ElapsedTimeType(item);
            }

            [DebuggerNonUserCode]
            internal ElapsedTimeType(long item)
            {
                this.item = item;
            }

            internal long Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            /// <summary>
            /// The value is always 0 because the type has a single case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int Tag
            {
                [DebuggerNonUserCode]
                get { return 0; }
            }

            /// <summary>
            /// The DebuggerDisplay attribute on the class calls this to get the text shown in the
            /// debugger.
            /// </summary>
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ElapsedTimeType, string>>(
                    new PrintfFormat<FSharpFunc<ElapsedTimeType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ElapsedTimeType, string>>(
                    new PrintfFormat<FSharpFunc<ElapsedTimeType, string>, Unit, string, string, ElapsedTimeType>("%+A")).Invoke(this);
            }

            /// <summary>
            /// A null argument sorts below any instance. Otherwise the result is -1, 0 or 1 based
            /// only on the seconds.
            /// </summary>
            public int CompareTo(ElapsedTimeType obj)
            {
                if (obj == null)
                {
                    return 1;
                }

                if (item < obj.item)
                {
                    return -1;
                }

                return item > obj.item ? 1 : 0;
            }

            /// <summary>
            /// A null argument casts to null and gives 1. An object of an unrelated type makes the
            /// cast throw InvalidCastException.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((ElapsedTimeType)obj);
            }

            /// <summary>
            /// The comparer argument is ignored, and the call does the same comparison as
            /// CompareTo(ElapsedTimeType).
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                return CompareTo((ElapsedTimeType)obj);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                // The 64-bit value is folded into 32 bits by XOR-ing its low and high halves. The
                // comparer is ignored, so the hash depends only on the seconds, which keeps it
                // consistent with Equals.
                return -1640531527 + ((int)item ^ (int)(item >> 32));
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Any subclass instance matches a base instance that holds the same seconds, because
            /// the as-cast accepts derived types.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                var other = obj as ElapsedTimeType;
                return other != null && item == other.item;
            }

            public bool Equals(ElapsedTimeType obj)
            {
                return obj != null && item == obj.item;
            }

            public override bool Equals(object obj)
            {
                var other = obj as ElapsedTimeType;
                return other != null && Equals(other);
            }
        }
    }
}
