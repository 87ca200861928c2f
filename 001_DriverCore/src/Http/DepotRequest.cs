/*
 * Holds the five values that describe a depot request: target OS, app version, server environment,
 * a path string and Base64 authorization details, all fixed by the constructor and read back
 * through get-only properties. Equality, ordering and hashing are structural. Each walks the same
 * five fields, so two instances built from equal values are equal, compare as 0 and hash alike.
 * That lets an instance serve as a dictionary key or a sort key.
 */
using Microsoft.FSharp.Core;
using Driver.Core.Http;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Driver.Core.Http
{
    /// <summary>
    /// The record mapping, together with the numbered field mappings on the properties, lets F#
    /// reflection and the %A printer used by ToString treat this class as a record.
    /// </summary>
    [global::System.Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DepotRequest : IEquatable<DepotRequest>, IStructuralEquatable, IComparable<DepotRequest>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal OS _os;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AppVersion _appVersion;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ServerEnvironment _env;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _path;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AuthUtil.Base64Auth _authDetails;

        /// <summary>
        /// Field indexes 0 to 4 follow the constructor parameter order; keep the two in step when
        /// adding or moving a field.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public OS OS => _os;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public AppVersion AppVersion => _appVersion;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public ServerEnvironment Env => _env;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string Path => _path;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public AuthUtil.Base64Auth AuthDetails => _authDetails;

        /// <summary>
        /// Arguments are stored unchecked. A null path is accepted: equality treats two nulls as
        /// equal, ordinal comparison sorts null before any string, and hashing counts it as 0.
        /// </summary>
        public DepotRequest(OS oS, AppVersion appVersion, ServerEnvironment env, string path, AuthUtil.Base64Auth authDetails)
        {
            this._os = oS;
            this._appVersion = appVersion;
            this._env = env;
            this._path = path;
            this._authDetails = authDetails;
        }

        public override string ToString()
        {
            // "%+A" prints the record with every field named, the authorization details included,
            // so the whole value appears in any log that uses this string.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DepotRequest, string>>(new PrintfFormat<FSharpFunc<DepotRequest, string>, Unit, string, string, DepotRequest>("%+A")).Invoke(this);
        }

        public int CompareTo(DepotRequest obj)
        {
            if (this == null)
            {
                return (obj == null) ? 0 : (-1);
            }
            if (obj == null)
            {
                return 1;
            }
            // Ordering is lexicographic in the order OS, AppVersion, Env, Path, AuthDetails, and
            // the first nonzero result is returned. For example, two requests with equal OS,
            // version and environment and paths "a" and "b" are ordered by path alone.
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            int num = this._os.CompareTo(obj._os, genericComparer);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int num2 = this._appVersion.CompareTo(obj._appVersion, genericComparer);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            int num3 = this._env.CompareTo(obj._env, genericComparer);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            // The ordinal result is returned as is, so it may be any negative or positive int
            // rather than only -1 or 1; callers should test only its sign.
            int num4 = string.CompareOrdinal(this._path, obj._path);
            if (num4 < 0)
            {
                return num4;
            }
            if (num4 > 0)
            {
                return num4;
            }
            return this._authDetails.CompareTo(obj._authDetails, genericComparer);
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for any other type. A null argument passes the
            // cast and compares below this instance, giving 1.
            return CompareTo((DepotRequest)obj);
        }

        /// <summary>
        /// Follows the same field order as the typed overload, but nested fields use the caller's
        /// comparer. Path is always compared ordinally, whatever comparer is passed.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (DepotRequest)obj;
            if (this == null)
            {
                return ((DepotRequest)obj == null) ? 0 : (-1);
            }
            if ((DepotRequest)obj == null)
            {
                return 1;
            }
            int num = this._os.CompareTo(other._os, comp);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int num2 = this._appVersion.CompareTo(other._appVersion, comp);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            int num3 = this._env.CompareTo(other._env, comp);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            int num4 = string.CompareOrdinal(this._path, other._path);
            if (num4 < 0)
            {
                return num4;
            }
            if (num4 > 0)
            {
                return num4;
            }
            return this._authDetails.CompareTo(other._authDetails, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                // Fields are folded in reverse order, AuthDetails first and OS last. Each step
                // adds a constant, the field's hash and the previous hash shifted both ways; for a
                // previous hash of 8 the shifts add 512 + 2 = 514. Overflow wraps because C#
                // arithmetic is unchecked by default.
                hash = -1640531527 + (_authDetails.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (((_path == null) ? 0 : _path.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_env.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_appVersion.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_os.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }

        /// <summary>
        /// Uses the same generic equality comparer as structural equality, so instances that are
        /// Equals get the same hash.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null);
            }
            var other = obj as DepotRequest;
            // A null argument or one of another type gives false. Path is compared ordinally, with
            // null equal only to null, and the && chain stops at the first field that differs.
            return (other != null) && (_os.Equals(other._os, comp) && _appVersion.Equals(other._appVersion, comp) && _env.Equals(other._env, comp) && string.Equals(_path, other._path) && _authDetails.Equals(other._authDetails, comp));
        }

        public bool Equals(DepotRequest obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            // Each nested field uses its own Equals here rather than a caller-supplied comparer.
            return (obj != null) && (_os.Equals(obj._os) && _appVersion.Equals(obj._appVersion) && _env.Equals(obj._env) && string.Equals(this._path, obj._path) && _authDetails.Equals(obj._authDetails));
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as DepotRequest;
            // Rejects null and other types first, then defers to the typed Equals.
            return (other != null) && Equals(other);
        }
    }
}
