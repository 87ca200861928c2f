/*
 * Defines the bodies a sync call can return: both carry a numeric id, and one returns synced
 * periods, entries and violations, while the other lists the failed ones as SyncFailureModel
 * items.
 */
using MelreNex.Core.Shared.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Http.Responses
{
    public abstract class BaseResponse
    {
    }

    public class BaseSyncResponse : BaseResponse
    {
        [JsonProperty("id")]
        public long Id { get; set; }
    }

    /// <summary>
    /// These lists have no initializer, so a key missing from the JSON leaves the matching list
    /// null.
    /// </summary>
    public class FailureSyncResponse : BaseSyncResponse
    {
        [JsonProperty("failedPeriods")]
        public List<SyncFailureModel> FailedPeriods { get; set; }

        [JsonProperty("failedEntries")]
        public List<SyncFailureModel> FailedEntries { get; set; }

        [JsonProperty("failedViolations")]
        public List<SyncFailureModel> FailedViolations { get; set; }
    }

    public class SyncResponse : BaseSyncResponse
    {
        [JsonProperty("periods")]
        public List<LogbookPeriod> Periods { get; set; }

        [JsonProperty("entries")]
        public List<LogbookEntry> Entries { get; set; }

        [JsonProperty("violations")]
        public List<LogbookViolation> Violations { get; set; }
    }
}
