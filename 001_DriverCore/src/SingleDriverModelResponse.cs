/*
 * Holds one driver's record as an immutable value. The constructor sets nine fields once, and
 * read-only properties expose them. Equality, ordering and hashing all walk the same nine fields,
 * so two instances that match field by field compare as 0, are equal and hash alike. Ordering goes
 * through the fields in declaration order and the first difference decides. ToString renders the
 * whole record through the F# structured printer.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;

namespace Driver.Core
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class SingleDriverModelResponse
        : IEquatable<SingleDriverModelResponse>, IComparable<SingleDriverModelResponse>, IComparable, IStructuralEquatable, IStructuralComparable
    {
#pragma warning disable 1591
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public long Id => this._id;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public bool LogbookUser => this._logbookUser;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string LicenseNumber => this._licenseNumber;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string Lastname => this._lastname;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public string Firstname => this._firstname;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public string Alias => this._alias;

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public string Pin => this._pin;

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public bool ManualEntryDisabled => this._manualEntryDisabled;
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public string TimeZoneId => _timeZoneId;

        /// <summary>
        /// Stores each argument unchanged. Strings may be null, and the comparison, equality and
        /// hash methods below treat null as a value of its own rather than failing.
        /// </summary>
        public SingleDriverModelResponse(long id, bool logbookUser, string licenseNumber, string lastname, string firstname, string alias, string pin, bool manualEntryDisabled, string timeZoneId)
        {
            this._id = id;
            this._logbookUser = logbookUser;
            this._licenseNumber = licenseNumber;
            this._lastname = lastname;
            this._firstname = firstname;
            this._alias = alias;
            this._pin = pin;
            this._manualEntryDisabled = manualEntryDisabled;
            this._timeZoneId = timeZoneId;
        }

        /// <summary>
        /// Formats the whole record with the F# %+A structured printer instead of listing the
        /// fields by hand.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SingleDriverModelResponse, string>>((PrintfFormat<FSharpFunc<SingleDriverModelResponse, string>, Unit, string, string, SingleDriverModelResponse>)new PrintfFormat<FSharpFunc<SingleDriverModelResponse, string>, Unit, string, string, SingleDriverModelResponse>("%+A")).Invoke(this);

        public int CompareTo(SingleDriverModelResponse obj)
        {
            if ((object)this != null)
            {
                // A null argument sorts before any instance, so the result is 1.
                if (obj == null)
                    return 1;
                // Id decides first. For example, Id 3 against Id 7 gives a negative result without
                // looking at any other field.
                int result = this._id.CompareTo(obj._id);
                if (result != 0)
                    return result;
                // Boolean comparison puts false before true.
                result = this._logbookUser.CompareTo(obj._logbookUser);
                if (result != 0)
                    return result;
                // CompareOrdinal compares UTF-16 code units, so it is case-sensitive and ignores
                // culture, and it places a null string before any non-null one. For example, "Zed"
                // sorts before "abe" because 'Z' is 90 and 'a' is 97.
                result = string.CompareOrdinal(this._licenseNumber, obj._licenseNumber);
                if (result != 0)
                    return result;
                result = string.CompareOrdinal(this._lastname, obj._lastname);
                if (result != 0)
                    return result;
                result = string.CompareOrdinal(this._firstname, obj._firstname);
                if (result != 0)
                    return result;
                result = string.CompareOrdinal(this._alias, obj._alias);
                if (result != 0)
                    return result;
                result = string.CompareOrdinal(this._pin, obj._pin);
                if (result != 0)
                    return result;
                result = this._manualEntryDisabled.CompareTo(obj._manualEntryDisabled);
                if (result != 0)
                    return result;
                // TimeZoneId is the last tie-breaker, so 0 comes back only when all nine fields
                // match, which agrees with Equals.
                return string.CompareOrdinal(this._timeZoneId, obj._timeZoneId);
            }
            return obj != null ? -1 : 0;
        }

        /// <summary>
        /// Delegates to the overload that takes a comparer; that overload never uses its comparer
        /// and hashes the fields directly.
        /// </summary>
        public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// The cast throws InvalidCastException for an object of another type, while null passes
        /// through and yields 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((SingleDriverModelResponse)obj);

        public int CompareTo(
          object obj,
          IComparer comp)
        {
            // The cast runs before any null check, so an object of another type throws here. The
            // comparer argument is never used.
            SingleDriverModelResponse driverModelResponse = (SingleDriverModelResponse)obj;
            if ((object)this != null)
                return (SingleDriverModelResponse)obj != null ? this.CompareTo(driverModelResponse) : 1;
            return (SingleDriverModelResponse)obj != null ? -1 : 0;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                int num = 0;
                // Folds the fields in reverse declaration order. Each step shifts the running
                // value left by 6 and right by 2, then adds the field's hash (0 for null, 1 or 0
                // for a bool) and a fixed constant.
                num = -1640531527 + ((this._timeZoneId != null ? this._timeZoneId.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this._manualEntryDisabled ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this._pin != null ? this._pin.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this._alias != null ? this._alias.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this._firstname != null ? this._firstname.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this._lastname != null ? this._lastname.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this._licenseNumber != null ? this._licenseNumber.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this._logbookUser ? 1 : 0) + ((num << 6) + (num >> 2)));
                // Id is folded in last, as its low 32 bits XOR its high 32 bits. For example, Id
                // 0x1_0000_0002 contributes 2 ^ 1 = 3.
                return -1640531527 + (((int)this._id ^ (int)(this._id >> 32)) + ((num << 6) + (num >> 2)));
            }
            return 0;
        }

        /// <summary>
        /// Only another SingleDriverModelResponse can match, and the comparer is not consulted.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if ((object)this != null)
                return obj is SingleDriverModelResponse right && this.Equals(right);
            return obj == null;
        }

        public bool Equals(
          SingleDriverModelResponse obj)
        {
            // The fields are checked in order and the check stops at the first mismatch.
            // string.Equals is ordinal and case-sensitive, and it counts two nulls as equal.
            if ((object)this != null)
                return obj != null
                    && this._id == obj._id
                    && this._logbookUser == obj._logbookUser
                    && string.Equals(this._licenseNumber, obj._licenseNumber)
                    && string.Equals(this._lastname, obj._lastname)
                    && string.Equals(this._firstname, obj._firstname)
                    && string.Equals(this._alias, obj._alias)
                    && string.Equals(this._pin, obj._pin)
                    && this._manualEntryDisabled == obj._manualEntryDisabled
                    && string.Equals(this._timeZoneId, obj._timeZoneId);
            return obj == null;
        }

        /// <summary>
        /// Uses the same nine fields as GetHashCode, so equal instances always hash alike.
        /// </summary>
        public sealed override bool Equals(object obj) => obj is SingleDriverModelResponse right && this.Equals(right);
#pragma warning restore 1591
		/// <summary>
		/// Backing fields for the properties. Being internal, they can also be reached by code in
		/// the same assembly.
		/// </summary>
		internal long _id;
		internal bool _logbookUser;
		internal string _licenseNumber;
		internal string _lastname;
		internal string _firstname;
		internal string _alias;
		internal string _pin;
		internal bool _manualEntryDisabled;
		internal string _timeZoneId;
	}
}
