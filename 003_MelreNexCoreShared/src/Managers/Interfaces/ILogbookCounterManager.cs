/*
 * Declares a counter contract with three settable double counters and two update methods. One
 * takes an optional override time, and the other takes period entries with an explicit current
 * time.
 */
using MelreNex.Core.Shared.Models;
using System;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface ILogbookCounterManager
    {
        double DrivingWindowLeft { get; set; }
        double DrivingTimeLeft { get; set; }
        double DutyPeriodDurationLeft { get; set; }

        void UpdateCounters(DateTime? overrideDateTime = null, bool isStateRefresh = false);

        void UpdateCountersAndNotify(List<LogbookEntry> periodEntries, DateTime currentDateTime,
            bool isStateRefresh = false);
    }
}
