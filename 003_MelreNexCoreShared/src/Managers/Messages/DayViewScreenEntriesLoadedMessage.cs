/*
 * Carries one load of day view data on the messenger: the entries for the timelines, the active
 * items, all items, the end date of the list and the Guid of the request. Id ties the message to
 * the load request that produced it.
 */
using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.ViewModels.Model;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// The day view's entries were loaded for the request Id.
    /// </summary>
    public class DayViewScreenEntriesLoadedMessage : MvxMessage
    {
        /// <summary>
        /// Each list is stored by reference without a copy or a check, so sender and receiver share
        /// the same list objects, and a null argument leaves its property null.
        /// </summary>
        public DayViewScreenEntriesLoadedMessage(object sender, List<LogbookEntryWrapper> filteredEntriesForTimeLines, List<LogbookDayListViewItem> activeEntries, List<LogbookDayListViewItem> entries, DateTime dayListEndDate, Guid id) : base(sender)
        {
            FilteredEntriesForTimeLines = filteredEntriesForTimeLines;
            ActiveEntries = activeEntries;
            Entries = entries;
            DayListEndDate = dayListEndDate;
            Id = id;
        }

        public List<LogbookEntryWrapper> FilteredEntriesForTimeLines { get; set; }

        public List<LogbookDayListViewItem> ActiveEntries { get; set; }

        public List<LogbookDayListViewItem> Entries { get; set; }

        public DateTime DayListEndDate { get; set; }

        public Guid Id { get; set; }
    }
}
