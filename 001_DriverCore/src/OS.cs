/*
 * Wraps an operating-system string as an immutable single-case F# union value with value
 * semantics. Equality, hashing and ordering depend only on the wrapped string, and null references
 * sort first. ToString and the debugger view both format the value through F#'s %A printer.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Driver.Core
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class OS : IEquatable<OS>, IStructuralEquatable, IComparable<OS>, IComparable, IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static OS NewOS(string item)
        {
            return new OS(item);
        }

        internal OS(string item)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public string Item => item;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag => 0;

        [System.Diagnostics.DebuggerNonUserCode]
        [SpecialName]
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<OS, string>>(new PrintfFormat<FSharpFunc<OS, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<OS, string>>(new PrintfFormat<FSharpFunc<OS, string>, Unit, string, string, OS>("%+A")).Invoke(this);
        }

        #region IComparable<OS> (os) methods
        /// <summary>
        /// Orders null before any instance and otherwise by the item strings, so two instances with
        /// equal text compare as 0.
        /// </summary>
        public int CompareTo(OS os)
        {
            OS me = this;
            if (((object)me) == null)
            {
                if (((object)os) == null)
                    return 0;
                return -1;
            }
            else
            {
                if (((object)os) == null)
                    return 1;
                return Operators.Compare<string>(me.item, os.item);
            }
        }

        public int CompareTo(object obj)
        {
            // A non-OS argument throws InvalidCastException at the cast, while null falls through
            // to the typed overload.
            return CompareTo((OS)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The supplied comparer is not used.
            return CompareTo((OS)obj);
        }
        #endregion

        #region IEquatable<OS> methods
        public bool Equals(OS os)
        {
            OS me = this;
            if (((object)me) == null)
            {
                if (((object)os) == null)
                    return true;
                return false;
            }
            else
            {
                if (((object)os) == null)
                    return false;
                // Compares string contents, and two null items count as equal.
                return me.item == os.item;
            }
        }

        /// <summary>
        /// Ignores the comparer and returns false for any object of another type.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            OS me = this;
            if (((object)me) != null)
            {
                if (obj is OS)
                    if (string.Equals(me.item, ((OS)obj).item))
                        return true;
                return false;
            }
            return ((object)obj) == null;
        }

        public sealed override bool Equals(object obj)
        {
            OS s = (obj as OS);
            if (s != null)
            {
                return Equals(s);
            }
            return false;
        }
        #endregion

        #region Object methods overriding
        public int GetHashCode(IEqualityComparer comp)
        {
            OS me = this;
            if (((object)me) == null)
                return 0;
            else
            {
                int num = 0;
                // The shift terms are zero on this single step, so the hash equals the constant
                // plus the string's hash, or the constant alone when item is null. Overflow wraps
                // silently in unchecked arithmetic.
                num = -1640531527 + ((me.item != null ? me.item.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        #endregion
    }
}
