/*
 * Holds the JSON plumbing and reply types for reverse geocoding. FSharpJsonConverter lets
 * Newtonsoft read and write F# options as a plain value or null. GoogleGeocoding builds a GET
 * request for a latitude and longitude. Its processResponse parses the body into Response and maps
 * the address components of the first result onto an Address. Both geocoding classes force the
 * static constructor of Startup.GeocodingServiceClosures to run on first use, so that class's
 * static setup is complete before theirs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Driver.Core.Http;
using FSharp.Data;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Plugin.Geolocator.Abstractions;

namespace Driver.Core
{
    [Serializable]
    public class HereMapsLocationApiException : Exception
    {
        public HereMapsLocationApiException(string message) : base(message) { }
    }

    /// <summary>Reads and writes F# options as their value or null (Newtonsoft reads F# lists itself).</summary>
    public class FSharpJsonConverter : JsonConverter
    {
        /// <summary>
        /// Matches FSharpOption of any element type. F# lists are not claimed, so they fall to the
        /// serializer's own handling.
        /// </summary>
        public override bool CanConvert(Type objectType) =>
            objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(FSharpOption<>);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The inner value is read as the option's type argument. A JSON null gives null, which
            // is how F# represents None. Any other value is wrapped by calling the closed option
            // type's static Some method through reflection.
            var value = serializer.Deserialize(reader, objectType.GetGenericArguments()[0]);
            return value == null ? null : objectType.GetMethod("Some").Invoke(null, new[] { value });
        }

        /// <summary>
        /// None arrives as null and is written as JSON null. Some is unwrapped through its Value
        /// property, so only the inner value is written, for example 5 and not an object around it.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
            serializer.Serialize(writer, value == null ? null : value.GetType().GetProperty("Value").GetValue(value));
    }

    public static partial class HereMapsGeocoding
    {
        internal static readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings();

        static HereMapsGeocoding()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Startup.GeocodingServiceClosures).TypeHandle);
        }

        internal static FSharpResult<HereMapsResponse, WebError> deserializeResponse(string body) =>
            HttpServiceResponseUtil.parseResponse<HereMapsResponse>(jsonSerializerSettings, body);
    }

    /// <summary>Google's reverse geocoder: the request for a position and its reply as an Address.</summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class GoogleGeocoding
    {
        internal static readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings();
        internal static readonly DefaultContractResolver contractResolver = new DefaultContractResolver();

        static GoogleGeocoding()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Startup.GeocodingServiceClosures).TypeHandle);
        }

        public class AddressComponent
        {
            public string LongName { get; set; }
            public string ShortName { get; set; }
            public FSharpList<string> Types { get; set; } = FSharpList<string>.Empty;
        }

        public class Result
        {
            public string FormattedAddress { get; set; }
            public FSharpList<AddressComponent> AddressComponents { get; set; } = FSharpList<AddressComponent>.Empty;
        }

        public class Response
        {
            public FSharpList<Result> Results { get; set; } = FSharpList<Result>.Empty;
            public string Status { get; set; }
        }

        public static HttpServiceRequest createRequest(double latitude, double longitude)
        {
            // The invariant culture and six decimals keep the query the same under any locale. A
            // device set to comma decimals still sends, for example, latlng=51.500000,-0.120000.
            string url = string.Format(CultureInfo.InvariantCulture, "{0}?latlng={1:F6},{2:F6}&sensor=true",
                ServerEnvironment.outsideServerUrl("http://maps.googleapis.com/maps/api/geocode/json", "maps/api/geocode/json"), latitude, longitude);
            // This request sends no headers and has a timeout of 60 seconds, twice the 30 seconds
            // used for depot requests.
            return HttpServiceRequest.NewGet(new RawRequest(url, SeqModule.Empty<Tuple<string, string>>(), 60));
        }

        /// <summary>
        /// Takes the first component whose types include the given type, by long or short name.
        /// When none matches it gives null, so any field of the Address may be null.
        /// </summary>
        static string part(Result result, string type, bool shortName = false) =>
            result.AddressComponents.Where(c => c.Types.Contains(type)).Select(c => shortName ? c.ShortName : c.LongName).FirstOrDefault();

        /// <summary>The first result as an Address; no result, or a failed request, is an error with its exception.</summary>
        public static FSharpResult<Address, FSharpOption<Exception>> processResponse(HttpResponse response)
        {
            // The parse function reads the body into Response using this class's serializer
            // settings.
            var parsed = HttpServiceResponseUtil.processResponseInternal(
                FSharpFunc<string, FSharpResult<Response, WebError>>.FromConverter(body => HttpServiceResponseUtil.parseResponse<Response>(serializerSettings, body)), response);
            if (parsed.IsError)
                return FSharpResult<Address, FSharpOption<Exception>>.NewError(FSharpOption<Exception>.Some(new Exception("Google geocoding failed: " + parsed.ErrorValue)));
            // A reply that parses but has no results is still an error, and its Status text goes
            // into the message.
            if (parsed.ResultValue.Results.IsEmpty)
                return FSharpResult<Address, FSharpOption<Exception>>.NewError(FSharpOption<Exception>.Some(new Exception("Google geocoding: " + parsed.ResultValue.Status)));
            // Only the head result is used. The country component fills two fields: the long name
            // as CountryName and the short name as CountryCode.
            var result = parsed.ResultValue.Results.Head;
            return FSharpResult<Address, FSharpOption<Exception>>.NewOk(new Address
            {
                FeatureName = result.FormattedAddress,
                SubThoroughfare = part(result, "street_number"),
                Thoroughfare = part(result, "route"),
                SubLocality = part(result, "sublocality"),
                Locality = part(result, "locality"),
                SubAdminArea = part(result, "administrative_area_level_2"),
                AdminArea = part(result, "administrative_area_level_1"),
                CountryName = part(result, "country"),
                CountryCode = part(result, "country", true),
                PostalCode = part(result, "postal_code"),
            });
        }
    }
}
