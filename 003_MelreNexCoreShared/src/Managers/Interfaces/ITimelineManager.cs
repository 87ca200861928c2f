/*
 * Declares the timeline view's shared state (status labels, marker lists, violation markers,
 * wrapped entries and per-period timelines) together with refresh calls and date filters over
 * logbook entries. The date filters come in three forms: one takes only a date, two take a
 * caller-supplied list of wrapped entries, and each accepts an includeEndTime flag.
 */
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.ViewModels.Model;
using System;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
   public interface ITimelineManager
    {
        string[] StatusList { get; set; }

        IList<LogbookMarkerModel> MarkersList { get; set; }

        IList<LogbookEntry> ViolationMarkersList { get; set; }

        List<LogbookEntryWrapper> TimelineEntryList { get; set; }

        void CreateDummyMarkers(Dictionary<string, List<LogbookMarkerModel>> markersDictionary, LogbookEntryWrapper elog);

        void ForceUpdate();

        void UpdateTimeline();

        LogbookEntryWrapper GetPreviousDayLastValidLogbookEntry(IList<LogbookEntryWrapper> periodEntries, DateTime processDate);

        List<LogbookEntryWrapper> GetFilteredLogbookEntries(DateTime date, bool includeEndTime = false);

        List<LogbookEntryWrapper> GetFilteredLogbookEntriesFromGivenList(List<LogbookEntryWrapper> periodEntries, DateTime date, bool includeEndTime = false);

        List<LogbookEntryWrapper> GetFilteredLogbookEntries(List<LogbookEntryWrapper> wrappedEntries, DateTime date, bool includeEndTime = false);

        List<LogbookMarkerModel> GetLogbookTimelineMarkers(DateTime now, List<LogbookEntryWrapper> periodEntries = null);

        IList<PeriodTimelinesListItem> Timelines { get; set; }

        void ForceUpdatePeriodTimeLines();

        /// <summary>
        /// Works on wrapped entries rather than the raw LogbookEntry items that
        /// ViolationMarkersList holds.
        /// </summary>
        IList<LogbookEntryWrapper> GetLogbookViolationEntries(List<LogbookEntryWrapper> entries);
    }
}
