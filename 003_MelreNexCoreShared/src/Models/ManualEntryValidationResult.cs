/*
 * Collects one check's outcome: a success flag, a single update, a list of updates and the errors
 * found.
 */
using System.Collections.Generic;
using MelreNex.Core.Shared.ViewModels.Model;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// The outcome of checking or publishing pending manual entries.
    /// </summary>
    public class ManualEntryValidationResult
    {
        public bool Success { get; set; }

        public PendingEntryUpdate PendingEntryUpdate { get; set; }

        public List<PendingEntryUpdate> Updates { get; set; }

        public List<ManualEntryError> ValidationErrors { get; set; }

        /// <summary>
        /// Reads the list's Count, so it throws if ValidationErrors has been set to null.
        /// </summary>
        public bool HasErrors => ValidationErrors.Count > 0;

        public ManualEntryValidationResult()
        {
            // Both lists start empty, so HasErrors is false until an error is added.
            Updates = new List<PendingEntryUpdate>();
            ValidationErrors = new List<ManualEntryError>();
        }
    }
}
