/*
 * Gathers per-entry validation results and the pending period entries with an overall success
 * flag; the constructor starts both lists empty so results can be added directly.
 */
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Models
{
    public class PendingEntriesValidationResult
    {
        public bool Success { get; set; }

        public List<ManualEntryValidationResult> ValidationResults { get; set; }

        public List<LogbookEntry> PendingPeriodEntries { get; set; }

        public PendingEntriesValidationResult()
        {
            ValidationResults = new List<ManualEntryValidationResult>();
            PendingPeriodEntries = new List<LogbookEntry>();
        }
    }
}
