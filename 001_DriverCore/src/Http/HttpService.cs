/*
 * Bridges C# callers to F#-typed HTTP requests. The interface method wraps the caller's online
 * check as an F# function and passes it to makeRequest, which starts a request only when that
 * check returns true.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Reflection;
using Plugin.Connectivity.Abstractions;
using Driver.Core;
using Driver.Core.Utils;

namespace Driver.Core.Http
{
    [Serializable]
    public partial class HttpService : IHttpService
    {
        internal ILogger logger;
        internal IAppCenterTrackUtils appCenter;

        FSharpOption<FSharpAsync<HttpResponse>> IHttpService.MakeRequest(Func<bool> isOnline, HttpServiceRequest request) =>
                makeRequest(FSharpFunc<Unit, bool>.FromConverter(new Converter<Unit, bool>(_ => isOnline())), request);

        /// <summary>
        /// Each attempt hands its timeout t, with url, the count 3 and request, to
        /// AsyncExtensions.catchTimeout. The wrapper is then run with a null (unit) argument.
        /// </summary>
        internal FSharpAsync<HttpResponse> catchTimeout(string url, int timeout, FSharpFunc<int, FSharpAsync<HttpResponse>> request) =>
                new HttpServiceModule.CatchRequestError { @this = this, url = url, timeout = timeout, request = FSharpFunc<int, FSharpAsync<HttpResponse>>.FromConverter(t => AsyncExtensions.catchTimeout(url, t, 3, request)) }.Invoke(null);

        /// <summary>
        /// The async lambda is invoked at once, so the request task starts here, not when the
        /// returned async is run. A false check returns null, which F# reads as None.
        /// </summary>
        internal FSharpOption<FSharpAsync<HttpResponse>> makeRequest(FSharpFunc<Unit, bool> isOnline, HttpServiceRequest x) => isOnline.Invoke(null) ==
                true ? FSharpOption<FSharpAsync<HttpResponse>>.Some(FSharpAsync.AwaitTask(((Func<Task<HttpResponse>>)(async () => await makeRequestNonFuture(x)))())) :
                null;
    }
}
