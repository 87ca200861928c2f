/*
 * Holds the OS, app version, server environment and path of a depot request that carries no
 * authorization, with the same structural equality, ordering and hashing as DepotRequest minus the
 * auth field. The four values are set once in the constructor. Comparison, equality and hashing
 * each visit exactly these four fields, so equal inputs yield equal, zero-comparing, equally
 * hashed instances.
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
    /// The record mapping and the field indexes on the properties expose the four values to F#
    /// reflection and %A printing in declaration order.
    /// </summary>
    [global::System.Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DepotRequestUnAuth : IEquatable<DepotRequestUnAuth>, IStructuralEquatable, IComparable<DepotRequestUnAuth>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal OS _os;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AppVersion _appVersion;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ServerEnvironment _env;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _path;

        /// <summary>
        /// Indexes 0 to 3 match the constructor parameter order; a new field needs the next index
        /// and a matching place in every comparison, equality and hash method.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public OS OS => _os;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public AppVersion AppVersion => _appVersion;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public ServerEnvironment Env => _env;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string Path => _path;

        /// <summary>
        /// No validation is done. A null path is valid and is handled by every method below: it
        /// sorts first ordinally, equals only another null and hashes as 0.
        /// </summary>
        public DepotRequestUnAuth(OS oS, AppVersion appVersion, ServerEnvironment env, string path)
        {
            this._os = oS;
            this._appVersion = appVersion;
            this._env = env;
            this._path = path;
        }

        public override string ToString()
        {
            // Produces a field-by-field text such as { OS = ...; AppVersion = ...; Env = ...; Path
            // = ... } through the F# "%+A" printer.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DepotRequestUnAuth, string>>(new PrintfFormat<FSharpFunc<DepotRequestUnAuth, string>, Unit, string, string, DepotRequestUnAuth>("%+A")).Invoke(this);
        }

        public int CompareTo(DepotRequestUnAuth obj)
        {
            if (this == null)
            {
                return (obj == null) ? 0 : (-1);
            }
            if (obj == null)
            {
                return 1;
            }
            // Compares OS, then AppVersion, then Env, returning the first nonzero result, and
            // falls back to Path when all three match.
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
            // The ordinal result is passed through unchanged, so a caller must check only whether
            // it is below, equal to or above zero.
            return string.CompareOrdinal(this._path, obj._path);
        }

        public int CompareTo(object obj)
        {
            // Anything that is not a DepotRequestUnAuth makes the cast throw; null ends up
            // returning 1.
            return CompareTo((DepotRequestUnAuth)obj);
        }

        /// <summary>
        /// Same order as the typed overload, with the caller's comparer applied to OS, AppVersion
        /// and Env only; Path stays ordinal.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (DepotRequestUnAuth)obj;
            if (this == null)
            {
                return ((DepotRequestUnAuth)obj == null) ? 0 : (-1);
            }
            if ((DepotRequestUnAuth)obj == null)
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
            return string.CompareOrdinal(this._path, other._path);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                // Fields are combined from last to first, Path then Env, AppVersion and OS. On the
                // first step the shifted zero adds nothing, so the hash starts as the constant
                // plus the path hash, or plus 0 when the path is null.
                hash = -1640531527 + (((_path == null) ? 0 : _path.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_env.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_appVersion.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_os.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // Delegates with the generic equality comparer so the hash agrees with Equals.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null);
            }
            var other = obj as DepotRequestUnAuth;
            // Returns false for null or a different type. Otherwise the four fields must all
            // match, Path ordinally.
            return (other != null) && (_os.Equals(other._os, comp) && _appVersion.Equals(other._appVersion, comp) && _env.Equals(other._env, comp) && string.Equals(_path, other._path));
        }

        public bool Equals(DepotRequestUnAuth obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            // Compares the nested fields with their own Equals instead of a supplied comparer.
            return (obj != null) && (_os.Equals(obj._os) && _appVersion.Equals(obj._appVersion) && _env.Equals(obj._env) && string.Equals(this._path, obj._path));
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as DepotRequestUnAuth;
            // A failed as-cast yields false before the typed Equals is reached.
            return (other != null) && Equals(other);
        }
    }
}
