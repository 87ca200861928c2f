/*
 * Carries two lists of day-list items, all entries and the active ones, with no defaults, so both
 * start null.
 */
using System.Collections.Generic;
using MelreNex.Core.Shared.ViewModels.Model;

namespace MelreNex.Core.Shared.Models
{
    public class ManualEntryRefreshResult
    {
        public List<LogbookDayListViewItem> Entries { get; set; }

        public List<LogbookDayListViewItem> ActiveEntries { get; set; }
    }
}
