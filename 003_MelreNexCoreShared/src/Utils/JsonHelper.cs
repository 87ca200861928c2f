using System.Json;
using Driver.Core.Location;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Utils
{
    /// <summary>
    /// Reads and writes strings of System.Json objects, and carries a DeviceLocation between
    /// screens as JSON text.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// Returns null when the key is missing or its value is JSON null.
        /// </summary>
        public static string GetJsonString(JsonObject json, string key)
        {
            if (json == null || !json.ContainsKey(key) || json[key] == null)
            {
                return null;
            }

            return (string)json[key];
        }

        public static void SetJsonString(this JsonObject json, string key, string value)
        {
            json[key] = value;
        }

        public static string LocationToJson(DeviceLocation location)
        {
            return location == null ? null : JsonConvert.SerializeObject(location);
        }

        /// <summary>
        /// Returns null for empty text.
        /// </summary>
        public static DeviceLocation JsonToLocation(string json)
        {
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<DeviceLocation>(json);
        }
    }
}
