/*
 * Holds one logbook day item: a wrapped entry with its notes and id, flags for state, inactive and
 * edit mode, the manual-entry mode, and the local day date.
 */
namespace MelreNex.Core.Shared.ViewModels.Model
{
    using System;
    using System.Collections.Generic;

    using Enums;

    using global::MelreNex.Core.Shared.Models;

    public class LogbookDayListViewItem
    {
        public LogbookEntryWrapper Model { get; set; }

        public List<LogbookNote> Notes { get; set; }

        public string ModelId { get; set; }

        public bool IsState { get; set; }

        public bool IsInactive { get; set; }

        public bool IsEditModeActive { get; set; }

        public ManualEntryMode ManualEntryMode { get; set; }

        public DateTime DayDateTimeLocal { get; set; }
    }
}
