/*
 * Reverse-geocodes a latitude and longitude through the HERE Maps reverse geocoder and turns the
 * reply into a geolocator Address, or into an optional exception. createRequest builds the GET
 * request from the credentials and coordinates. processResponse then runs the HTTP response
 * through a pipeline: deserialize into the nested response classes, wrap web errors as
 * GeocodingError, take the first result of the first view, copy a few fields into Address, and
 * turn any error into an exception option. GeocodingError is a hand-written tagged union. Its
 * three data-free cases are shared singletons, and its WebError subclass carries an Http.WebError.
 */
using System;
using System.Collections;
using System.Globalization;
using FSharp.Data;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using Plugin.Geolocator.Abstractions;

namespace Driver.Core
{
    public static partial class HereMapsGeocoding
    {
        /// <summary>
        /// Built once on first use of the class and shared by every caller, so any converter added
        /// here changes deserialization everywhere these settings are used.
        /// </summary>
        internal static JsonSerializerSettings jsonSerializerSettings { get; } = createSerializerSettings();

        private static JsonSerializerSettings createSerializerSettings()
        {
            var serializerSettings = Http.HttpServiceResponseUtil.createHttpJsonSerializerSettings();
            // The response classes hold their arrays as FSharpList, so this converter is added on
            // top of the common HTTP JSON settings.
            serializerSettings.Converters.Add(new FSharpJsonConverter());
            return serializerSettings;
        }

        // we don't use all the properties here, so we just define the ones we do.
        public class AdditionalData
        {
            public string Value { get; set; }
            public string Key { get; set; }
        }

        public class HereAddress
        {
            public string Label { get; set; }
            public string Country { get; set; }
            public string State { get; set; }
            public string County { get; set; }
            public string City { get; set; }
            public string District { get; set; }
            public string PostalCode { get; set; }
            public FSharpList<AdditionalData> AdditionalData { get; set; }
        }

        public class DisplayPosition
        {
            /// <summary>
            /// NaN marks a coordinate absent from the JSON, which keeps it distinct from a real 0,0
            /// position.
            /// </summary>
            public double Latitude { get; set; } = double.NaN;
            public double Longitude { get; set; } = double.NaN;
        }

        public class Location
        {
            public string LocationId { get; set; }
            public string LocationType { get; set; }
            public DisplayPosition DisplayPosition { get; set; }
            public HereAddress Address { get; set; }
        }

        public class Result
        {
            /// <summary>
            /// NaN defaults mark numeric fields the service left out, the same way as in
            /// DisplayPosition.
            /// </summary>
            public double Relevance { get; set; } = double.NaN;
            public double Distance { get; set; } = double.NaN;
            public double Direction { get; set; } = double.NaN;
            public string MatchLevel { get; set; }
            public Location Location { get; set; }
        }

        public class View
        {
            public double ViewId { get; set; } = double.NaN;
            public FSharpList<Result> Result { get; set; }
        }

        public class MetaInfo
        {
            public double NextPageInformation { get; set; } = double.NaN;
            /// <summary>
            /// DateTime.MinValue stands for a missing timestamp.
            /// </summary>
            public DateTime Timestamp { get; set; } = DateTime.MinValue;
        }

        public class Response
        {
            public MetaInfo MetaInfo { get; set; }
            public FSharpList<View> View { get; set; }
        }

        public class HereMapsResponse
        {
            public Response Response { get; set; }
        }

        public class GeocodingError : IEquatable<GeocodingError>, IStructuralEquatable
        {
            /// <summary>
            /// ToString sends every tag other than 0, 1 and 2 to the WebError cast, so a new case
            /// needs a new tag and a branch in ToString, GetHashCode and both Equals methods.
            /// </summary>
            internal const int ViewEmptyTag = 0;
            internal const int ResultEmptyTag = 1;
            internal const int MissingCredentialsTag = 2;
            internal const int WebErrorTag = 3;

            internal readonly int _tag;

            /// <summary>
            /// One instance per data-free case. Equality still compares tags, not references, so
            /// any GeocodingError built with tag 0 equals ViewEmpty.
            /// </summary>
            internal static readonly GeocodingError _unique_ViewEmpty = new GeocodingError(ViewEmptyTag);
            internal static readonly GeocodingError _unique_ResultEmpty = new GeocodingError(ResultEmptyTag);
            internal static readonly GeocodingError _unique_MissingCredentials = new GeocodingError(MissingCredentialsTag);

            /// <summary>
            /// Only the WebError subclass should pass WebErrorTag, because ToString, GetHashCode
            /// and Equals cast this to WebError when the tag is 3.
            /// </summary>
            internal GeocodingError(int tag)
            {
                _tag = tag;
            }

            public static GeocodingError ViewEmpty => _unique_ViewEmpty;

            public bool IsViewEmpty => Tag == ViewEmptyTag;

            public static GeocodingError ResultEmpty => _unique_ResultEmpty;

            public bool IsResultEmpty => Tag == ResultEmptyTag;

            public static GeocodingError MissingCredentials => _unique_MissingCredentials;

            public bool IsMissingCredentials => Tag == MissingCredentialsTag;

            public static GeocodingError NewWebError(Http.WebError item)
            {
                return new WebError(item);
            }

            public bool IsWebError => Tag == WebErrorTag;

            public int Tag => _tag;

            public override string ToString()
            {
                switch (Tag)
                {
                    case ViewEmptyTag:
                        return "ViewEmpty";
                    case ResultEmptyTag:
                        return "ResultEmpty";
                    case MissingCredentialsTag:
                        return "MissingCredentials";
                    default:
                        return "WebError " + ((WebError)this).Item;
                }
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                if (Tag == WebErrorTag)
                {
                    var webError = (WebError)this;
                    int hash = WebErrorTag;
                    // Combines the tag with the payload hash in unchecked int arithmetic. With tag
                    // 3, (3 << 6) + (3 >> 2) = 192 + 0, so the result is -1640531527 + itemHash +
                    // 192, wrapping on overflow.
                    hash = -1640531527 + (webError.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                // Data-free cases hash to their tag: 0, 1 or 2.
                return _tag;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checking the tags first guarantees that both objects are WebError before the casts
            /// below, and the comparer is passed on to the payload.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                var other = obj as GeocodingError;
                if (other == null || _tag != other._tag)
                {
                    return false;
                }
                if (Tag == WebErrorTag)
                {
                    var thisItem = ((WebError)this).item;
                    var otherItem = ((WebError)other).item;
                    return thisItem.Equals((object)otherItem, comp);
                }
                return true;
            }

            /// <summary>
            /// Unlike the comparer overload, this compares payloads with their own default Equals.
            /// </summary>
            public bool Equals(GeocodingError obj)
            {
                if (obj == null || _tag != obj._tag)
                {
                    return false;
                }
                if (Tag == WebErrorTag)
                {
                    return ((WebError)this).item.Equals(((WebError)obj).item);
                }
                return true;
            }

            /// <summary>
            /// Any non-GeocodingError, including null, is unequal.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                var other = obj as GeocodingError;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }

            public class WebError : GeocodingError
            {
                internal readonly Http.WebError item;

                internal WebError(Http.WebError item) : base(WebErrorTag)
                {
                    this.item = item;
                }

                public Http.WebError Item => item;
            }
        }

        /// <summary>
        /// Response.View and each view's Result list are dereferenced without null checks. Only the
        /// first view's first result is used, and an empty view list is reported before an empty
        /// result list is looked at. A null Address still comes back as Ok.
        /// </summary>
        public static FSharpResult<HereAddress, GeocodingError> getResults(HereMapsResponse response)
        {
            var views = response.Response.View;
            if (!views.IsEmpty)
            {
                var view = views.Head;
                var results = view.Result;
                if (!results.IsEmpty)
                {
                    return FSharpResult<HereAddress, GeocodingError>.NewOk(results.Head.Location.Address);
                }
                return FSharpResult<HereAddress, GeocodingError>.NewError(GeocodingError.ResultEmpty);
            }
            return FSharpResult<HereAddress, GeocodingError>.NewError(GeocodingError.ViewEmpty);
        }

        /// <summary>
        /// Copies only District, City and Country. Label, State, County, PostalCode and
        /// AdditionalData are dropped.
        /// </summary>
        public static Address hereAddressToAddress(HereAddress hAddress)
        {
            var addr = new Address();
            addr.SubLocality = hAddress.District;
            addr.Locality = hAddress.City;
            addr.CountryName = hAddress.Country;

            return addr;
        }

        /// <summary>
        /// Each known case maps to Some. SerializationError passes its own exception through
        /// unwrapped, and the other web errors become HereMapsLocationApiException with a short
        /// message.
        /// </summary>
        public static FSharpOption<Exception> errorToException(GeocodingError error)
        {
            if (error.IsViewEmpty)
            {
                return FSharpOption<Exception>.Some(new HereMapsLocationApiException("View list was empty"));
            }
            if (error.IsResultEmpty)
            {
                return FSharpOption<Exception>.Some(new HereMapsLocationApiException("Result list was empty"));
            }
            if (error.IsMissingCredentials)
            {
                return FSharpOption<Exception>.Some(new HereMapsLocationApiException("Missing credentials to call Here Maps"));
            }

            // Reaching here means the tag is WebErrorTag, since the three data-free cases returned
            // above.
            var webError = ((GeocodingError.WebError)error).Item;
            if (webError.IsClientError)
            {
                return FSharpOption<Exception>.Some(new HereMapsLocationApiException("400 level error"));
            }
            if (webError.IsInvalidAuthToken)
            {
                return FSharpOption<Exception>.Some(new HereMapsLocationApiException("Invalid auth tokens for HERE Maps"));
            }
            if (webError.IsSerializationError)
            {
                return FSharpOption<Exception>.Some(((Http.WebError.SerializationError)webError).Item);
            }
            if (webError.IsServerError)
            {
                return FSharpOption<Exception>.Some(new HereMapsLocationApiException("500 level exception"));
            }
            if (webError.IsTimeout)
            {
                return FSharpOption<Exception>.Some(new HereMapsLocationApiException("Timeout"));
            }
            // null is F#'s representation of None, so a web error of any kind not tested above
            // yields an error result that carries no exception.
            return null;
        }

        public static Http.HttpServiceRequest createRequest(HereMapsCredentials hereMapsCredentials, double latitude, double longitude)
        {
            // InvariantCulture keeps a dot as the decimal separator in every locale, and F6 fixes
            // six decimals, e.g. 52.5 becomes "52.500000". The prox value is "lat,lon, 100" with
            // the space URL-encoded. maxresults=1 matches getResults, which reads only the head of
            // each list. The credentials are inserted as given, without encoding.
            string webRequest = string.Format(
                CultureInfo.InvariantCulture,
                "{0}?prox={1:F6},{2:F6},%20100&app_id={3}&app_code={4}&{5}",
                Http.ServerEnvironment.outsideServerUrl("https://reverse.geocoder.api.here.com/6.2/reversegeocode.json", "6.2/reversegeocode.json"),
                latitude,
                longitude,
                hereMapsCredentials.AppId,
                hereMapsCredentials.AppCode,
                "gen=9&mode=retrieveAreas&level=district&maxresults=1&responseattributes=pr");

            // Sends no extra headers.
            var rawRequest = new Http.RawRequest(webRequest, SeqModule.Empty<Tuple<string, string>>(), 60);
            return Http.HttpServiceRequest.NewGet(rawRequest);
        }

        /// <summary>
        /// Each step runs only while the value is still Ok, so the first failure passes unchanged
        /// to the final MapError. The error type narrows from Http.WebError to GeocodingError to an
        /// exception option. A failure can therefore end as None when errorToException finds no
        /// matching case.
        /// </summary>
        public static FSharpResult<Address, FSharpOption<Exception>> processResponse(HttpResponse response)
        {
            var parsed = Http.HttpServiceResponseUtil.processResponseInternal<HereMapsResponse>(
                FSharpFunc<string, FSharpResult<HereMapsResponse, Http.WebError>>.FromConverter(deserializeResponse),
                response);
            // Lifts transport and parse failures into the GeocodingError union so that they share
            // one error type with the empty-list cases from getResults.
            var withGeocodingError = ResultModule.MapError(
                FSharpFunc<Http.WebError, GeocodingError>.FromConverter(GeocodingError.NewWebError),
                parsed);
            // Bind, not Map, because getResults can itself fail with ViewEmpty or ResultEmpty.
            var hereAddress = ResultModule.Bind(
                FSharpFunc<HereMapsResponse, FSharpResult<HereAddress, GeocodingError>>.FromConverter(getResults),
                withGeocodingError);
            var address = ResultModule.Map(
                FSharpFunc<HereAddress, Address>.FromConverter(hereAddressToAddress),
                hereAddress);
            return ResultModule.MapError(
                FSharpFunc<GeocodingError, FSharpOption<Exception>>.FromConverter(errorToException),
                address);
        }
    }
}
