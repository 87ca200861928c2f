using System;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A recorded difference between the screen's counters and the rules engine's, with the ids of
    /// the entries it was worked out from (comma separated).
    /// </summary>
    public class RuleEngineComparison : BaseAutoIncrementModel
    {
        public DateTime UtcNow { get; set; }
        public string EntryIds { get; set; }
        public string CurrentViolationId { get; set; }
        public double TimeRemaining { get; set; }
        public double RestingTime { get; set; }
        public double WorkingTime { get; set; }
        public double WeekWorkingTime { get; set; }
        public string TypeOfDifference { get; set; }
        public string DriverState { get; set; }

        public RuleEngineComparison()
        {
        }

        public RuleEngineComparison(IEnumerable<string> entryIds)
        {
            EntryIds = string.Join(",", entryIds);
        }
    }
}
