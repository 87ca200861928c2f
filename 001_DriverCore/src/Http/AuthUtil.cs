/*
 * Wraps a stored passphrase and a derived HTTP Basic authorization header in single-field types
 * that compare by value and order ordinally, and builds that header from a device id. A caller
 * first gets a Passphrase from GetPassphrase, which reads a value through a supplied lookup
 * function and reports the outcome as an F# Result. The caller then passes it with a device id to
 * authDetails and reads the finished header string back with getAuth.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Text;

namespace Driver.Core.Http
{
    public static partial class AuthUtil
    {
        /// <summary>
        /// Equality and hashing use the wrapped string's value, so two instances holding the same
        /// text are interchangeable as keys.
        /// </summary>
        [Serializable]
        public sealed class Passphrase : IEquatable<Passphrase>, IStructuralEquatable, IComparable<Passphrase>, IComparable, IStructuralComparable
        {
            internal static Passphrase NewPassphrase(string item) => new Passphrase(item);

            internal readonly string item;

            internal Passphrase(string item)
            {
                this.item = item;
            }

            public override string ToString() => $"Passphrase \"{item}\"";

            /// <summary>
            /// Ordinal comparison orders by character code and ignores culture; any instance ranks
            /// above a null argument, which returns 1.
            /// </summary>
            public int CompareTo(Passphrase obj) => obj != null ? string.CompareOrdinal(item, obj.item) : 1;

            public int CompareTo(object obj) => CompareTo((Passphrase)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((Passphrase)obj);

            /// <summary>
            /// The hash is a fixed offset plus the string's hash, with a null string contributing
            /// 0, so equal items always hash equally.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) => unchecked(-1640531527 + (item != null ? item.GetHashCode() : 0));

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(object obj, IEqualityComparer comp) => obj is Passphrase other && string.Equals(item, other.item);

            public bool Equals(Passphrase obj) => obj != null && string.Equals(item, obj.item);

            public override bool Equals(object obj) => obj is Passphrase other && Equals(other);
        }

        /// <summary>
        /// Holds the complete header value, including the "Basic " prefix, not only the encoded
        /// credentials.
        /// </summary>
        [Serializable]
        public sealed class Base64Auth : IEquatable<Base64Auth>, IStructuralEquatable, IComparable<Base64Auth>, IComparable, IStructuralComparable
        {
            internal static Base64Auth NewBase64Auth(string item) => new Base64Auth(item);

            internal readonly string item;

            internal Base64Auth(string item)
            {
                this.item = item;
            }

            public override string ToString() => $"Base64Auth \"{item}\"";

            public int CompareTo(Base64Auth obj) => obj != null ? string.CompareOrdinal(item, obj.item) : 1;

            public int CompareTo(object obj) => CompareTo((Base64Auth)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((Base64Auth)obj);

            public int GetHashCode(IEqualityComparer comp) => unchecked(-1640531527 + (item != null ? item.GetHashCode() : 0));

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(object obj, IEqualityComparer comp) => obj is Base64Auth other && string.Equals(item, other.item);

            public bool Equals(Base64Auth obj) => obj != null && string.Equals(item, obj.item);

            public override bool Equals(object obj) => obj is Base64Auth other && Equals(other);
        }

        public static Base64Auth authDetails(Passphrase _arg1, string deviceId)
        {
            var b64Encode = new Func<string, string>((input) => Convert.ToBase64String(Encoding.UTF8.GetBytes(input)));
            // The device id comes before the colon and the passphrase after it; for example "dev1"
            // and "pw" give "dev1:pw", whose UTF-8 bytes encode to "ZGV2MTpwdw==", producing the
            // header "Basic ZGV2MTpwdw==".
            var credString = $"{deviceId}:{_arg1.item}";
            var b64Auth = b64Encode(credString);
            var finalHeader = $"Basic {b64Auth}";
            return Base64Auth.NewBase64Auth(finalHeader);
        }

        public static string getAuth (Base64Auth _arg1)
        {
            // Returns the stored header exactly as authDetails built it.
            return _arg1.item;
        }

        [CompilationSourceName("getPassphrase")]
        public static FSharpResult<Passphrase, Exception> GetPassphrase(Func<String, String, String> getKeyUnsafe)
        {
            try
            {
                // The lookup gets the key name and an empty default, and both a null and an empty
                // result become an error instead of an empty passphrase.
                var key = getKeyUnsafe.Invoke("com.garroto.driver.passphrase", "");
                return string.IsNullOrEmpty(key)
                    ? FSharpResult<Passphrase, Exception>.NewError(new MissingPassphrase())
                    : FSharpResult<Passphrase, Exception>.NewOk(Passphrase.NewPassphrase(key));
            }
            catch (Exception ex)
            {
                // Any exception thrown by the lookup is returned as an Error value rather than
                // propagated to the caller.
                return FSharpResult<Passphrase, Exception>.NewError(ex);
            }
        }
    }
}
