/*
 * Describes an HTTP call as data and builds the depot's calls. RawRequest and RawBodyRequest hold
 * the URL, headers, an optional body and a timeout in seconds, and HttpServiceRequest tags them as
 * GET, POST, PUT or DELETE. HttpServiceRequestUtil joins the environment URL and the path and adds
 * the app's headers, plus an Authorization header when auth is given. It also serialises bodies as
 * JSON text while the request is being built.
 */
using System;
using System.Collections.Generic;
using FSharp.Data;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;

namespace Driver.Core.Http
{
    /// <summary>A request without a body: URL, headers and timeout in seconds.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RawRequest
    {
        internal string url;
        internal IEnumerable<Tuple<string, string>> headers;
        /// <summary>
        /// The timeout is in seconds; HttpService.toMilliseconds converts it when the request is
        /// sent.
        /// </summary>
        internal int timeout;

        public RawRequest(string url, IEnumerable<Tuple<string, string>> headers, int timeout)
        {
            this.url = url;
            this.headers = headers;
            this.timeout = timeout;
        }

        public string Url => url;
        public IEnumerable<Tuple<string, string>> Headers => headers;
        public int Timeout => timeout;
    }

    /// <summary>A request with a body: URL, headers, body and timeout in seconds.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RawBodyRequest
    {
        internal string url;
        internal IEnumerable<Tuple<string, string>> headers;
        internal HttpRequestBody body;
        internal int timeout;

        public RawBodyRequest(string url, IEnumerable<Tuple<string, string>> headers, HttpRequestBody body, int timeout)
        {
            this.url = url;
            this.headers = headers;
            this.body = body;
            this.timeout = timeout;
        }

        public string Url => url;
        public IEnumerable<Tuple<string, string>> Headers => headers;
        public HttpRequestBody Body => body;
        public int Timeout => timeout;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class HttpServiceRequest
    {
        /// <summary>
        /// The tag of each case. HttpService dispatches on the case class, so these numbers matter
        /// only to Tag and the Is checks.
        /// </summary>
        public static class Tags
        {
            public const int Get = 0;
            public const int Post = 1;
            public const int Put = 2;
            public const int Delete = 3;
        }

        /// <summary>
        /// Internal, so the four nested case classes are the only ones that can exist.
        /// </summary>
        internal HttpServiceRequest(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        public static HttpServiceRequest NewGet(RawRequest item) => new Get(item);
        public static HttpServiceRequest NewPost(RawBodyRequest item) => new Post(item);
        public static HttpServiceRequest NewPut(RawBodyRequest item) => new Put(item);
        public static HttpServiceRequest NewDelete(RawRequest item) => new Delete(item);

        public bool IsGet => Tag == Tags.Get;
        public bool IsPost => Tag == Tags.Post;
        public bool IsPut => Tag == Tags.Put;
        public bool IsDelete => Tag == Tags.Delete;

        /// <summary>
        /// Get and Delete carry a RawRequest without a body; Post and Put carry a RawBodyRequest.
        /// </summary>
        public sealed class Get : HttpServiceRequest
        {
            internal readonly RawRequest item;
            internal Get(RawRequest item) : base(Tags.Get) { this.item = item; }
            public RawRequest Item => item;
        }

        public sealed class Post : HttpServiceRequest
        {
            internal readonly RawBodyRequest item;
            internal Post(RawBodyRequest item) : base(Tags.Post) { this.item = item; }
            public RawBodyRequest Item => item;
        }

        public sealed class Put : HttpServiceRequest
        {
            internal readonly RawBodyRequest item;
            internal Put(RawBodyRequest item) : base(Tags.Put) { this.item = item; }
            public RawBodyRequest Item => item;
        }

        public sealed class Delete : HttpServiceRequest
        {
            internal readonly RawRequest item;
            internal Delete(RawRequest item) : base(Tags.Delete) { this.item = item; }
            public RawRequest Item => item;
        }
    }

    /// <summary>Builds depot requests: the server URL plus the path, the app's headers and the auth header.</summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class HttpServiceRequestUtil
    {
        /// <summary>
        /// Every depot request built here waits 30 seconds, unlike the 60 seconds the geocoding
        /// request uses.
        /// </summary>
        internal const int timeoutSeconds = 30;

        /// <summary>
        /// The list is built by consing onto the front, so the order is Content-Type, Accept,
        /// platformName, versionNumber and then Authorization last. A None auth, which is null at
        /// run time, leaves the Authorization header out.
        /// </summary>
        internal static FSharpList<Tuple<string, string>> headers(OS os, AppVersion appVersion, FSharpOption<AuthUtil.Base64Auth> auth)
        {
            var list = FSharpList<Tuple<string, string>>.Empty;
            if (auth != null)
                list = FSharpList<Tuple<string, string>>.Cons(Tuple.Create("Authorization", AuthUtil.getAuth(auth.Value)), list);
            return FSharpList<Tuple<string, string>>.Cons(Tuple.Create("Content-Type", "application/json"),
                FSharpList<Tuple<string, string>>.Cons(Tuple.Create("Accept", "application/json"),
                FSharpList<Tuple<string, string>>.Cons(Tuple.Create("platformName", os.Item),
                FSharpList<Tuple<string, string>>.Cons(Tuple.Create("versionNumber", appVersion.Item), list))));
        }

        /// <summary>
        /// This path always adds the auth header. The path is appended to Env.Url by plain
        /// concatenation, so any separating slash must come from one of the two.
        /// </summary>
        internal static RawRequest rawRequest(DepotRequest request) =>
            new RawRequest(request.Env.Url + request.Path, headers(request.OS, request.AppVersion, FSharpOption<AuthUtil.Base64Auth>.Some(request.AuthDetails)), timeoutSeconds);

        /// <summary>
        /// The body is turned into a JSON string once, when the request is built, not when it is
        /// sent.
        /// </summary>
        internal static HttpRequestBody jsonBody<T>(T body) =>
            HttpRequestBody.NewTextRequest(JsonConvert.SerializeObject(body, HttpServiceResponseUtil.camelCaseSettings));

        public static HttpServiceRequest makeGetRequest(DepotRequest request) => HttpServiceRequest.NewGet(rawRequest(request));

        public static HttpServiceRequest makeDeleteRequest(DepotRequest request) => HttpServiceRequest.NewDelete(rawRequest(request));

        public static RawBodyRequest makeBodyRequest<T>(DepotRequest request, T body)
        {
            // Reuses rawRequest for the URL, headers and timeout, so a body request carries the
            // same auth header as a GET.
            var raw = rawRequest(request);
            return new RawBodyRequest(raw.url, raw.headers, jsonBody(body), raw.timeout);
        }

        /// <summary>
        /// Passes null for auth, so the request has no Authorization header. createAuthRequest uses
        /// this path because the device has no passphrase yet.
        /// </summary>
        public static RawBodyRequest makeUnAuthBodyRequest<T>(DepotRequestUnAuth request, T body) =>
            new RawBodyRequest(request.Env.Url + request.Path, headers(request.OS, request.AppVersion, null), jsonBody(body), timeoutSeconds);
    }
}
