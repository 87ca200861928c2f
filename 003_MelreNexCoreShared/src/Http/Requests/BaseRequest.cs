/*
 * Defines the request body for a sync call, which carries logbook periods, entries and violations
 * under lower-case JSON keys through Newtonsoft.Json.
 */
using MelreNex.Core.Shared.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Http.Requests
{
    public abstract class BaseRequest
    {
    }

    public class SyncRequest : BaseRequest
    {
        /// <summary>
        /// All three lists start empty rather than null, so callers can add items at once and an
        /// untouched list serializes as an empty array.
        /// </summary>
        public SyncRequest()
        {
            Entries = new List<LogbookEntry>();
            Periods = new List<LogbookPeriod>();
            Violations = new List<LogbookViolation>();
        }

        [JsonProperty("periods")]
        public List<LogbookPeriod> Periods { get; set; }

        [JsonProperty("entries")]
        public List<LogbookEntry> Entries { get; set; }

        [JsonProperty("violations")]
        public List<LogbookViolation> Violations { get; set; }
    }
}
