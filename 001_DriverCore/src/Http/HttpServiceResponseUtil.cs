/*
 * Shared JSON settings and helpers that turn a depot HttpResponse into an F# Result.
 * processResponseInternal checks the status code first. Only on 2xx does it pass the text from
 * bodyText to a parse function, usually parseResponse, which turns any deserialization exception
 * into a SerializationError. HttpUtil's readers reuse the shared date-converter settings. The
 * converter overload of processResponseInternal instead builds fresh settings that hold only the
 * converter it is given. The type constructor forces HttpServiceModule's class constructor to run,
 * so touching any member here first lets that module fill in the shared settings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using FSharp.Data;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;

namespace Driver.Core.Http
{
    /// <summary>
    /// Turns a depot reply into a value or a WebError: 2xx bodies are parsed, 401 is a refused auth
    /// token, 408 a timeout, 409 a conflict, other 4xx a client error and 5xx a server error.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class HttpServiceResponseUtil
    {
        // The settings with the depot date converter and the camel-case settings;
        // HttpServiceModule completes them when it starts.
        internal static readonly JsonSerializerSettings settingsWithDateConverter = new JsonSerializerSettings();
        internal static readonly JsonSerializerSettings camelCaseSettings = new JsonSerializerSettings();
        internal static readonly JsonDateConverter settingsDateConverter = new JsonDateConverter();
        /// <summary>
        /// This is the same list object as settingsWithDateConverter.Converters, so a converter
        /// added here changes what jsonSettings and HttpUtil deserialize with.
        /// </summary>
        internal static readonly IList<JsonConverter> settingsConverters = settingsWithDateConverter.Converters;
        internal static readonly JsonConverter dateConverter = settingsDateConverter;

        /// <summary>
        /// Static field initializers run before this body, so the shared settings objects already
        /// exist when HttpServiceModule's class constructor is forced here; RunClassConstructor
        /// does nothing if that constructor has already run.
        /// </summary>
        static HttpServiceResponseUtil()
        {
            RuntimeHelpers.RunClassConstructor(typeof(HttpServiceModule).TypeHandle);
        }

        public static JsonSerializerSettings jsonSettings => settingsWithDateConverter;

        /// <summary>New settings that read and write dates the depot's way.</summary>
        public static JsonSerializerSettings createHttpJsonSerializerSettings()
        {
            // Each call makes a fresh instance, so a caller can add converters without touching
            // the shared jsonSettings.
            var settings = new JsonSerializerSettings();
            settings.Converters.Add(new JsonDateConverter());
            return settings;
        }

        /// <summary>
        /// Text bodies are returned as they are, Binary bodies are decoded as UTF-8, and any other
        /// body kind gives an empty string rather than null.
        /// </summary>
        public static string bodyText(HttpResponse response) =>
            response.Body is HttpResponseBody.Text text ? text.Item
            : response.Body is HttpResponseBody.Binary binary ? Encoding.UTF8.GetString(binary.Item) : "";

        public static FSharpResult<T, WebError> parseResponse<T>(JsonSerializerSettings settings, string body)
        {
            // Any exception thrown while deserializing becomes a SerializationError that carries
            // it, so malformed JSON is returned as an Error instead of propagating.
            try
            {
                return FSharpResult<T, WebError>.NewOk(JsonConvert.DeserializeObject<T>(body, settings));
            }
            catch (Exception e)
            {
                return FSharpResult<T, WebError>.NewError(WebError.NewSerializationError(e));
            }
        }

        public static FSharpResult<T, WebError> processResponseInternal<T>(FSharpFunc<string, FSharpResult<T, WebError>> parse, HttpResponse response)
        {
            int status = response.StatusCode;
            // Only 2xx reaches the parser: 204 parses its body text, while 404 skips parsing and
            // becomes a ClientError carrying the whole response.
            if (status >= 200 && status < 300)
                return parse.Invoke(bodyText(response));
            WebError error;
            // The codes 401, 408 and 409 are checked before the 4xx range so they get their own
            // cases; 1xx and 3xx statuses fall through to UnknownWebError, stamped with local time
            // and the body text.
            if (status == 401)
                error = WebError.InvalidAuthToken;
            else if (status == 408)
                error = WebError.Timeout;
            else if (status == 409)
                error = WebError.NewConflict(response);
            else if (status >= 400 && status < 500)
                error = WebError.NewClientError(response);
            else if (status >= 500)
                error = WebError.NewServerError(response);
            else
                error = WebError.NewUnknownWebError(DateTime.Now, bodyText(response), new Exception("Unexpected HTTP status " + status));
            return FSharpResult<T, WebError>.NewError(error);
        }

        public static FSharpResult<T, WebError> processResponseInternal<T>(JsonConverter converter, HttpResponse response)
        {
            // New settings are built on each call and hold only this converter, without the shared
            // date converter.
            var settings = new JsonSerializerSettings();
            settings.Converters.Add(converter);
            return processResponseInternal(FSharpFunc<string, FSharpResult<T, WebError>>.FromConverter(body => parseResponse<T>(settings, body)), response);
        }
    }

    /// <summary>JSON bodies read into the depot's reply types; a body that does not parse is a SerializationError.</summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class HttpUtil
    {
        public static FSharpResult<T, WebError> DeserializeTo<T>(string body) => HttpServiceResponseUtil.parseResponse<T>(HttpServiceResponseUtil.settingsWithDateConverter, body);

        public static FSharpResult<IDictionary<string, long>, WebError> DeserializeToDictionary(string body) =>
            HttpServiceResponseUtil.parseResponse<Dictionary<string, long>>(HttpServiceResponseUtil.settingsWithDateConverter, body) is var parsed && parsed.IsOk
                ? FSharpResult<IDictionary<string, long>, WebError>.NewOk(parsed.ResultValue)
                : FSharpResult<IDictionary<string, long>, WebError>.NewError(parsed.ErrorValue);
    }
}
