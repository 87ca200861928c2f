using System;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models.Interfaces;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A driver's work period, stored locally and synced; it stays open until EndDate is set when
    /// the period is finalised. The totals are whole minutes.
    /// </summary>
    public class LogbookPeriod : BaseUuidModel, ILogbookPeriod
    {
        [JsonProperty("driverId")]
        public long? Driver { get; set; }

        [JsonProperty("deviceId")]
        public string Device { get; set; }

        [JsonProperty("startDate")]
        public DateTime? StartDate { get; set; }

        [JsonProperty("endDate")]
        public DateTime? EndDate { get; set; }

        [JsonProperty("firstStartWork")]
        public DateTime? FirstStartWork { get; set; }

        [JsonProperty("created")]
        public DateTime? CreatedTimeStamp { get; set; }

        [JsonProperty("modified")]
        public DateTime? ModifiedTimeStamp { get; set; }

        [JsonProperty("totalBreakTime")]
        public int TotaBreakTime { get; set; }

        [JsonProperty("totalWorkTime")]
        public int TotaWorkTime { get; set; }

        [JsonProperty("numberOfViolations")]
        public int NumberOfViolations { get; set; }

        [JsonProperty("snapshotId")]
        public string PeriodSnapshot { get; set; }

        /// <summary>
        /// Local only; the server keeps no sync state.
        /// </summary>
        [JsonIgnore]
        public SyncStatus SyncStatus { get; set; }
    }
}
