/*
 * Carries the outcome of a rest-period check over a run of logbook entries. It holds the entries,
 * total duration, start and end times, and figures on sleeper-berth requirements and equivalence.
 * Two computed properties test Duration against fixed ranges in seconds. The 8-hour to
 * just-under-10-hour sleeper range also needs ContainsRequiredSleeperBerth. The 2-hour to
 * just-under-10-hour combination range needs nothing else. Both constructors start IsSleeperOnly
 * as true. Callers set it false when the run holds other rest.
 */
using System;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Models
{
    public class LastConsecutiveRestDurationResult
    {
        //Common
        public IList<LogbookEntry> Entries { get; set; }
        public double Duration { get; set; }
        public bool IsSleeperOnly { get; set; }
        public DateTime? EndTime { get; set; }
        public DateTime? StartTime { get; set; }
        
        //For sleeper requirement
        public bool IsInsideEquivalenceWindow { get; set; }
        public DateTime? RequiredSleeperEndTime { get; set; }
        public bool HasMetEquivalence { get; set; }
        public double RestDurationAfterRequiredSleeper { get; set; }
        public double RestDurationBeforeRequiredSleeper { get; set; }

        //For taking sleeper equivalence
        public double RestDurationAfterTaggedEquivalenceEntry { get; set; }
        public bool ContainsRequiredSleeperBerth { get; set; }

        //Non body warn message
        public double ContinuousSleeperDuration { get; set; }
        public LogbookEntry EndtimeEntryModel { get; set; }
        public LogbookEntry SleeperEndtimeEntryModel { get; set; }

        /// <summary>
        /// Example: Duration 32400 (9 h) with ContainsRequiredSleeperBerth true gives true; 36000
        /// (10 h) gives false even with a berth.
        /// </summary>
        public bool IsRequiredSleeperBerth => VerifyRestEquivalenceDurationSleeper(Duration) && ContainsRequiredSleeperBerth;

        /// <summary>
        /// Example: 10800 (3 h) passes here but fails the sleeper range; 3600 (1 h) fails both.
        /// </summary>
        public bool IsCombinationRestMet => VerifyRestEquivalenceDurationCombination(Duration);

        /// <summary>
        /// Starts with an empty list, so Entries is never null after this constructor.
        /// </summary>
        public LastConsecutiveRestDurationResult()
        {
            Entries = new List<LogbookEntry>();
            IsSleeperOnly = true;
        }

        /// <summary>
        /// Stores the given list as is, so Entries can be null here, and StartTime stays unset.
        /// </summary>
        public LastConsecutiveRestDurationResult(IList<LogbookEntry> entries, DateTime? endDateTime)
        {
            Entries = entries;
            EndTime = endDateTime;
            IsSleeperOnly = true;
        }

        private bool VerifyRestEquivalenceDurationSleeper(double restPeriod)
        {
            // Duration is compared in seconds: 8 h is 28800, and the upper bound below is 35999.
            var equivalentMinimumSleeperBerthRest = (8 * 60 * 60);
            var equivalentMaximumSleeperBerthRest = (10 * 60 * 60) - 1; // 10 bars - 1 second is max
            if (restPeriod >= equivalentMinimumSleeperBerthRest && restPeriod <= equivalentMaximumSleeperBerthRest)
                return true;
            return false;
        }

        private bool VerifyRestEquivalenceDurationCombination(double restPeriod)
        {
            // 2 h is 7200 seconds, so the combination range is 7200 to 35999 inclusive.
            var equivalentMinimumCombinationRest = (2 * 60 * 60);
            var equivalentMaximumCombinationRest = (10 * 60 * 60) - 1; // 10 bars - 1 second is max
            if (restPeriod >= equivalentMinimumCombinationRest && restPeriod <= equivalentMaximumCombinationRest)
                return true;
            return false;
        }
    }
}
