/*
 * Carries the day view's lists after the pending manual entries are applied: the active items, the
 * pending entries as wrappers for the overlay, and the period's raw pending entries. The
 * constructor stores each list by reference without copying or checking it, so a null argument
 * leaves that property null.
 */
using System.Collections.Generic;
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.ViewModels.Model;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// The day view's items with the pending manual entries applied.
    /// </summary>
    public class NewDayViewListItemsMessage : MvxMessage
    {
        public NewDayViewListItemsMessage(object sender, List<LogbookDayListViewItem> activeEntries, List<LogbookEntryWrapper> filteredPendingEntriesForOverlay, List<LogbookEntry> pendingPeriodEntriesForUi) : base(sender)
        {
            ActiveEntries = activeEntries;
            FilteredPendingEntriesForOverlay = filteredPendingEntriesForOverlay;
            PendingPeriodEntriesForUi = pendingPeriodEntriesForUi;
        }

        public List<LogbookDayListViewItem> ActiveEntries { get; set; }

        public List<LogbookEntryWrapper> FilteredPendingEntriesForOverlay { get; set; }

        public List<LogbookEntry> PendingPeriodEntriesForUi { get; set; }
    }
}
