/*
 * Contract for sending an HTTP request, given a connectivity check; the result is an optional
 * async response.
 */
using Driver.Core.Http;
using FSharp.Data;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Net.Http;

namespace Driver.Core.Http
{
    public interface IHttpService
    {
        FSharpOption<FSharpAsync<HttpResponse>> MakeRequest(Func<bool> isConnected, HttpServiceRequest request);
    }
}
