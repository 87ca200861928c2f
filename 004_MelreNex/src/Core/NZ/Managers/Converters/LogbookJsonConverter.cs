using Newtonsoft.Json;

namespace MelreNex.Core.NZ.Managers.Converters
{
    /// <summary>
    /// Logbook models to and from the depot's JSON, by their JsonProperty names; times without a
    /// zone are taken as UTC.
    /// </summary>
    public static class LogbookJsonConverter<T>
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateTimeZoneHandling = DateTimeZoneHandling.Utc
        };

        public static string ToJson(T model)
        {
            return JsonConvert.SerializeObject(model, Settings);
        }

        public static T FromJson(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }
    }
}
