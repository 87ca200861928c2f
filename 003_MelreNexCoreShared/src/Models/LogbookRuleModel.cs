using System;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// Work-time rules for a country, or for one driver when DriverLicenseNo is set. Durations are
    /// seconds.
    /// </summary>
    public class LogbookRuleModel : BaseAutoIncrementModel
    {
        public string Country { get; set; }

        public string DriverLicenseNo { get; set; }

        public int MaxPeriodDays { get; set; }

        /// <summary>
        /// The days looked back over for the rolling period: the period's days.
        /// </summary>
        [JsonIgnore]
        public int MaxRollingPeriodDays => MaxPeriodDays;

        public double MaxDrivingDuration { get; set; }

        public double MaxWorkDayDuration { get; set; }

        public double MaxWorkPeriodDuration { get; set; }

        public double DurationBeforeMinBreak { get; set; }

        public double MinBreak { get; set; }

        public double MinBreakAfterDay { get; set; }

        public double MinBreakAfterPeriod { get; set; }

        public double SplitSleeperBirthSbRequirmenet { get; set; }

        public double SplitSleeperBirthRestRequirmenet { get; set; }

        public DutyPeriod DutyPeriod { get; set; }

        public DateTime UpdatedTimeStamp { get; set; }
    }
}
