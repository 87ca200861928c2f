/*
 * Carries a device's OS, app version, device id string, Passphrase and server environment as an
 * immutable value. A static Create method builds it with the same argument order. Equality,
 * ordering and hashing all walk the five fields, the device id by ordinal string rules and the
 * others through their own structural methods. Two instances from equal inputs are therefore
 * interchangeable as keys in hashed or sorted collections.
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
    /// The record mapping and field indexes let F# reflection and %A printing see this class as a
    /// five-field record in constructor order.
    /// </summary>
    [global::System.Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RequestDeviceDetails : IEquatable<RequestDeviceDetails>, IStructuralEquatable, IComparable<RequestDeviceDetails>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal OS _os;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AppVersion _appVersion;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _deviceId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AuthUtil.Passphrase _passphrase;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ServerEnvironment _serverEnvironment;

        /// <summary>
        /// Index 2 is DeviceId and index 4 is ServerEnvironment, so the order here differs from the
        /// depot request types, where the environment comes third.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public OS OS => _os;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public AppVersion AppVersion => _appVersion;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string DeviceId => _deviceId;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public AuthUtil.Passphrase Passphrase => _passphrase;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public ServerEnvironment ServerEnvironment => _serverEnvironment;

        /// <summary>
        /// Values are stored without checks, and a null device id is allowed. It sorts before any
        /// other id, equals only null and contributes 0 to the hash.
        /// </summary>
        public RequestDeviceDetails(OS oS, AppVersion appVersion, string deviceId, AuthUtil.Passphrase passphrase, ServerEnvironment serverEnvironment)
        {
            this._os = oS;
            this._appVersion = appVersion;
            this._deviceId = deviceId;
            this._passphrase = passphrase;
            this._serverEnvironment = serverEnvironment;
        }

        public override string ToString()
        {
            // "%+A" writes each field with its name, the passphrase included, so the full value
            // shows up wherever this string is printed.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RequestDeviceDetails, string>>(new PrintfFormat<FSharpFunc<RequestDeviceDetails, string>, Unit, string, string, RequestDeviceDetails>("%+A")).Invoke(this);
        }

        public int CompareTo(RequestDeviceDetails obj)
        {
            if (this == null)
            {
                return (obj == null) ? 0 : (-1);
            }
            if (obj == null)
            {
                return 1;
            }
            // Compares lexicographically in the order OS, AppVersion, DeviceId, Passphrase,
            // ServerEnvironment. For example, two details that differ only in device id "d1"
            // versus "d2" are ordered by that id, and the environment is never consulted.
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
            // The ordinal difference goes straight back to the caller, so it can be any nonzero
            // int; only its sign carries meaning.
            int num3 = string.CompareOrdinal(this._deviceId, obj._deviceId);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            int num4 = this._passphrase.CompareTo(obj._passphrase, genericComparer);
            if (num4 < 0)
            {
                return num4;
            }
            if (num4 > 0)
            {
                return num4;
            }
            return this._serverEnvironment.CompareTo(obj._serverEnvironment, genericComparer);
        }

        public int CompareTo(object obj)
        {
            // Throws InvalidCastException for an argument of another type, while null casts
            // cleanly and yields 1.
            return CompareTo((RequestDeviceDetails)obj);
        }

        /// <summary>
        /// Applies the caller's comparer to OS, AppVersion, Passphrase and ServerEnvironment in the
        /// same order as the typed overload; DeviceId is always compared ordinally.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (RequestDeviceDetails)obj;
            if (this == null)
            {
                return ((RequestDeviceDetails)obj == null) ? 0 : (-1);
            }
            if ((RequestDeviceDetails)obj == null)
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
            int num3 = string.CompareOrdinal(this._deviceId, other._deviceId);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            int num4 = this._passphrase.CompareTo(other._passphrase, comp);
            if (num4 < 0)
            {
                return num4;
            }
            if (num4 > 0)
            {
                return num4;
            }
            return this._serverEnvironment.CompareTo(other._serverEnvironment, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                // Folding runs backwards from ServerEnvironment to OS. Each step adds a constant,
                // the field hash and the prior hash shifted left by 6 and right by 2; a prior
                // value of 4 contributes 256 + 1 = 257. The sum wraps silently on overflow.
                hash = -1640531527 + (_serverEnvironment.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_passphrase.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (((_deviceId == null) ? 0 : _deviceId.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_appVersion.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_os.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // Uses the generic equality comparer, the same one structural equality uses, so equal
            // instances hash equally.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null);
            }
            var other = obj as RequestDeviceDetails;
            // False for null or a different type. Otherwise all five fields must match, the device
            // id by ordinal string equality.
            return (other != null) && (_os.Equals(other._os, comp) && _appVersion.Equals(other._appVersion, comp) && string.Equals(_deviceId, other._deviceId) && _passphrase.Equals(other._passphrase, comp) && _serverEnvironment.Equals(other._serverEnvironment, comp));
        }

        /// <summary>
        /// Forwards its arguments to the constructor unchanged, so serverEnv becomes the
        /// ServerEnvironment field.
        /// </summary>
        public static RequestDeviceDetails Create(OS os, AppVersion appVersion, string deviceId, AuthUtil.Passphrase passphrase, ServerEnvironment serverEnv)
        {
            return new RequestDeviceDetails(os, appVersion, deviceId, passphrase, serverEnv);
        }

        public bool Equals(RequestDeviceDetails obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            // Each nested field's own Equals is used here, and evaluation stops at the first
            // mismatch.
            return (obj != null) && (_os.Equals(obj._os) && _appVersion.Equals(obj._appVersion) && string.Equals(this._deviceId, obj._deviceId) && _passphrase.Equals(obj._passphrase) && _serverEnvironment.Equals(obj._serverEnvironment));
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as RequestDeviceDetails;
            // Null or a foreign type fails the as-cast and returns false; otherwise the typed
            // Equals decides.
            return (other != null) && Equals(other);
        }
    }
}
