/*
 * Models a two-case, enumeration-like F# union whose cases, ReverseGeocodeNotApplicable and
 * FailedReverseGeocode, differ only by an integer tag. Each case is exposed as one shared static
 * instance. Equality, hashing and ordering all work on the tag rather than on reference identity,
 * so any two instances with the same tag behave as the same value. Null references equal each
 * other and sort below every case.
 */
using Driver.Core.Location;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Driver.Core.Location
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class ReverseGeocodeStatus : IEquatable<ReverseGeocodeStatus>, IStructuralEquatable, IComparable<ReverseGeocodeStatus>, IComparable, IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Internal, so outside callers can only reach the two static instances below.
        /// </summary>
        internal ReverseGeocodeStatus(int _tag)
        {
            this._tag = _tag;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly ReverseGeocodeStatus _unique_ReverseGeocodeNotApplicable = new ReverseGeocodeStatus(0);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static ReverseGeocodeStatus ReverseGeocodeNotApplicable
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get => _unique_ReverseGeocodeNotApplicable;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsReverseGeocodeNotApplicable => Tag == 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly ReverseGeocodeStatus _unique_FailedReverseGeocode = new ReverseGeocodeStatus(1);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static ReverseGeocodeStatus FailedReverseGeocode
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get => _unique_FailedReverseGeocode;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsFailedReverseGeocode => Tag == 1;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag => _tag;

        [System.Diagnostics.DebuggerNonUserCode]
        [SpecialName]
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReverseGeocodeStatus, string>>(new PrintfFormat<FSharpFunc<ReverseGeocodeStatus, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReverseGeocodeStatus, string>>(new PrintfFormat<FSharpFunc<ReverseGeocodeStatus, string>, Unit, string, string, ReverseGeocodeStatus>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Returns the tag difference, so NotApplicable against Failed gives 0 - 1 = -1 and the
        /// reverse gives 1. Nulls behave as follows: null against null is 0, null against an
        /// instance is -1, and an instance against null is 1.
        /// </summary>
        public int CompareTo(ReverseGeocodeStatus obj)
        {
            ReverseGeocodeStatus me = this;
            if (((object)me) != null)
                if (((object)obj) != null)
                {
                    int i = me._tag;
                    int arg00 = obj._tag;

                    if (i == arg00)
                        return 0;
                    else
                        return i - arg00;
                }
                else
                    return 1;
            else
                if (((object)obj) != null)
                return -1;
            else
                return 0;
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for an object of another type, while null is
            // passed on and sorts low.
            return CompareTo((ReverseGeocodeStatus)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // Follows the same logic as the typed overload, but obj is cast at each use, so a
            // foreign type throws. The comparer is ignored.
            var me = this;
            if (((object)me) != null)
                if (((object)((ReverseGeocodeStatus)obj)) != null)
                {
                    int num = me._tag;
                    int num2 = ((ReverseGeocodeStatus)obj)._tag;
                    if (num == num2)
                        return 0;
                    else
                        return num - num2;
                }
                else
                    return 1;
            else
                if (((object)((ReverseGeocodeStatus)obj)) != null)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// The hash is the tag itself, 0 or 1, and the comparer is unused; the null branch also
        /// yields 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            ReverseGeocodeStatus me = this;
            if (((object)me) != null)
                return me._tag;
            else
                return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Ignores the comparer and gives false for an object of another type; a null receiver is
        /// equal only to null.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var me = this;
            if (((object)me) != null)
            {
                ReverseGeocodeStatus other = obj as ReverseGeocodeStatus;
                if (other != null && me._tag == other._tag)
                    return true;
                return false;
            }
            return ((object)obj) == null;
        }

        /// <summary>
        /// Compares tags, so separately constructed instances of the same case are equal.
        /// </summary>
        public bool Equals(ReverseGeocodeStatus obj)
        {
            ReverseGeocodeStatus me = this;
            if (((object)me) != null)
                if (((object)obj) != null)
                    if (me._tag == obj._tag)
                        return true;
                    else
                        return false;
                else
                    return false;
            return ((object)obj) == null;
        }

        public sealed override bool Equals(object obj)
        {
            // A null or foreign argument fails the as-cast and returns false without reaching the
            // typed overload.
            ReverseGeocodeStatus s = (obj as ReverseGeocodeStatus);
            if (s != null)
            {
                return Equals(s);
            }
            return false;
        }
    }
}
