using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using FSharp.Data;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Xamarin.Essentials;

namespace Driver.Core.Http
{
    #region helpers

    internal static partial class HttpServiceModule
    {
        /// <summary>
        /// Holds the same object as HttpServiceResponseUtil.settingsWithDateConverter, because the
        /// static constructor copies the reference. Any change made through either name is seen
        /// through both.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly JsonSerializerSettings settingsWithDateConverter;

        /// <summary>
        /// After the static constructor runs, this is the same object as
        /// HttpServiceResponseUtil.camelCaseSettings. It carries the camel-case resolver and the
        /// ISO and UTC date options set there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly JsonSerializerSettings camelCaseSettings;

        /// <summary>
        /// Unlike its neighbours this field is not readonly, so code can replace it after the
        /// static constructor. The constructor gives it a new JsonSerializerSettings and sets no
        /// resolver or converter on it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static JsonSerializerSettings settings;

        /// <summary>
        /// The static constructor creates a new converter here. The converter it adds to the shared
        /// converter list is HttpServiceResponseUtil.dateConverter, not this instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly JsonDateConverter dateConverter;

        /// <summary>
        /// This is the live Converters collection of settingsWithDateConverter, not a copy. Adding
        /// to it changes those settings for every holder of that object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly IList<JsonConverter> converters;

        /// <summary>
        /// The static constructor copies this reference from
        /// HttpServiceResponseUtil.settingsDateConverter. No new converter is created for it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly JsonDateConverter settingsDateConverter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int initialized;

        /// <summary>
        /// Runs once, before any static member of the class is first used. Apart from settings and
        /// dateConverter, every field gets a reference to an object held by
        /// HttpServiceResponseUtil. The camelCaseSettings options set here are therefore visible
        /// through both names, whichever assignment comes first.
        /// </summary>
        static HttpServiceModule()
        {
            settings = new JsonSerializerSettings();
            // With the camel-case resolver, a property named RequestUrl is written as "requestUrl"
            // in JSON.
            HttpServiceResponseUtil.camelCaseSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
            // Dates are written as ISO 8601 text, not in another date format.
            HttpServiceResponseUtil.camelCaseSettings.DateFormatHandling = DateFormatHandling.IsoDateFormat;
            // Times are converted to UTC when serialized. For example, 10:00 local time in a UTC+2
            // zone is written as 08:00 with a Z suffix.
            HttpServiceResponseUtil.camelCaseSettings.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
            camelCaseSettings = HttpServiceResponseUtil.camelCaseSettings;
            dateConverter = new JsonDateConverter();
            // Takes the list object itself, so later additions through this field or through
            // settingsWithDateConverter show up in both.
            converters = HttpServiceResponseUtil.settingsWithDateConverter.Converters;
            settingsDateConverter = HttpServiceResponseUtil.settingsDateConverter;
            ((ICollection<JsonConverter>)HttpServiceResponseUtil.settingsConverters).Add(HttpServiceResponseUtil.dateConverter);
            settingsWithDateConverter = HttpServiceResponseUtil.settingsWithDateConverter;
        }

        /// <summary>
        /// HandleError calls this when a guarded request async throws. A WebException is reported
        /// and logged, then turned into a finished async that yields a 408 response, so the caller
        /// gets a value. Any other exception is logged, reported with its type, and thrown again
        /// from here, so it does not become a response. In both branches the connectivity details
        /// are read when the failure is handled, not when the request started.
        /// </summary>
        internal static FSharpAsync<HttpResponse> handleRequestError(
            HttpService @this,
            string url,
            Exception _arg1
            )
        {
            HttpService @this0;
            // Only WebException and its subclasses take this branch, so the cast below cannot
            // fail.
            if (_arg1 is WebException)
            {
                // Keeps the typed exception for the option chain, Report and the log text.
                var _arg3 = (WebException)_arg1;

                @this0 = @this;

                // Formats the current NetworkAccess value with %A, giving the enum name as text
                // for the NetworkType tag.
                var networkType = PrintfModule.PrintFormatToStringThen(
                    new PrintfFormat<FSharpFunc<NetworkAccess, string>, Unit, string, string, NetworkAccess>("%A"))
                    .Invoke(Connectivity.NetworkAccess);

                // Chains three optional steps: the exception, its Response, then that response's
                // ResponseUri. A null at any step gives None, so a failure with no reply still
                // produces a tag and never dereferences null.
                var ResponseUri = OptionModule.Bind(
                    (FSharpFunc<WebResponse, FSharpOption<Uri>>)new GetResponseUri(),
                    OptionModule.Bind(
                        (FSharpFunc<WebException, FSharpOption<WebResponse>>)new GetResponse(),
                        OptionModule.OfObj(_arg3)));

                // Builds the pairs NetworkType, ResponseUri, RequestUrl and NetworkProfiles, in
                // that order, as an F# list and converts it to the dictionary that Report takes.
                // RequestUrl is the caller's url string unchanged; the others are %A renderings of
                // values read just now.
                var tags = Map.toIDictionary<string, string>(FSharpList<Tuple<string, string>>.Cons(
                    new Tuple<string, string>("NetworkType", networkType),
                    FSharpList<Tuple<string, string>>.Cons(
                        new Tuple<string, string>("ResponseUri", PrintfModule.PrintFormatToStringThen(
                            new PrintfFormat<FSharpFunc<FSharpOption<Uri>, string>, Unit, string, string, FSharpOption<Uri>>("%A"))
                            .Invoke(ResponseUri)),
                        FSharpList<Tuple<string, string>>.Cons(
                            new Tuple<string, string>("RequestUrl", url),
                            FSharpList<Tuple<string, string>>.Cons(
                                new Tuple<string, string>("NetworkProfiles", PrintfModule.PrintFormatToStringThen(
                                    new PrintfFormat<FSharpFunc<IEnumerable<ConnectionProfile>, string>, Unit, string, string, IEnumerable<ConnectionProfile>>("%A"))
                                    .Invoke(Connectivity.Profiles)
                                ),
                                FSharpList<Tuple<string, string>>.Empty)))));

                // In this branch reporting comes before the logging, the reverse of the order in
                // the non-web branch.
                @this0.appCenter.Report(_arg3, tags);


                // The first of three Error-level entries: the access level now, then the
                // connection profiles, then the exception text.
                @this0.logger.LogMessage(
                    PrintfModule.PrintFormatToStringThen(
                        new PrintfFormat<FSharpFunc<NetworkAccess, string>, Unit, string, string, NetworkAccess>("Network Type:%A"))
                    .Invoke(Connectivity.NetworkAccess),
                    LogLevel.Error,
                    null);

                // The profiles sequence from Connectivity is rendered with %A, so each active
                // profile appears in the message.
                @this0.logger.LogMessage(
                    PrintfModule.PrintFormatToStringThen(
                        new PrintfFormat<FSharpFunc<IEnumerable<ConnectionProfile>, string>, Unit, string, string, IEnumerable<ConnectionProfile>>("Network Profiles:%A"))
                    .Invoke(Connectivity.Profiles),
                    LogLevel.Error,
                    null);

                // A curried formatter that takes the message first and the stack trace second. It
                // yields "Exception occured: ", then the message, a newline and the trace.
                var exceptionFormat = PrintfModule.PrintFormatToStringThen(
                    new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("Exception occured: %s\n%s"));

                // InvokeFast supplies both strings in one call through the WebErrorMessage
                // wrapper. This is the same as applying the message and then the stack trace.
                @this0.logger.LogMessage(
                    FSharpFunc<string, string>.InvokeFast(
                        (FSharpFunc<string, FSharpFunc<string, string>>)new WebErrorMessage(exceptionFormat),
                        _arg3.Message,
                        _arg3.StackTrace),
                    LogLevel.Error,
                    null);

                // The response handed back: an empty text body, status 408, an empty response URL,
                // and empty header and cookie maps. Callers that read StatusCode see 408 for every
                // WebException, whatever the underlying cause was.
                var die = new HttpResponse
                (
                    global::FSharp.Data.HttpResponseBody.NewText(""),
                    408,
                    "",
                    MapModule.Empty<string, string>(),
                    MapModule.Empty<string, string>()
                );

                // Wraps the response in an async that completes at once with it. All logging and
                // reporting for this failure is already done by the time the async exists.
                return AsyncPrimitives.MakeAsync(
                    (FSharpFunc<AsyncActivation<HttpResponse>, AsyncReturn>)new ReturnTimeoutResponse(die));
            }
            else
            {
                // Every exception that is not a WebException ends up here.
                var _arg2 = _arg1;

                @this0 = @this;

                // The same connectivity details as the web branch are logged, but here they are
                // logged before the report is sent.
                @this0.logger.LogMessage(
                    PrintfModule.PrintFormatToStringThen(
                        new PrintfFormat<FSharpFunc<NetworkAccess, string>, Unit, string, string, NetworkAccess>("NetworkType:%A"))
                    .Invoke(Connectivity.NetworkAccess),
                    LogLevel.Error,
                    null);

                @this0.logger.LogMessage(
                    PrintfModule.PrintFormatToStringThen(
                        new PrintfFormat<FSharpFunc<IEnumerable<ConnectionProfile>, string>, Unit, string, string, IEnumerable<ConnectionProfile>>("Network Profiles:%A"))
                    .Invoke(Connectivity.Profiles),
                    LogLevel.Error,
                    null);

                // The same two-stage formatter as above, applied through the ErrorMessage wrappers
                // instead.
                var exceptionFormat = PrintfModule.PrintFormatToStringThen(
                    new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("Exception occured: %s\n%s"));

                @this0.logger.LogMessage(
                    FSharpFunc<string, string>.InvokeFast(
                        (FSharpFunc<string, FSharpFunc<string, string>>)new ErrorMessage(exceptionFormat),
                        _arg2.Message,
                        _arg2.StackTrace),
                    LogLevel.Error,
                    null);


                // Unlike the web branch, these tags carry the exception's runtime type instead of
                // ResponseUri. The key text is written exactly as it appears here, so anything
                // filtering reports must match that spelling.
                var tags = Map.toIDictionary<string, string>(FSharpList<Tuple<string, string>>.Cons(
                                new Tuple<string, string>("NetworkType", PrintfModule.PrintFormatToStringThen(
                                    new PrintfFormat<FSharpFunc<NetworkAccess, string>, Unit, string, string, NetworkAccess>("%A"))
                                  .Invoke(Connectivity.NetworkAccess)),
                                FSharpList<Tuple<string, string>>.Cons(
                                  new Tuple<string, string>("ExcpetionType", PrintfModule.PrintFormatToStringThen(
                                      new PrintfFormat<FSharpFunc<Type, string>, Unit, string, string, Type>("%A"))
                                      .Invoke(_arg2.GetType())
                                  ),
                                  FSharpList<Tuple<string, string>>.Cons(
                                    new Tuple<string, string>("RequestUrl", url),
                                    FSharpList<Tuple<string, string>>.Cons(
                                        new Tuple<string, string>("NetworkProfiles", PrintfModule.PrintFormatToStringThen(
                                            new PrintfFormat<FSharpFunc<IEnumerable<ConnectionProfile>, string>, Unit, string, string, IEnumerable<ConnectionProfile>>("%A"))
                                            .Invoke(Connectivity.Profiles)
                                        ),
                                        FSharpList<Tuple<string, string>>.Empty)))));

                // Reports the exception with the tags built above, just before it is thrown again.
                @this0.appCenter.Report(_arg2, tags);

                // Throws the same exception object from inside the TryWith handler. It therefore
                // propagates instead of producing a response.
                throw _arg2;
            }
        }

        /// <summary>
        /// Sends nothing itself. It captures url, headers, body and the service in a PostRequest
        /// that builds the call only when it is given a timeout. getRequest, putRequest and
        /// deleteRequest follow the same pattern, so the timeout can be supplied later, as the
        /// IfOnline closures below do through catchTimeout.
        /// </summary>
        internal static FSharpFunc<int, FSharpAsync<HttpResponse>> postRequest(
            HttpService @this,
            string url,
            IEnumerable<Tuple<string, string>> headers,
            HttpRequestBody body
            )
        {
            HttpService @this0 = @this;

            return new PostRequest(url, headers, body, @this0);
        }

        /// <summary>
        /// The GET variant captures only url and headers; no body is sent.
        /// </summary>
        internal static FSharpFunc<int, FSharpAsync<HttpResponse>> getRequest(
            HttpService @this,
            string url,
            IEnumerable<Tuple<string, string>> headers
            )
        {
            HttpService @this0 = @this;

            return new GetRequest(url, headers, @this0);
        }

        /// <summary>
        /// The PUT variant captures the body and passes it to the request unchanged.
        /// </summary>
        internal static FSharpFunc<int, FSharpAsync<HttpResponse>> putRequest(
            HttpService @this,
            string url,
            IEnumerable<Tuple<string, string>> headers,
            HttpRequestBody body
            )
        {
            HttpService @this0 = @this;

            return new PutRequest(url, headers, body, @this0);
        }

        /// <summary>
        /// The DELETE variant, without a body, like GET.
        /// </summary>
        internal static FSharpFunc<int, FSharpAsync<HttpResponse>> deleteRequest(
            HttpService @this,
            string url,
            IEnumerable<Tuple<string, string>> headers
            )
        {
            HttpService @this0 = @this;

            return new DeleteRequest(url, headers, @this0);
        }

        /// <summary>
        /// Calls isOnline first and runs continuation only if it returns true. While offline,
        /// nothing in the continuation runs, including building or logging a request. The offline
        /// result is null, which is how F# represents None.
        /// </summary>
        internal static FSharpOption<T> ifOnline<T>(
            FSharpFunc<Unit, bool> isOnline,
            FSharpFunc<Unit, FSharpOption<T>> continuation
            )
        {
            // Passes null as the unit argument, since F# represents the single Unit value as null.
            if (isOnline.Invoke(null))
            {
                return continuation.Invoke(null);
            }

            return null;
        }

        /// <summary>
        /// Adapts a plain Func&lt;bool&gt; to the F# function shape that ifOnline expects. Each
        /// Invoke calls the delegate again, so the answer reflects connectivity at call time, not
        /// at construction.
        /// </summary>
        [Serializable]
        internal sealed class IsOnline : FSharpFunc<Unit, bool>
        {
            public Func<bool> isOnline;

            [DebuggerNonUserCode]
            internal IsOnline(Func<bool> isOnline)
            {
                this.isOnline = isOnline;
            }

            public override bool Invoke(Unit unitVar)
            {
                return isOnline();
            }
        }

        /// <summary>
        /// Pairs a timeout with a request function that takes a timeout, and applies one to the
        /// other only when invoked. CatchRequestError passes it to Delay, so the request's logging
        /// and creation happen when the async starts and inside its TryWith.
        /// </summary>
        [Serializable]
        internal sealed class RunRequest : FSharpFunc<Unit, FSharpAsync<HttpResponse>>
        {
            public int timeout;
            public FSharpFunc<int, FSharpAsync<HttpResponse>> request;

            [DebuggerNonUserCode]
            internal RunRequest(
              int timeout,
              FSharpFunc<int, FSharpAsync<HttpResponse>> request
            )
            {
                this.timeout = timeout;
                this.request = request;
            }

            public override FSharpAsync<HttpResponse> Invoke(Unit unitVar)
            {
                return request.Invoke(timeout);
            }
        }

        /// <summary>
        /// The second step of the option chain in handleRequestError. It wraps the response's
        /// ResponseUri and yields None when that property is null.
        /// </summary>
        [Serializable]
        internal sealed class GetResponseUri : FSharpFunc<WebResponse, FSharpOption<Uri>>
        {
            [DebuggerNonUserCode]
            internal GetResponseUri()
            {
            }

            public override FSharpOption<Uri> Invoke(WebResponse x)
            {
                return OptionModule.OfObj(x.ResponseUri);
            }
        }

        /// <summary>
        /// The first step of that chain. It wraps WebException.Response, which is null when no
        /// response arrived, and then yields None.
        /// </summary>
        [Serializable]
        internal sealed class GetResponse : FSharpFunc<WebException, FSharpOption<WebResponse>>
        {
            [DebuggerNonUserCode]
            internal GetResponse()
            {
            }

            public override FSharpOption<WebResponse> Invoke(WebException x)
            {
                return OptionModule.OfObj(x.Response);
            }
        }

        /// <summary>
        /// Holds the formatter after the message has been applied. Invoke supplies the stack trace
        /// and returns the finished log text.
        /// </summary>
        [Serializable]
        internal sealed class WebErrorMessage2 : FSharpFunc<string, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, string> clo2;

            [DebuggerNonUserCode]
            internal WebErrorMessage2(
              FSharpFunc<string, string> clo2
            )
            {
                this.clo2 = clo2;
            }

            public override string Invoke(string arg20)
            {
                return clo2.Invoke(arg20);
            }
        }

        /// <summary>
        /// Applies the message to the curried formatter and wraps the partial result in
        /// WebErrorMessage2, so the message and trace can be given one at a time.
        /// </summary>
        [Serializable]
        internal sealed class WebErrorMessage : FSharpFunc<string, FSharpFunc<string, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, string>> clo1;

            [DebuggerNonUserCode]
            internal WebErrorMessage(
              FSharpFunc<string, FSharpFunc<string, string>> clo1
            )
            {
                this.clo1 = clo1;
            }

            public override FSharpFunc<string, string> Invoke(string arg10)
            {
                var clo2 = clo1.Invoke(arg10);

                return new WebErrorMessage2(
                  clo2
                );
            }
        }

        /// <summary>
        /// An async body that calls the success continuation with the stored response. It performs
        /// no work and cannot fail, and handleRequestError uses it to return the 408 response.
        /// </summary>
        [Serializable]
        internal sealed class ReturnTimeoutResponse : FSharpFunc<AsyncActivation<HttpResponse>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpResponse value;

            [DebuggerNonUserCode]
            internal ReturnTimeoutResponse(
              HttpResponse value
            )
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<HttpResponse> ctxt)
            {
                return ctxt.OnSuccess(value);
            }
        }

        /// <summary>
        /// The second stage of the non-web error text; it supplies the stack trace to the partly
        /// applied formatter.
        /// </summary>
        [Serializable]
        internal sealed class ErrorMessage2 : FSharpFunc<string, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, string> clo2;

            [DebuggerNonUserCode]
            internal ErrorMessage2(
              FSharpFunc<string, string> clo2
            )
            {
                this.clo2 = clo2;
            }

            public override string Invoke(string arg20)
            {
                return clo2.Invoke(arg20);
            }
        }

        /// <summary>
        /// Applies the message for the non-web error text and returns ErrorMessage2, which waits
        /// for the stack trace.
        /// </summary>
        [Serializable]
        internal sealed class ErrorMessage : FSharpFunc<string, FSharpFunc<string, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, string>> clo1;

            [DebuggerNonUserCode]
            internal ErrorMessage(
              FSharpFunc<string, FSharpFunc<string, string>> clo1
            )
            {
                this.clo1 = clo1;
            }

            public override FSharpFunc<string, string> Invoke(string arg10)
            {
                var clo2 = clo1.Invoke(arg10);

                return new ErrorMessage2(
                  clo2
                );
            }
        }

        /// <summary>
        /// Completes an async at once with the stored response, through the same OnSuccess call as
        /// ReturnTimeoutResponse.
        /// </summary>
        [Serializable]
        internal sealed class ReturnResponse : FSharpFunc<AsyncActivation<HttpResponse>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpResponse value;

            [DebuggerNonUserCode]
            internal ReturnResponse(
              HttpResponse value
            )
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<HttpResponse> ctxt)
            {
                return ctxt.OnSuccess(value);
            }
        }

        [Serializable]
        internal sealed partial class HandleError : FSharpFunc<Exception, FSharpOption<FSharpAsync<HttpResponse>>>
        {
            /// <summary>
            /// The service whose logger and appCenter fields handleRequestError uses.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;
            /// <summary>
            /// The URL of the guarded request; it is used only as the RequestUrl tag.
            /// </summary>
            public string url;

            /// <summary>
            /// Always returns Some, which tells TryWith that this handler takes every exception.
            /// The split between web and other exceptions happens inside handleRequestError.
            /// </summary>
            public override FSharpOption<FSharpAsync<HttpResponse>> Invoke(
              Exception edi
            )
            {
                return FSharpOption<FSharpAsync<HttpResponse>>.Some(
                  handleRequestError(@this, url, edi)
                );
            }
        }

        [Serializable]
        internal sealed partial class TryWithHandleError : FSharpFunc<AsyncActivation<HttpResponse>, AsyncReturn>
        {
            /// <summary>
            /// Together with url, this is passed to a new HandleError on every Invoke.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;
            public string url;
            /// <summary>
            /// The delayed request async whose exceptions are caught.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<HttpResponse> computation;

            /// <summary>
            /// Runs computation under ctxt with HandleError as the handler. A failure anywhere in
            /// computation goes to handleRequestError with this url instead of straight to ctxt's
            /// error path.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<HttpResponse> ctxt)
            {
                return AsyncPrimitives.TryWith(
                  ctxt,
                  computation,
                  (FSharpFunc<Exception, FSharpOption<FSharpAsync<HttpResponse>>>)
                  new HandleError(@this, url)
                );
            }
        }

        /// <summary>
        /// Assembles a guarded request: a delayed RunRequest wrapped in TryWithHandleError. If the
        /// result is run and a WebException occurs, it yields a 408 response. Other exceptions are
        /// reported and thrown again, and success passes the server's response through unchanged.
        /// </summary>
        [Serializable]
        internal sealed class CatchRequestError : FSharpFunc<Unit, FSharpAsync<HttpResponse>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;
            public string url;
            /// <summary>
            /// Given to request when the async runs; the request converts it with toMilliseconds.
            /// </summary>
            public int timeout;
            public FSharpFunc<int, FSharpAsync<HttpResponse>> request;

            public override FSharpAsync<HttpResponse> Invoke(Unit unitVar)
            {
                // Delay postpones request.Invoke until computation starts. Exceptions it throws
                // while building the request are then inside the TryWith below, not thrown by this
                // method.
                var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                  (FSharpFunc<Unit, FSharpAsync<HttpResponse>>)
                  new RunRequest(
                    timeout,
                    request
                  )
                );

                // Each Invoke builds a new pair of delayed request and handler. Running the
                // returned async twice runs the request twice.
                var async = AsyncPrimitives.MakeAsync(
                  (FSharpFunc<AsyncActivation<HttpResponse>, AsyncReturn>)
                  new TryWithHandleError(
                    @this,
                    url,
                    computation
                  )
                );

                return async;
            }
        }

        /// <summary>
        /// The last stage of the POST log formatter; it takes the body and returns the finished
        /// text.
        /// </summary>
        [Serializable]
        internal sealed class PostMessage3 : FSharpFunc<HttpRequestBody, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<HttpRequestBody, string> clo3;

            [DebuggerNonUserCode]
            internal PostMessage3(
              FSharpFunc<HttpRequestBody, string> clo3
            )
            {
                this.clo3 = clo3;
            }

            public override string Invoke(HttpRequestBody arg30)
            {
                return clo3.Invoke(arg30);
            }
        }

        /// <summary>
        /// Applies the headers to the POST formatter and returns PostMessage3, which waits for the
        /// body.
        /// </summary>
        [Serializable]
        internal sealed class PostMessage2 : FSharpFunc<IEnumerable<Tuple<string, string>>, FSharpFunc<HttpRequestBody, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<
              IEnumerable<Tuple<string, string>>,
              FSharpFunc<HttpRequestBody, string>> clo2;

            [DebuggerNonUserCode]
            internal PostMessage2(
              FSharpFunc<
                IEnumerable<Tuple<string, string>>,
                FSharpFunc<HttpRequestBody, string>
              > clo2
            )
            {
                this.clo2 = clo2;
            }

            public override FSharpFunc<HttpRequestBody, string> Invoke(
              IEnumerable<Tuple<string, string>> arg20
            )
            {
                var clo3 = clo2.Invoke(arg20);

                return new PostMessage3(
                  clo3
                );
            }
        }

        /// <summary>
        /// Applies the url to the POST formatter and returns PostMessage2. PostRequest supplies all
        /// three values at once through InvokeFast.
        /// </summary>
        [Serializable]
        internal sealed class PostMessage : FSharpFunc<
          string,
          FSharpFunc<
            IEnumerable<Tuple<string, string>>,
            FSharpFunc<HttpRequestBody, string>
          >
        >
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<
              string,
              FSharpFunc<
                IEnumerable<Tuple<string, string>>,
                FSharpFunc<HttpRequestBody, string>
              >
            > clo1;

            [DebuggerNonUserCode]
            internal PostMessage(
              FSharpFunc<
                string,
                FSharpFunc<
                  IEnumerable<Tuple<string, string>>,
                  FSharpFunc<HttpRequestBody, string>
                >
              > clo1
            )
            {
                this.clo1 = clo1;
            }

            public override FSharpFunc<
              IEnumerable<Tuple<string, string>>,
              FSharpFunc<HttpRequestBody, string>
            > Invoke(string arg10)
            {
                var clo2 = clo1.Invoke(arg10);

                return new PostMessage2(
                  clo2
                );
            }
        }

        [Serializable]
        internal sealed partial class PostRequest : FSharpFunc<int, FSharpAsync<HttpResponse>>
        {
            /// <summary>
            /// These fields are read on every Invoke, so one PostRequest sends the same url,
            /// headers and body each time it is called with a timeout.
            /// </summary>
            public string url;
            public IEnumerable<Tuple<string, string>> headers;
            public HttpRequestBody body;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;

            /// <summary>
            /// Logs at Debug level, then returns an FSharp.Data AsyncRequest for POST. The network
            /// call starts only when the returned async is run, and each Invoke creates a new one.
            /// </summary>
            public override FSharpAsync<HttpResponse> Invoke(int timeout)
            {
                var arg20 = @this.logger;

                // Each %A renders its value in F# structured form, so the url, every header pair
                // and the body appear in full in the Debug entry.
                var arg10_ = PrintfModule.PrintFormatToStringThen(
                    new PrintfFormat<FSharpFunc<string, FSharpFunc<IEnumerable<Tuple<string, string>>, FSharpFunc<HttpRequestBody, string>>>, Unit, string, string, Tuple<string, IEnumerable<Tuple<string, string>>, HttpRequestBody>>
                    ("POST: %A %A %A"));

                arg20.LogMessage(
                  FSharpFunc<string, IEnumerable<Tuple<string, string>>>.InvokeFast(
                    (FSharpFunc<
                      string,
                      FSharpFunc<
                        IEnumerable<Tuple<string, string>>,
                        FSharpFunc<HttpRequestBody, string>
                      >
                    >)
                    new PostMessage(
                      arg10_
                    ),
                    url,
                    headers,
                    body
                  ),
                  LogLevel.Debug /* logLevel */,
                  null);

                // The positional arguments are, in order: url, query, headers, method, body,
                // cookies, cookie container, silentHttpErrors, silentCookieErrors, encoding
                // override, request customizer and timeout. silentHttpErrors is true, so a 404 or
                // 500 comes back as an HttpResponse with that StatusCode and is not thrown. The
                // timeout is toMilliseconds(timeout).
                return global::FSharp.Data.Http.AsyncRequest(
                  url,
                  null,
                  FSharpOption<IEnumerable<Tuple<string, string>>>.Some(headers),
                  FSharpOption<string>.Some("POST"),
                  FSharpOption<HttpRequestBody>.Some(body),
                  null,
                  null,
                  FSharpOption<bool>.Some(true),
                  null,
                  null,
                  null,
                  FSharpOption<int>.Some(
                    @this.toMilliseconds(timeout)
                  )
                );
            }
        }

        /// <summary>
        /// The second stage of the GET log formatter; it takes the headers and returns the finished
        /// text.
        /// </summary>
        [Serializable]
        internal sealed class GetMessage2 : FSharpFunc<IEnumerable<Tuple<string, string>>, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<IEnumerable<Tuple<string, string>>, string> clo2;

            [DebuggerNonUserCode]
            internal GetMessage2(
              FSharpFunc<IEnumerable<Tuple<string, string>>, string> clo2
            )
            {
                this.clo2 = clo2;
            }

            public override string Invoke(IEnumerable<Tuple<string, string>> arg20)
            {
                return clo2.Invoke(arg20);
            }
        }

        /// <summary>
        /// Applies the url to "Get: %A %A" and returns GetMessage2, which waits for the headers.
        /// </summary>
        [Serializable]
        internal sealed class GetMessage : FSharpFunc<
          string,
          FSharpFunc<
            IEnumerable<Tuple<string, string>>,
            string
          >
        >
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<
              string,
              FSharpFunc<
                IEnumerable<Tuple<string, string>>,
                string
              >
            > clo1;

            [DebuggerNonUserCode]
            internal GetMessage(
              FSharpFunc<
                string,
                FSharpFunc<
                  IEnumerable<Tuple<string, string>>,
                  string
                >
              > clo1
            )
            {
                this.clo1 = clo1;
            }

            public override FSharpFunc<
              IEnumerable<Tuple<string, string>>,
              string
            > Invoke(string arg10)
            {
                var clo2 = clo1.Invoke(arg10);

                return new GetMessage2(
                  clo2
                );
            }
        }

        [Serializable]
        internal sealed partial class GetRequest : FSharpFunc<int, FSharpAsync<HttpResponse>>
        {
            /// <summary>
            /// These fields are read on each Invoke, so repeated calls with different timeouts
            /// target the same url and headers.
            /// </summary>
            public string url;
            public IEnumerable<Tuple<string, string>> headers;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;

            /// <summary>
            /// The same flow as PostRequest.Invoke, but with method GET and no body. Error statuses
            /// still come back as responses because silentHttpErrors is set.
            /// </summary>
            public override FSharpAsync<HttpResponse> Invoke(int timeout)
            {
                var arg20 = @this.logger;

                var arg10_ = PrintfModule.PrintFormatToStringThen(
                  new PrintfFormat<
                    FSharpFunc<
                        string,
                        FSharpFunc<
                            IEnumerable<Tuple<string, string>>,
                            string
                        >
                    >,
                    Unit,
                    string,
                    string,
                    Tuple<string, IEnumerable<Tuple<string, string>>>
                  >
                  ("Get: %A %A"));

                arg20.LogMessage(
                  FSharpFunc<
                    string,
                    IEnumerable<Tuple<string, string>>
                  >.InvokeFast(
                    (FSharpFunc<
                      string,
                      FSharpFunc<
                        IEnumerable<Tuple<string, string>>,
                        string
                      >
                    >)
                    new GetMessage(
                      arg10_
                    ),
                    url,
                    headers
                  ),
                  LogLevel.Debug /* logLevel */,
                  null);

                // The null arguments are None for the optional parameters, so no query, body,
                // cookies or customizer is sent.
                return global::FSharp.Data.Http.AsyncRequest(
                  url,
                  null,
                  FSharpOption<IEnumerable<Tuple<string, string>>>.Some(headers),
                  FSharpOption<string>.Some("GET"),
                  null,
                  null,
                  null,
                  FSharpOption<bool>.Some(true),
                  null,
                  null,
                  null,
                  FSharpOption<int>.Some(
                    @this.toMilliseconds(timeout)
                  )
                );
            }
        }

        /// <summary>
        /// The last stage of the PUT log formatter; it takes the body.
        /// </summary>
        [Serializable]
        internal sealed class PutMessage3 : FSharpFunc<HttpRequestBody, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<HttpRequestBody, string> clo3;

            [DebuggerNonUserCode]
            internal PutMessage3(
              FSharpFunc<HttpRequestBody, string> clo3
            )
            {
                this.clo3 = clo3;
            }

            public override string Invoke(HttpRequestBody arg30)
            {
                return clo3.Invoke(arg30);
            }
        }

        /// <summary>
        /// Applies the headers to the PUT formatter and returns PutMessage3.
        /// </summary>
        [Serializable]
        internal sealed class PutMessage2 : FSharpFunc<IEnumerable<Tuple<string, string>>, FSharpFunc<HttpRequestBody, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<
              IEnumerable<Tuple<string, string>>,
              FSharpFunc<HttpRequestBody, string>> clo2;

            [DebuggerNonUserCode]
            internal PutMessage2(
              FSharpFunc<
                IEnumerable<Tuple<string, string>>,
                FSharpFunc<HttpRequestBody, string>
              > clo2
            )
            {
                this.clo2 = clo2;
            }

            public override FSharpFunc<HttpRequestBody, string> Invoke(
              IEnumerable<Tuple<string, string>> arg20
            )
            {
                var clo3 = clo2.Invoke(arg20);

                return new PutMessage3(
                  clo3
                );
            }
        }

        /// <summary>
        /// Applies the url to "PUT: %A %A %A" and returns PutMessage2.
        /// </summary>
        [Serializable]
        internal sealed class PutMessage : FSharpFunc<
            string,
            FSharpFunc<
                IEnumerable<Tuple<string, string>>,
                FSharpFunc<HttpRequestBody, string>
                >
          >
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<
              string,
              FSharpFunc<
                  IEnumerable<Tuple<string, string>>,
                  FSharpFunc<HttpRequestBody, string>
                  >
            > clo1;

            [DebuggerNonUserCode]
            internal PutMessage(
              FSharpFunc<
                string,
                FSharpFunc<
                    IEnumerable<Tuple<string, string>>,
                    FSharpFunc<HttpRequestBody, string>
                    >
              > clo1
            )
            {
                this.clo1 = clo1;
            }

            public override FSharpFunc<
                IEnumerable<Tuple<string, string>>,
                FSharpFunc<HttpRequestBody, string>
            > Invoke(string arg10)
            {
                var clo2 = clo1.Invoke(arg10);

                return new PutMessage2(
                  clo2
                );
            }
        }

        /// <summary>
        /// Completes an async with the response that BindPutResponse received.
        /// </summary>
        [Serializable]
        internal sealed class ReturnPutResponse : FSharpFunc<AsyncActivation<HttpResponse>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpResponse _arg2;

            [DebuggerNonUserCode]
            internal ReturnPutResponse(
              HttpResponse _arg2
            )
            {
                this._arg2 = _arg2;
            }

            public override AsyncReturn Invoke(AsyncActivation<HttpResponse> ctxt)
            {
                return ctxt.OnSuccess(_arg2);
            }
        }

        /// <summary>
        /// The continuation after the PUT finishes. It returns the received response unchanged in a
        /// new async, so the PUT result is exactly what AsyncRequest produced.
        /// </summary>
        [Serializable]
        internal sealed class BindPutResponse : FSharpFunc<HttpResponse, FSharpAsync<HttpResponse>>
        {
            [DebuggerNonUserCode]
            internal BindPutResponse()
            {
            }

            /// <summary>
            /// Gets the server response, including non-success statuses, since errors are silent.
            /// </summary>
            public override FSharpAsync<HttpResponse> Invoke(HttpResponse _arg2)
            {
                var computation = AsyncPrimitives.MakeAsync(
                  (FSharpFunc<AsyncActivation<HttpResponse>, AsyncReturn>)
                  new ReturnPutResponse(
                    _arg2
                  )
                );

                return computation;
            }
        }

        /// <summary>
        /// Runs computation and then binder on its result within ctxt. If computation fails, binder
        /// is skipped and the failure goes on through ctxt.
        /// </summary>
        [Serializable]
        internal sealed class PutResponseBind : FSharpFunc<AsyncActivation<HttpResponse>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<HttpResponse> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<HttpResponse, FSharpAsync<HttpResponse>> binder;

            [DebuggerNonUserCode]
            internal PutResponseBind(
                FSharpAsync<HttpResponse> computation,
                FSharpFunc<HttpResponse, FSharpAsync<HttpResponse>> binder
            )
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<HttpResponse> ctxt)
            {
                return AsyncPrimitives.Bind(
                  ctxt,
                  computation,
                  binder
                );
            }
        }

        [Serializable]
        internal sealed partial class SendPut : FSharpFunc<Unit, FSharpAsync<HttpResponse>>
        {
            /// <summary>
            /// Copied from PutRequest when that request is invoked, so each SendPut sends one fixed
            /// request.
            /// </summary>
            public string url;
            public IEnumerable<Tuple<string, string>> headers;
            public HttpRequestBody body;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;
            /// <summary>
            /// Captured at PutRequest.Invoke time and converted with toMilliseconds only when the
            /// request is built.
            /// </summary>
            public int timeout;

            /// <summary>
            /// Builds the PUT with the same options as the other verbs: silent HTTP errors and a
            /// timeout in milliseconds. It binds the request to BindPutResponse and returns the
            /// combined async.
            /// </summary>
            public override FSharpAsync<HttpResponse> Invoke(Unit unitVar)
            {
                // Runs only when the Delay in PutRequest starts, so creating this request is
                // already inside any TryWith that wraps the PUT.
                var computation = global::FSharp.Data.Http.AsyncRequest(
                  url,
                  null,
                  FSharpOption<IEnumerable<Tuple<string, string>>>.Some(headers),
                  FSharpOption<string>.Some("PUT"),
                  FSharpOption<HttpRequestBody>.Some(body),
                  null,
                  null,
                  FSharpOption<bool>.Some(true),
                  null,
                  null,
                  null,
                  FSharpOption<int>.Some(
                    @this.toMilliseconds(timeout)
                  )
                );

                var binder = (FSharpFunc<HttpResponse, FSharpAsync<HttpResponse>>)
                  new BindPutResponse();

                return AsyncPrimitives.MakeAsync(
                  (FSharpFunc<AsyncActivation<HttpResponse>, AsyncReturn>)
                  new PutResponseBind(
                    computation,
                    binder
                  )
                );
            }
        }

        [Serializable]
        internal sealed partial class PutRequest : FSharpFunc<int, FSharpAsync<HttpResponse>>
        {
            /// <summary>
            /// These fields are read on each Invoke and handed to SendPut together with the
            /// timeout.
            /// </summary>
            public string url;
            public IEnumerable<Tuple<string, string>> headers;
            public HttpRequestBody body;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;

            /// <summary>
            /// Logs at once, like the other verbs. Unlike them, it postpones building the request
            /// to SendPut through Delay; the returned async still sends only when run.
            /// </summary>
            public override FSharpAsync<HttpResponse> Invoke(int timeout)
            {
                var arg20 = @this.logger;

                var arg10_ = PrintfModule.PrintFormatToStringThen(
                    new PrintfFormat<FSharpFunc<string, FSharpFunc<IEnumerable<Tuple<string, string>>, FSharpFunc<HttpRequestBody, string>>>, Unit, string, string, Tuple<string, IEnumerable<Tuple<string, string>>, HttpRequestBody>>
                    ("PUT: %A %A %A"));

                arg20.LogMessage(
                  FSharpFunc<string, IEnumerable<Tuple<string, string>>>.InvokeFast(
                    (FSharpFunc<
                      string,
                      FSharpFunc<
                        IEnumerable<Tuple<string, string>>,
                        FSharpFunc<HttpRequestBody, string>
                      >
                    >)
                    new PutMessage(
                      arg10_
                    ),
                    url,
                    headers,
                    body
                  ),
                  LogLevel.Debug /* logLevel */,
                  null);

                // Delay means a new request is built each time this async is started.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                  (FSharpFunc<Unit, FSharpAsync<HttpResponse>>)
                  new SendPut(
                    url,
                    headers,
                    body,
                    @this,
                    timeout
                  )
                );
            }
        }

        /// <summary>
        /// The second stage of the DELETE log formatter; it takes the headers and returns the
        /// finished text.
        /// </summary>
        [Serializable]
        internal sealed class DeleteMessage2 : FSharpFunc<IEnumerable<Tuple<string, string>>, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<IEnumerable<Tuple<string, string>>, string> clo2;

            [DebuggerNonUserCode]
            internal DeleteMessage2(
              FSharpFunc<IEnumerable<Tuple<string, string>>, string> clo2
            )
            {
                this.clo2 = clo2;
            }

            public override string Invoke(IEnumerable<Tuple<string, string>> arg20)
            {
                return clo2.Invoke(arg20);
            }
        }

        /// <summary>
        /// Applies the url to "DELETE: %A %A" and returns DeleteMessage2.
        /// </summary>
        [Serializable]
        internal sealed class DeleteMessage : FSharpFunc<
            string,
            FSharpFunc<
                IEnumerable<Tuple<string, string>>,
                string
                >
          >
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<
              string,
              FSharpFunc<
                  IEnumerable<Tuple<string, string>>,
                  string
                  >
            > clo1;

            [DebuggerNonUserCode]
            internal DeleteMessage(
              FSharpFunc<
                string,
                FSharpFunc<
                    IEnumerable<Tuple<string, string>>,
                    string
                    >
              > clo1
            )
            {
                this.clo1 = clo1;
            }

            public override FSharpFunc<
                IEnumerable<Tuple<string, string>>,
                string
            > Invoke(string arg10)
            {
                var clo2 = clo1.Invoke(arg10);

                return new DeleteMessage2(
                  clo2
                );
            }
        }

        [Serializable]
        internal sealed partial class DeleteRequest : FSharpFunc<int, FSharpAsync<HttpResponse>>
        {
            /// <summary>
            /// These fields are read on each Invoke to build the DELETE.
            /// </summary>
            public string url;
            public IEnumerable<Tuple<string, string>> headers;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;

            /// <summary>
            /// The same flow as GetRequest.Invoke, but with method DELETE. There is no body, and
            /// error statuses are returned because silentHttpErrors is true.
            /// </summary>
            public override FSharpAsync<HttpResponse> Invoke(int timeout)
            {
                var arg20 = @this.logger;

                var arg10_ = PrintfModule.PrintFormatToStringThen(
                  new PrintfFormat<
                    FSharpFunc<
                        string,
                        FSharpFunc<
                            IEnumerable<Tuple<string, string>>,
                            string
                        >
                    >,
                    Unit,
                    string,
                    string,
                    Tuple<string, IEnumerable<Tuple<string, string>>>
                  >
                  ("DELETE: %A %A"));

                arg20.LogMessage(
                  FSharpFunc<
                    string,
                    IEnumerable<Tuple<string, string>>
                  >.InvokeFast(
                    (FSharpFunc<
                      string,
                      FSharpFunc<
                        IEnumerable<Tuple<string, string>>,
                        string
                      >
                    >)
                    new DeleteMessage(
                      arg10_
                    ),
                    url,
                    headers
                  ),
                  LogLevel.Debug /* logLevel */,
                  null);

                // Only headers, method, silentHttpErrors and timeout are given; the other optional
                // arguments are None.
                return global::FSharp.Data.Http.AsyncRequest(
                  url,
                  null,
                  FSharpOption<IEnumerable<Tuple<string, string>>>.Some(headers),
                  FSharpOption<string>.Some("DELETE"),
                  null,
                  null,
                  null,
                  FSharpOption<bool>.Some(true),
                  null,
                  null,
                  null,
                  FSharpOption<int>.Some(
                    @this.toMilliseconds(timeout)
                  )
                );
            }
        }

        /// <summary>
        /// The continuation ifOnline runs for a GET. It builds the timeout-taking GET from x and
        /// passes it, with x.url and x.timeout, to the service's catchTimeout. The result is
        /// wrapped in Some, so only the offline check can yield None.
        /// </summary>
        [Serializable]
        internal sealed class GetIfOnline : FSharpFunc<Unit, FSharpOption<FSharpAsync<HttpResponse>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;
            /// <summary>
            /// The request record; its url and headers build the GET, and its timeout goes to
            /// catchTimeout.
            /// </summary>
            public RawRequest x;

            public override FSharpOption<FSharpAsync<HttpResponse>> Invoke(Unit unitVar0)
            {
                return FSharpOption<FSharpAsync<HttpResponse>>.Some(
                  @this.catchTimeout(
                    x.url,
                    x.timeout,
                    getRequest(@this, x.url, x.headers)
                  )
                );
            }
        }

        /// <summary>
        /// The PUT continuation for ifOnline. It builds the request from x's url, headers and body
        /// and passes it with x.url and x.timeout to catchTimeout, wrapping the result in Some.
        /// </summary>
        [Serializable]
        internal sealed class PutIfOnline : FSharpFunc<Unit, FSharpOption<FSharpAsync<HttpResponse>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;
            /// <summary>
            /// The body request record that supplies the url, headers, body and timeout for the
            /// PUT.
            /// </summary>
            public RawBodyRequest x;

            public override FSharpOption<FSharpAsync<HttpResponse>> Invoke(Unit unitVar0)
            {
                return FSharpOption<FSharpAsync<HttpResponse>>.Some(
                  @this.catchTimeout(
                    x.url,
                    x.timeout,
                    putRequest(@this, x.url, x.headers, x.body)
                  )
                );
            }
        }

        /// <summary>
        /// The POST continuation for ifOnline. It has the same shape as PutIfOnline but builds the
        /// request with postRequest.
        /// </summary>
        [Serializable]
        internal sealed class PostIfOnline : FSharpFunc<Unit, FSharpOption<FSharpAsync<HttpResponse>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;
            /// <summary>
            /// The body request record that supplies the url, headers, body and timeout for the
            /// POST.
            /// </summary>
            public RawBodyRequest x;

            public override FSharpOption<FSharpAsync<HttpResponse>> Invoke(Unit unitVar0)
            {
                return FSharpOption<FSharpAsync<HttpResponse>>.Some(
                  @this.catchTimeout(
                    x.url,
                    x.timeout,
                    postRequest(@this, x.url, x.headers, x.body)
                  )
                );
            }
        }

        /// <summary>
        /// The DELETE continuation for ifOnline. It builds the request from x without a body and
        /// passes it with x.url and x.timeout to catchTimeout.
        /// </summary>
        [Serializable]
        internal sealed class DeleteIfOnline : FSharpFunc<Unit, FSharpOption<FSharpAsync<HttpResponse>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HttpService @this;
            /// <summary>
            /// The request record for the DELETE; it carries no body.
            /// </summary>
            public RawRequest x;

            public override FSharpOption<FSharpAsync<HttpResponse>> Invoke(Unit unitVar0)
            {
                return FSharpOption<FSharpAsync<HttpResponse>>.Some(
                  @this.catchTimeout(
                    x.url,
                    x.timeout,
                    deleteRequest(@this, x.url, x.headers)
                  )
                );
            }
        }
    }

    #endregion
}
