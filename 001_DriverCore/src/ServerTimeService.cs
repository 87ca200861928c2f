/*
 * Turns an HTTP response into either a ServerTime or a WebError by passing it, with a
 * JsonDateConverter, to the shared response processor.
 */
using System;
using Driver.Core.Http;
using FSharp.Data;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Driver.Core.Utils;

namespace Driver.Core
{
    [Serializable]
    public class ServerTimeService
    {
        internal FSharpResult<ServerTime, WebError> processServerTimeResponse(HttpResponse response) => HttpServiceResponseUtil.processResponseInternal<ServerTime>(new JsonDateConverter(), response);
    }
}
