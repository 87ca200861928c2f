/*
 * Reverse geocodes a device position through two providers by handing a provider-specific request
 * builder and response parser, with the position, to the service's generic reverseGeocode.
 * ReverseGeocodeBody records usage, builds a request from latitude and longitude and passes it to
 * the HTTP service together with an online check. If there is no request to make, it yields None.
 * When a response arrives, HandleResponse runs the parser: Ok becomes Some address, and Error is
 * reported with source details and logged, then yields None. The static constructor configures the
 * serializer settings held by the Google and HERE Maps geocoding modules.
 */
namespace Driver.Core.Startup
{
    using System;
    using System.Collections.Generic;
    using global::FSharp.Data;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using Plugin.Geolocator.Abstractions;

    /// <summary>
    /// Holds the function objects used by the geocoding service, plus static references to each
    /// provider's serializer settings.
    /// </summary>
    internal static class GeocodingServiceClosures
    {
        /// <summary>
        /// After static initialisation this refers to the same object as
        /// GoogleGeocoding.serializerSettings, so changes made through either are seen by both.
        /// </summary>
        internal static readonly JsonSerializerSettings GoogleSerializerSettings;
        internal static JsonSerializerSettings googleSettingsInit;
        internal static DefaultContractResolver googleResolverInit;
        internal static readonly JsonSerializerSettings HereMapsSerializerSettings;
        internal static JsonSerializerSettings hereMapsSettingsInit;
        internal static int initState;

        /// <summary>
        /// Runs once, before the first use of this class, and mutates the provider modules' shared
        /// settings objects in place rather than building private copies.
        /// </summary>
        static GeocodingServiceClosures()
        {
            googleSettingsInit = new JsonSerializerSettings();
            JsonSerializerSettings googleSettings;
            googleSettings = Driver.Core.GoogleGeocoding.serializerSettings;
            googleResolverInit = new DefaultContractResolver();
            // With snake case naming, a member such as FormattedAddress is matched to the JSON key
            // formatted_address.
            Driver.Core.GoogleGeocoding.contractResolver.NamingStrategy = new SnakeCaseNamingStrategy();
            googleSettings.ContractResolver = Driver.Core.GoogleGeocoding.contractResolver;
            GoogleSerializerSettings = Driver.Core.GoogleGeocoding.serializerSettings;
            hereMapsSettingsInit = new JsonSerializerSettings();
            JsonSerializerSettings hereMapsSettings;
            hereMapsSettings = Driver.Core.HereMapsGeocoding.serializerSettings;
            // A fresh default resolver keeps member names as declared. Dates are read and written
            // in ISO 8601 form and converted to UTC.
            hereMapsSettings.ContractResolver = new DefaultContractResolver();
            hereMapsSettings.DateFormatHandling = DateFormatHandling.IsoDateFormat;
            hereMapsSettings.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
            // Refers to the same object as HereMapsGeocoding.serializerSettings.
            HereMapsSerializerSettings = Driver.Core.HereMapsGeocoding.serializerSettings;
        }

        /// <summary>
        /// Derives from the two-argument closure base so that FSharpFunc.InvokeFast can pass both
        /// coordinates in one call instead of building an intermediate function.
        /// </summary>
        [Serializable]
        internal sealed class GoogleCreateRequest : OptimizedClosures.FSharpFunc<double, double, Driver.Core.Http.HttpServiceRequest>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal GoogleCreateRequest()
            {
            }

            public override Driver.Core.Http.HttpServiceRequest Invoke(double latitude, double longitude)
            {
                return Driver.Core.GoogleGeocoding.createRequest(latitude, longitude);
            }
        }

        /// <summary>
        /// Wraps the Google parser, which returns either an address or an error carrying an
        /// optional exception.
        /// </summary>
        [Serializable]
        internal sealed class GoogleProcessResponse : FSharpFunc<HttpResponse, FSharpResult<Plugin.Geolocator.Abstractions.Address, FSharpOption<Exception>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal GoogleProcessResponse()
            {
            }

            public override FSharpResult<Plugin.Geolocator.Abstractions.Address, FSharpOption<Exception>> Invoke(HttpResponse googleResponse)
            {
                return Driver.Core.GoogleGeocoding.processResponse(googleResponse);
            }
        }

        /// <summary>
        /// Fresh builder and parser objects are created on each call. The label "Google" becomes
        /// the source used for usage tracking and error reports.
        /// </summary>
        [Serializable]
        internal sealed class GoogleReverseGeocode : FSharpFunc<Plugin.Geolocator.Abstractions.Position, FSharpAsync<FSharpOption<Plugin.Geolocator.Abstractions.Address>>>
        {
            public Driver.Core.GeocodingService @this;
            public override FSharpAsync<FSharpOption<Plugin.Geolocator.Abstractions.Address>> Invoke(Plugin.Geolocator.Abstractions.Position position)
            {
                return this.@this.reverseGeocode<Plugin.Geolocator.Abstractions.Address, Exception>("Google", new GeocodingServiceClosures.GoogleCreateRequest(), new GeocodingServiceClosures.GoogleProcessResponse(), position);
            }
        }

        /// <summary>
        /// Given credentials, returns the position-to-address function that hereMapsReverseGeocode
        /// builds, so the credentials are bound once and reused for every position.
        /// </summary>
        [Serializable]
        internal sealed class HereMapsReverseGeocodeFactory : FSharpFunc<Driver.Core.HereMapsCredentials, FSharpFunc<Plugin.Geolocator.Abstractions.Position, FSharpAsync<FSharpOption<Plugin.Geolocator.Abstractions.Address>>>>
        {
            public Driver.Core.GeocodingService @this;
            public override FSharpFunc<Plugin.Geolocator.Abstractions.Position, FSharpAsync<FSharpOption<Plugin.Geolocator.Abstractions.Address>>> Invoke(Driver.Core.HereMapsCredentials credentials)
            {
                return this.@this.hereMapsReverseGeocode(credentials);
            }
        }

        /// <summary>
        /// Reads deviceModel.IsOnline each time it is invoked, not when captured, so the answer
        /// reflects connectivity at the moment the HTTP service asks.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IsOnlineCheck
        {
            public Driver.Core.GeocodingService @this;

            internal bool Invoke()
            {
                return this.@this.deviceModel.IsOnline;
            }
        }

        /// <summary>
        /// Sends the exception to appCenter.Report along with the details dictionary built for the
        /// given source.
        /// </summary>
        [Serializable]
        internal sealed class ReportError<b> : FSharpFunc<b, Unit>
            where b : Exception
        {
            public Driver.Core.GeocodingService @this;
            public string source;
            public override Unit Invoke(b x)
            {
                Dictionary<string, string> dict = this.@this.dictWithDetails<string>(source);
                this.@this.appCenter.Report(x, dict);
                // F# represents the unit value as null.
                return null;
            }
        }

        /// <summary>
        /// An async that completes at once with the stored option, without running any further
        /// work.
        /// </summary>
        [Serializable]
        internal sealed class ReturnFailure<a> : FSharpFunc<AsyncActivation<FSharpOption<a>>, AsyncReturn>
        {
            public FSharpOption<a> value;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ReturnFailure(FSharpOption<a> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<a>> ctxt)
            {
                return ctxt.OnSuccess(value);
            }
        }

        /// <summary>
        /// Behaves the same as ReturnFailure; the two differ only in which branch of HandleResponse
        /// constructs them.
        /// </summary>
        [Serializable]
        internal sealed class ReturnSuccess<a> : FSharpFunc<AsyncActivation<FSharpOption<a>>, AsyncReturn>
        {
            public FSharpOption<a> value;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ReturnSuccess(FSharpOption<a> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<a>> ctxt)
            {
                return ctxt.OnSuccess(value);
            }
        }

        /// <summary>
        /// Continuation for a completed HTTP call that turns the parser's result into an optional
        /// value and handles any failure on the way.
        /// </summary>
        [Serializable]
        internal sealed class HandleResponse<a, b> : FSharpFunc<HttpResponse, FSharpAsync<FSharpOption<a>>>
            where b : Exception
        {
            public Driver.Core.GeocodingService @this;
            public string source;
            public FSharpFunc<HttpResponse, FSharpResult<a, FSharpOption<b>>> parseRequest;
            public override FSharpAsync<FSharpOption<a>> Invoke(HttpResponse response)
            {
                FSharpResult<a, FSharpOption<b>> result = parseRequest.Invoke(response);
                // Tag 1 is the Error case of an F# Result; Ok has tag 0.
                if (result.Tag == 1)
                {
                    FSharpOption<b> error = result.ErrorValue;
                    // Iterate calls ReportError only when the error is Some, so an Error carrying
                    // None is logged but never sent to AppCenter.
                    OptionModule.Iterate<b>(new GeocodingServiceClosures.ReportError<b> { @this = this.@this, source = source }, error);
                    // The %A format renders the optional exception in F#'s structured text form
                    // before it is logged at Error level.
                    this.@this.logger.LogMessage(PrintfModule.PrintFormatToStringThen<FSharpFunc<FSharpOption<b>, string>>(new PrintfFormat<FSharpFunc<FSharpOption<b>, string>, Microsoft.FSharp.Core.Unit, string, string, FSharpOption<b>>("Error occured: %A")).Invoke(error), Driver.Core.LogLevel.Error, null);
                    FSharpOption<a> none;
                    // A null option is F#'s None, so the caller receives no address rather than an
                    // exception.
                    none = null;
                    return AsyncPrimitives.MakeAsync<FSharpOption<a>>(new GeocodingServiceClosures.ReturnFailure<a>(none));
                }
                a value = result.ResultValue;
                FSharpOption<a> some;
                some = FSharpOption<a>.Some(value);
                return AsyncPrimitives.MakeAsync<FSharpOption<a>>(new GeocodingServiceClosures.ReturnSuccess<a>(some));
            }
        }

        /// <summary>
        /// When started, runs the HTTP async x and feeds its response to binder, continuing on the
        /// caller's context ctxt.
        /// </summary>
        [Serializable]
        internal sealed class BindResponse<a> : FSharpFunc<AsyncActivation<FSharpOption<a>>, AsyncReturn>
        {
            public FSharpAsync<HttpResponse> x;
            public FSharpFunc<HttpResponse, FSharpAsync<FSharpOption<a>>> binder;
            [System.Diagnostics.DebuggerNonUserCode]
            internal BindResponse(FSharpAsync<HttpResponse> x, FSharpFunc<HttpResponse, FSharpAsync<FSharpOption<a>>> binder)
            {
                this.x = x;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<a>> ctxt)
            {
                return AsyncPrimitives.Bind<FSharpOption<a>, HttpResponse>(ctxt, x, binder);
            }
        }

        /// <summary>
        /// Completes immediately with the stored option. It is used when the HTTP service produced
        /// no request to run.
        /// </summary>
        [Serializable]
        internal sealed class ReturnNoRequest<a> : FSharpFunc<AsyncActivation<FSharpOption<a>>, AsyncReturn>
        {
            public FSharpOption<a> value;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ReturnNoRequest(FSharpOption<a> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<a>> ctxt)
            {
                return ctxt.OnSuccess(value);
            }
        }

        /// <summary>
        /// The body of one reverse geocoding run. It captures the source label, the request builder
        /// and parser, the service instance and the position.
        /// </summary>
        [Serializable]
        internal sealed class ReverseGeocodeBody<a, b> : FSharpFunc<Unit, FSharpAsync<FSharpOption<a>>>
            where b : Exception
        {
            public string source;
            public FSharpFunc<double, FSharpFunc<double, Driver.Core.Http.HttpServiceRequest>> createRequest;
            public Driver.Core.GeocodingService @this;
            public FSharpFunc<HttpResponse, FSharpResult<a, FSharpOption<b>>> parseRequest;
            public Position position;
            public override FSharpAsync<FSharpOption<a>> Invoke(Unit unitVar)
            {
                // Usage is tracked before the online check, so it is counted even when no HTTP
                // request follows.
                this.@this.trackUsage(source);
                // Passed as a delegate so that connectivity is checked inside MakeRequest rather
                // than here.
                Func<bool> predicate = new GeocodingServiceClosures.IsOnlineCheck { @this = this.@this }.Invoke;
                // createRequest is curried. For position (52.5, 13.4), InvokeFast calls the
                // two-argument Invoke(52.5, 13.4) directly when the builder derives from the
                // optimized closure base.
                Driver.Core.Http.HttpServiceRequest request = FSharpFunc<double, double>.InvokeFast(createRequest, position.Latitude, position.Longitude);
                // Returns None (null) when there is no request to make, or Some with an async that
                // performs the call.
                FSharpOption<FSharpAsync<HttpResponse>> httpRequest = this.@this.httpService.MakeRequest(predicate, request);
                if (httpRequest != null)
                {
                    FSharpOption<FSharpAsync<HttpResponse>> option = httpRequest;
                    FSharpAsync<HttpResponse> x = option.Value;
                    FSharpFunc<HttpResponse, FSharpAsync<FSharpOption<a>>> binder = new GeocodingServiceClosures.HandleResponse<a, b> { @this = this.@this, source = source, parseRequest = parseRequest };
                    // The response is parsed only when the returned async is actually run, not
                    // when it is built.
                    return AsyncPrimitives.MakeAsync<FSharpOption<a>>(new GeocodingServiceClosures.BindResponse<a>(x, binder));
                }
                FSharpOption<a> none;
                none = null;
                // Without a request, the result is None with no error report or log entry.
                return AsyncPrimitives.MakeAsync<FSharpOption<a>>(new GeocodingServiceClosures.ReturnNoRequest<a>(none));
            }
        }

        /// <summary>
        /// Captures the credentials so that it fits the same two-coordinate builder shape as the
        /// Google builder.
        /// </summary>
        [Serializable]
        internal sealed class HereMapsCreateRequest : OptimizedClosures.FSharpFunc<double, double, Driver.Core.Http.HttpServiceRequest>
        {
            public Driver.Core.HereMapsCredentials credentials;
            [System.Diagnostics.DebuggerNonUserCode]
            internal HereMapsCreateRequest(Driver.Core.HereMapsCredentials credentials)
            {
                this.credentials = credentials;
            }

            public override Driver.Core.Http.HttpServiceRequest Invoke(double latitude, double longitude)
            {
                return Driver.Core.HereMapsGeocoding.createRequest(credentials, latitude, longitude);
            }
        }

        [Serializable]
        internal sealed class HereMapsProcessResponse : FSharpFunc<HttpResponse, FSharpResult<Plugin.Geolocator.Abstractions.Address, FSharpOption<Exception>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal HereMapsProcessResponse()
            {
            }

            public override FSharpResult<Plugin.Geolocator.Abstractions.Address, FSharpOption<Exception>> Invoke(HttpResponse response)
            {
                return Driver.Core.HereMapsGeocoding.processResponse(response);
            }
        }

        /// <summary>
        /// The label "HERE Maps" is the source for usage tracking and error reports. The request
        /// builder comes in as a field set by the creator, while the parser is created fresh on
        /// each call.
        /// </summary>
        [Serializable]
        internal sealed class HereMapsReverseGeocode : FSharpFunc<Plugin.Geolocator.Abstractions.Position, FSharpAsync<FSharpOption<Plugin.Geolocator.Abstractions.Address>>>
        {
            public FSharpFunc<double, FSharpFunc<double, Driver.Core.Http.HttpServiceRequest>> createRequest;
            public Driver.Core.GeocodingService @this;
            public override FSharpAsync<FSharpOption<Plugin.Geolocator.Abstractions.Address>> Invoke(Plugin.Geolocator.Abstractions.Position position)
            {
                return this.@this.reverseGeocode<Plugin.Geolocator.Abstractions.Address, Exception>("HERE Maps", createRequest, new GeocodingServiceClosures.HereMapsProcessResponse(), position);
            }
        }
    }
}
