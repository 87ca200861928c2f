/*
 * A closed set of failure cases for depot requests, each identified by an integer Tag. The three
 * cases with no data are shared singletons of a private Simple subclass. The other five are nested
 * subclasses holding a response, an exception, or a time, body and exception. Equality, hashing
 * and ToString all go through the private Item payload, so two errors compare by case and data
 * rather than by reference.
 */
using System;
using FSharp.Data;
using Microsoft.FSharp.Core;

namespace Driver.Core.Http
{
    /// <summary>
    /// Why a depot request failed: no network, a timeout, a refused auth token, a conflict, a 4xx or
    /// 5xx reply, a body that did not parse, or anything else.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class WebError : IEquatable<WebError>, System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// ToString looks up the names of the dataless errors by tag in a three-name array, so
        /// DeviceOffline, Timeout and InvalidAuthToken must keep tags 0 to 2.
        /// </summary>
        public static class Tags
        {
            public const int DeviceOffline = 0;
            public const int Timeout = 1;
            public const int InvalidAuthToken = 2;
            public const int Conflict = 3;
            public const int ClientError = 4;
            public const int ServerError = 5;
            public const int SerializationError = 6;
            public const int UnknownWebError = 7;
        }

        internal WebError(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        /// <summary>
        /// Carries only a tag; exactly one shared instance exists for each of the three dataless
        /// errors.
        /// </summary>
        sealed class Simple : WebError
        {
            internal Simple(int tag) : base(tag) { }
        }

        public static WebError DeviceOffline { get; } = new Simple(Tags.DeviceOffline);
        public static WebError Timeout { get; } = new Simple(Tags.Timeout);
        public static WebError InvalidAuthToken { get; } = new Simple(Tags.InvalidAuthToken);

        public static WebError NewConflict(HttpResponse item) => new Conflict(item);
        public static WebError NewClientError(HttpResponse item) => new ClientError(item);
        public static WebError NewServerError(HttpResponse item) => new ServerError(item);
        public static WebError NewSerializationError(Exception item) => new SerializationError(item);
        public static WebError NewUnknownWebError(DateTime item1, string item2, Exception item3) => new UnknownWebError(item1, item2, item3);

        public bool IsDeviceOffline => Tag == Tags.DeviceOffline;
        public bool IsTimeout => Tag == Tags.Timeout;
        public bool IsInvalidAuthToken => Tag == Tags.InvalidAuthToken;
        public bool IsConflict => Tag == Tags.Conflict;
        public bool IsClientError => Tag == Tags.ClientError;
        public bool IsServerError => Tag == Tags.ServerError;
        public bool IsSerializationError => Tag == Tags.SerializationError;
        public bool IsUnknownWebError => Tag == Tags.UnknownWebError;

        [Serializable]
        public sealed class Conflict : WebError
        {
            internal readonly HttpResponse item;
            internal Conflict(HttpResponse item) : base(Tags.Conflict) { this.item = item; }
            public HttpResponse Item => item;
        }

        [Serializable]
        public sealed class ClientError : WebError
        {
            internal readonly HttpResponse item;
            internal ClientError(HttpResponse item) : base(Tags.ClientError) { this.item = item; }
            public HttpResponse Item => item;
        }

        [Serializable]
        public sealed class ServerError : WebError
        {
            internal readonly HttpResponse item;
            internal ServerError(HttpResponse item) : base(Tags.ServerError) { this.item = item; }
            public HttpResponse Item => item;
        }

        [Serializable]
        public sealed class SerializationError : WebError
        {
            internal readonly Exception item;
            internal SerializationError(Exception item) : base(Tags.SerializationError) { this.item = item; }
            public Exception Item => item;
        }

        [Serializable]
        public sealed class UnknownWebError : WebError
        {
            internal readonly DateTime item1;
            internal readonly string item2;
            internal readonly Exception item3;
            internal UnknownWebError(DateTime item1, string item2, Exception item3) : base(Tags.UnknownWebError)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }
            public DateTime Item1 => item1;
            public string Item2 => item2;
            public Exception Item3 => item3;
        }

        /// <summary>
        /// The payload used for equality, hashing and printing: the response or exception, a Tuple
        /// of the three UnknownWebError values, or null for the dataless errors.
        /// </summary>
        object Item =>
            this is Conflict c ? c.item : this is ClientError ce ? ce.item : this is ServerError se ? se.item
            : this is SerializationError s ? (object)s.item : this is UnknownWebError u ? Tuple.Create(u.item1, u.item2, u.item3) : null;

        /// <summary>
        /// Two errors are equal when their tags match and their payloads are equal by
        /// object.Equals. Two Timeout values are always equal, while two Conflict values also need
        /// equal responses.
        /// </summary>
        public bool Equals(WebError obj) => obj != null && Tag == obj.Tag && Equals(Item, obj.Item);

        public override bool Equals(object obj) => Equals(obj as WebError);

        /// <summary>
        /// The hash is the tag XOR the payload hash, so a dataless error hashes to its tag; for
        /// example, InvalidAuthToken gives 2.
        /// </summary>
        public override int GetHashCode() => Tag ^ (Item?.GetHashCode() ?? 0);

        /// <summary>
        /// Both structural overloads ignore the supplied comparer and fall back to the plain Equals
        /// and GetHashCode.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj as WebError);

        public int GetHashCode(System.Collections.IEqualityComparer comp) => GetHashCode();

        public override string ToString()
        {
            var item = Item;
            // Cases with data take their printed name from the nested class name; a Conflict
            // prints as "Conflict " followed by the response's text, and an UnknownWebError
            // appends its tuple.
            var name = GetType() == typeof(Simple) ? new[] { "DeviceOffline", "Timeout", "InvalidAuthToken" }[Tag] : GetType().Name;
            return item == null ? name : name + " " + item;
        }
    }
}
