/*
 * Turns the logbook manager's period entries into wrapped entries, then builds work and rest
 * markers per day and lists of violations from them. UpdateTimeline sets TimelineEntryList,
 * MarkersList and ViolationMarkersList. ForceUpdatePeriodTimeLines reads TimelineEntryList, so it
 * must run after UpdateTimeline; ForceUpdate calls them in that order. Markers are grouped under a
 * yyyyMMdd key of their start, and an entry whose start and end dates differ becomes one marker
 * per day. Only the group for the requested day is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Converters;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Core.Shared.ViewModels.Model;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// Builds the timelines of the current period: one row of work and one of rest per day, with a
    /// marker for each entry and one per day for an entry that runs over midnight.
    /// </summary>
    public class TimelineManager : ITimelineManager
    {
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ITimeManager _timeManager;

        /// <summary>
        /// The same array is handed to every period timeline item.
        /// </summary>
        public string[] StatusList { get; set; } = { "Work", "Rest" };
        public IList<LogbookMarkerModel> MarkersList { get; set; } = new List<LogbookMarkerModel>();
        public IList<LogbookEntry> ViolationMarkersList { get; set; } = new List<LogbookEntry>();
        public List<LogbookEntryWrapper> TimelineEntryList { get; set; } = new List<LogbookEntryWrapper>();
        public IList<PeriodTimelinesListItem> Timelines { get; set; } = new List<PeriodTimelinesListItem>();

        public TimelineManager(ILogbookEntryManager logbookEntryManager, ICommonFunctions commonFunctions, ITimeManager timeManager)
        {
            _logbookEntryManager = logbookEntryManager;
            _commonFunctions = commonFunctions;
            _timeManager = timeManager;
        }

        public void ForceUpdate()
        {
            UpdateTimeline();
            ForceUpdatePeriodTimeLines();
        }

        public void UpdateTimeline()
        {
            // A null period list yields empty lists and no timelines.
            var entries = _logbookEntryManager.PeriodEntryList ?? new List<LogbookEntry>();
            TimelineEntryList = LogbookEntryConverter.Convert(entries, true, _commonFunctions, _timeManager);
            // Only markers on the date of the time manager's CurrentDateTime are kept.
            MarkersList = GetLogbookTimelineMarkers(_timeManager.CurrentDateTime, TimelineEntryList);
            // Taken from the raw entries, not the wrapped ones.
            ViolationMarkersList = entries.Where(i => i.EventType == LogbookEventType.Violation).ToList();
        }

        public void ForceUpdatePeriodTimeLines()
        {
            // One item per distinct start date, newest first; entries without a start time add no
            // day. A day's markers also take entries that began earlier and run into it, while its
            // violations count only entries starting that day.
            Timelines = TimelineEntryList.Where(i => i.StartTime.HasValue).Select(i => i.StartTime.Value.Date).Distinct().OrderByDescending(i => i)
                .Select(day => new PeriodTimelinesListItem
                {
                    TimelineDateTime = day,
                    TimelineDateTimeInUtc = _timeManager.ToUniversalTime(day),
                    StatusList = StatusList,
                    MarkersList = GetLogbookTimelineMarkers(day, GetFilteredLogbookEntries(TimelineEntryList, day, true)),
                    ViolationsList = GetLogbookViolationEntries(GetFilteredLogbookEntries(TimelineEntryList, day))
                }).ToList();
        }

        /// <summary>
        /// Example: an entry from 22:00 on the 1st to 02:00 on the 3rd adds 22:00 to 23:59 under
        /// the 1st, 00:00 to 23:59 under the 2nd, and 00:00 to 02:00 under the 3rd; these markers
        /// carry no entry id.
        /// </summary>
        public void CreateDummyMarkers(Dictionary<string, List<LogbookMarkerModel>> markersDictionary, LogbookEntryWrapper elog)
        {
            var day = elog.StartTime.GetValueOrDefault();
            var end = elog.EndTime.GetValueOrDefault();
            while (day.Date <= end.Date)
            {
                var key = day.ToString("yyyyMMdd");
                if (!markersDictionary.ContainsKey(key))
                {
                    markersDictionary[key] = new List<LogbookMarkerModel>();
                }
                markersDictionary[key].Add(new LogbookMarkerModel
                {
                    StartTime = day,
                    EndTime = day.Date == end.Date ? end : day.Date.AddHours(23).AddMinutes(59),
                    LogTime = day,
                    Desc = string.Empty,
                    EventType = elog.EventType,
                    Manual = elog.EntryType == LogbookEntryType.AddEntry
                });
                // Later days start at midnight, so only the first marker keeps the entry's own
                // start time.
                day = day.Date.AddDays(1);
            }
        }

        public LogbookEntryWrapper GetPreviousDayLastValidLogbookEntry(IList<LogbookEntryWrapper> periodEntries, DateTime processDate)
        {
            // The last state-changing entry that starts before midnight at the start of
            // processDate, with ties on start time broken by OrderHint; entries without a start
            // time never match.
            return periodEntries.Where(i => i.StartTime < processDate.Date && i.EventType.IsState())
                .OrderBy(i => i.StartTime).ThenBy(i => i.OrderHint).LastOrDefault();
        }

        public List<LogbookEntryWrapper> GetFilteredLogbookEntries(DateTime date, bool includeEndTime = false)
        {
            return GetFilteredLogbookEntries(TimelineEntryList, date, includeEndTime);
        }

        public List<LogbookEntryWrapper> GetFilteredLogbookEntriesFromGivenList(List<LogbookEntryWrapper> periodEntries, DateTime date, bool includeEndTime = false)
        {
            return GetFilteredLogbookEntries(periodEntries, date, includeEndTime);
        }

        /// <summary>
        /// The entries starting on the date, and with includeEndTime those that started before and
        /// run into it.
        /// </summary>
        public List<LogbookEntryWrapper> GetFilteredLogbookEntries(List<LogbookEntryWrapper> wrappedEntries, DateTime date, bool includeEndTime = false)
        {
            // Entries without a start time drop out, because lifted comparisons with null are
            // false. Example for the 2nd with includeEndTime: an entry from 22:00 on the 1st to
            // 01:00 on the 2nd is included; without includeEndTime, only entries starting on the
            // 2nd are.
            return wrappedEntries.Where(i => i.StartTime?.Date == date.Date
                                             || includeEndTime && i.StartTime?.Date < date.Date && i.EndTime?.Date >= date.Date)
                .OrderBy(i => i.StartTime).ThenBy(i => i.OrderHint).ToList();
        }

        /// <summary>
        /// One marker per work or rest entry, clipped to the day of now when it runs over midnight.
        /// </summary>
        public List<LogbookMarkerModel> GetLogbookTimelineMarkers(DateTime now, List<LogbookEntryWrapper> periodEntries = null)
        {
            var markers = new Dictionary<string, List<LogbookMarkerModel>>();
            // A null list falls back to TimelineEntryList; entries of other event types get no
            // marker.
            foreach (var entry in (periodEntries ?? TimelineEntryList).Where(i => i.StartTime.HasValue && (i.EventType.IsWork() || i.EventType.IsRest())))
            {
                if (entry.StartTime.Value.Date != entry.EndTime.GetValueOrDefault().Date)
                {
                    CreateDummyMarkers(markers, entry);
                    continue;
                }

                var key = entry.StartTime.Value.ToString("yyyyMMdd");
                if (!markers.ContainsKey(key))
                {
                    markers[key] = new List<LogbookMarkerModel>();
                }
                markers[key].Add(new LogbookMarkerModel
                {
                    EntryId = entry.ID,
                    StartTime = entry.StartTime,
                    EndTime = entry.EndTime,
                    LogTime = entry.StartTime.Value,
                    EventType = entry.EventType,
                    Manual = entry.EntryType == LogbookEntryType.AddEntry
                });
            }

            List<LogbookMarkerModel> dayMarkers;
            // Groups for other days are built and then dropped; a day with none gives an empty
            // list.
            return markers.TryGetValue(now.ToString("yyyyMMdd"), out dayMarkers) ? dayMarkers : new List<LogbookMarkerModel>();
        }

        public IList<LogbookEntryWrapper> GetLogbookViolationEntries(List<LogbookEntryWrapper> entries)
        {
            return entries.Where(i => i.EventType == LogbookEventType.Violation).ToList();
        }
    }
}
