using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Utils.Interfaces
{
    /// <summary>
    /// Replays a period under the work-time rules and opens and closes work periods
    /// (RuleExecuterStrategy).
    /// </summary>
    public interface IRuleExecuterStrategy
    {
        IEnumerable<LogbookEntry> SimulatePeriod(DateTime now, IEnumerable<LogbookEntry> periodEntries);
        void CreateWorkPeriod(DateTime startWorkTime);
        void FinalizeExistingPeriod(bool startOwnTransaction);
    }
}
