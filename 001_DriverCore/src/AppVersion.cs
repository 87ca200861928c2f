/*
 * Wraps a single string as an immutable F# single-case union value with value semantics. Two
 * instances are equal, hash alike and sort together when their wrapped strings match, and a null
 * reference sorts before any instance. ToString and the debugger view both format the value
 * through F#'s %A printer. Every equality, hashing and comparison method reduces to the one item
 * field.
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
    public sealed class AppVersion : IEquatable<AppVersion>, IStructuralEquatable, IComparable<AppVersion>, IComparable, IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static AppVersion NewAppVersion(string item)
        {
            return new AppVersion(item);
        }

        internal AppVersion(string item)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public string Item => item;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag => 0;

        [System.Diagnostics.DebuggerNonUserCode]
        [SpecialName]
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AppVersion, string>>(new PrintfFormat<FSharpFunc<AppVersion, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AppVersion, string>>(new PrintfFormat<FSharpFunc<AppVersion, string>, Unit, string, string, AppVersion>("%+A")).Invoke(this);
        }

        #region IComparable<AppVersion> (appVersion) methods
        /// <summary>
        /// Null sorts first: null against null gives 0, null against an instance gives -1, and an
        /// instance against null gives 1. Otherwise the result is the comparison of the two item
        /// strings.
        /// </summary>
        public int CompareTo(AppVersion obj)
        {
            AppVersion obj1 = this;
            if (((object)obj1) == null)
            {
                if (((object)obj) == null)
                    return 0;
                return -1;
            }
            else
            {
                if (((object)obj) == null)
                    return 1;
                return Operators.Compare<string>(obj1.item, obj.item);
            }
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for an argument of another type, while a null
            // argument passes through and sorts below this instance.
            return CompareTo((AppVersion)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The comparer argument is ignored; the order always comes from the item string.
            return CompareTo((AppVersion)obj);
        }
        #endregion

        #region IEquatable<AppVersion> methods
        public bool Equals(AppVersion obj)
        {
            AppVersion me = this;
            if (((object)me) == null)
            {
                if (((object)obj) == null)
                    return true;
                return false;
            }
            else
            {
                if (((object)obj) == null)
                    return false;
                // String == compares contents, so distinct instances wrapping the same text are
                // equal, and so are two null items.
                return me.item == obj.item;
            }
        }

        /// <summary>
        /// Ignores the comparer and returns false for any object that is not an AppVersion.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            AppVersion me = this;
            if (((object)me) != null)
            {
                if (obj is AppVersion)
                    if (string.Equals(me.item, ((AppVersion)obj).item))
                        return true;
                return false;
            }
            return ((object)obj) == null;
        }

        public sealed override bool Equals(object obj)
        {
            // The as-cast yields null for a null or foreign argument, which then returns false
            // without reaching the typed overload.
            AppVersion s = (obj as AppVersion);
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
            AppVersion me = this;
            if (((object)me) == null)
                return 0;
            else
            {
                int num = 0;
                // With num starting at 0 the shift terms add nothing, so the result is the
                // constant plus the string's hash, or the constant alone for a null item. The
                // addition wraps on overflow in the default unchecked context, and the comparer is
                // never used.
                num = -1640531527 + ((me.item != null ? me.item.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        public sealed override int GetHashCode()
        {
            // Routes through the comparer overload so both hash paths return the same number,
            // keeping them consistent with Equals for dictionary use.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        #endregion
    }
}
