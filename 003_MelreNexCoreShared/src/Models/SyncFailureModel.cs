using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A record the server did not take in a sync, by its id.
    /// </summary>
    public class SyncFailureModel
    {
        [JsonProperty("gid")]
        public string Id { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
