/*
 * Bundles the work-time counters in one messenger message. The constructor takes only the sender
 * and the sender fills the properties afterwards, so a property left unset reads as 0, false,
 * DateTime.MinValue or null.
 */
using System;
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// The work-time counters were worked out again; durations are seconds.
    /// </summary>
    public class CountersHaveBeenUpdatedMessage : MvxMessage
    {
        public CountersHaveBeenUpdatedMessage(object sender) : base(sender)
        {
        }

        public double DrivingDuration { get; set; }

        public double DrivingTimeLeft { get; set; }

        public double DrivingWindowLeft { get; set; }

        public double DutyPeriodDuration { get; set; }

        public double DutyPeriodDurationLeft { get; set; }

        public double TenHourEquivalenceWorkDuration { get; set; }

        public double RequiredSleeperBerthDurationForCurrentDrivingWindow { get; set; }

        /// <summary>
        /// The only absolute time among the counters: it is a DateTime rather than a number of
        /// seconds.
        /// </summary>
        public DateTime WorkDayLimitDuetime { get; set; }

        public double RestDuration { get; set; }

        public bool IsRestOffOnly { get; set; }

        public bool IsResting { get; set; }

        /// <summary>
        /// Null unless the sender sets it.
        /// </summary>
        public LogbookEntry CurrentEntry { get; set; }
    }
}
