/*
 * Picks how each request is sent and constructs the HttpService request closures.
 * makeRequestNonFuture selects a closure by request kind and invokes it, then starts the async it
 * returns as a Task. Each closure captures the service and the raw request. The constructors in
 * HttpServiceModule only store the URL, headers, body, timeout and service that the other members
 * of those classes use.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Driver.Core.Http
{
    public partial class HttpService
    {
        public HttpService(ILogger logger, IAppCenterTrackUtils appCenter)
        {
            this.logger = logger;
            this.appCenter = appCenter;
        }

        /// <summary>Request timeouts are kept in seconds.</summary>
        internal int toMilliseconds(int timeout) => timeout * 1000;

        /// <summary>Starts the request of the given kind; each runs inside catchTimeout.</summary>
        internal Task<HttpResponse> makeRequestNonFuture(HttpServiceRequest x)
        {
            FSharpFunc<Unit, FSharpOption<FSharpAsync<HttpResponse>>> send;
            // Dispatch is by case class. The four cases are the only subclasses, because the base
            // constructor is internal, so the default branch is Delete.
            switch (x)
            {
                case HttpServiceRequest.Get get:
                    send = new HttpServiceModule.GetIfOnline { @this = this, x = get.Item };
                    break;
                case HttpServiceRequest.Post post:
                    send = new HttpServiceModule.PostIfOnline { @this = this, x = post.Item };
                    break;
                case HttpServiceRequest.Put put:
                    send = new HttpServiceModule.PutIfOnline { @this = this, x = put.Item };
                    break;
                default:
                    send = new HttpServiceModule.DeleteIfOnline { @this = this, x = ((HttpServiceRequest.Delete)x).Item };
                    break;
            }
            // Invoking with unit gives an F# option of the async. Value takes the async out, and
            // StartAsTask runs it with default task options and no cancellation token.
            return FSharpAsync.StartAsTask(send.Invoke(null).Value, null, null);
        }
    }

    internal static partial class HttpServiceModule
    {
        internal sealed partial class HandleError
        {
            internal HandleError(HttpService @this, string url)
            {
                this.@this = @this;
                this.url = url;
            }
        }

        internal sealed partial class TryWithHandleError
        {
            internal TryWithHandleError(HttpService @this, string url, FSharpAsync<HttpResponse> computation)
            {
                this.@this = @this;
                this.url = url;
                this.computation = computation;
            }
        }

        internal sealed partial class PostRequest
        {
            internal PostRequest(string url, IEnumerable<Tuple<string, string>> headers, HttpRequestBody body, HttpService @this)
            {
                this.url = url;
                this.headers = headers;
                this.body = body;
                this.@this = @this;
            }
        }

        internal sealed partial class GetRequest
        {
            internal GetRequest(string url, IEnumerable<Tuple<string, string>> headers, HttpService @this)
            {
                this.url = url;
                this.headers = headers;
                this.@this = @this;
            }
        }

        internal sealed partial class PutRequest
        {
            internal PutRequest(string url, IEnumerable<Tuple<string, string>> headers, HttpRequestBody body, HttpService @this)
            {
                this.url = url;
                this.headers = headers;
                this.body = body;
                this.@this = @this;
            }
        }

        internal sealed partial class SendPut
        {
            /// <summary>
            /// Unlike PutRequest, this constructor also keeps the request's timeout.
            /// </summary>
            internal SendPut(string url, IEnumerable<Tuple<string, string>> headers, HttpRequestBody body, HttpService @this, int timeout)
            {
                this.url = url;
                this.headers = headers;
                this.body = body;
                this.@this = @this;
                this.timeout = timeout;
            }
        }

        internal sealed partial class DeleteRequest
        {
            internal DeleteRequest(string url, IEnumerable<Tuple<string, string>> headers, HttpService @this)
            {
                this.url = url;
                this.headers = headers;
                this.@this = @this;
            }
        }
    }
}
