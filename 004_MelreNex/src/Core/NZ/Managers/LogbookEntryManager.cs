/*
 * Keeps an in-memory view of a driver's logbook: the current period's entries, the entries of the
 * current work day, and wrapped entries from earlier periods back to the rule's rolling limit, all
 * read through the database manager. Update loads the period entries in ascending order, then
 * derives the work-day entries from them, then loads the older rolling-window entries and clamps
 * them against the period's first state entry, and finally joins both into RollingPeriodEntryList.
 * A ReloadLogbookEntriesMessage runs that same Update on a thread pool thread under a lock that
 * Reset and ResetPeriodData also take, and then publishes EntriesHaveBeenUpdatedMessage. The
 * remaining methods read, version, invalidate or save single entries, group entries by id or
 * period, and work out end times, odometer readings and rest durations from the entry that
 * follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Converters;
using MelreNex.Core.Shared.Utils.Interfaces;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// Only the reload handler, Reset and ResetPeriodData take _entriesLock; the other members read
    /// and replace the lists and properties without it.
    /// </summary>
    public class LogbookEntryManager : ILogbookEntryManager
    {
        private readonly IMvxMessenger _mvxMessenger;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ITimeManager _timeManager;
        private readonly IDatabaseManager _databaseManager;
        private readonly IAppConfigurationManager _appConfigurationManager;
        private readonly ILogbookRuleManager _logbookRuleManager;
        private readonly IDriverManager _driverManager;
        private readonly IDeviceModel _deviceModel;

        /// <summary>
        /// Backing field for PeriodEntryList; Update replaces it with a newly loaded list, and the
        /// getter creates an empty list on demand.
        /// </summary>
        private List<LogbookEntry> _periodEntryList;
        /// <summary>
        /// Entries of the current work day, stored newest first because they are collected by
        /// walking the period list backwards.
        /// </summary>
        private List<LogbookEntry> _dayEntries;
        /// <summary>
        /// The token is kept in a field because MvvmCross messenger subscriptions are weak by
        /// default and would end once the token is collected.
        /// </summary>
        private readonly MvxSubscriptionToken _reloadLogbookEntriesMessageToken;

        /// <summary>
        /// Wrapped entries from before the current period that fall inside the rolling window;
        /// UpdateRollingPeriodList places them ahead of the current period's entries.
        /// </summary>
        private List<LogbookEntryWrapper> _oldPeriodEntriesList;
        private readonly object _entriesLock = new object();

        public LogbookEntryManager(IMvxMessenger mvxMessenger, ICommonFunctions commonFunctions, ITimeManager timerManager, IDatabaseManager databaseManager, IAppConfigurationManager appConfigurationManager,
            ILogbookRuleManager logbookRuleManager, IDriverManager driverManager, IDeviceModel deviceModel)
        {
            _mvxMessenger = mvxMessenger;
            _commonFunctions = commonFunctions;
            _timeManager = timerManager;
            _databaseManager = databaseManager;
            _appConfigurationManager = appConfigurationManager;
            _logbookRuleManager = logbookRuleManager;
            _driverManager = driverManager;
            _deviceModel = deviceModel;
            // Both lists start out empty so that readers and UpdateRollingPeriodList work before
            // the first Update.
            RollingPeriodEntryList = new List<LogbookEntryWrapper>();
            _oldPeriodEntriesList = new List<LogbookEntryWrapper>();
            // The handler runs on a thread pool thread rather than the UI thread, which is why it
            // takes _entriesLock.
            _reloadLogbookEntriesMessageToken =
                _mvxMessenger.SubscribeOnThreadPoolThread<ReloadLogbookEntriesMessage>(OnReloadLogbookEntriesMessage);
        }

        /// <summary>
        /// Loads every entry and filters in memory: the period must be in the list, the event must
        /// be a state or a certified day, and entries superseded by a revision are left out.
        /// </summary>
        public List<LogbookEntry> GetAllStateLogbookEntriesForDriver(IList<string> periods)
        {
            return _databaseManager.GetAllItems<LogbookEntry>().Where(t =>
                       periods.Contains(t.Period) && (t.EventType.IsState() ||
                                                      t.EventType == LogbookEventType.CertifiedDay) &&
                       !t.RevisionSupersededTimeStamp.HasValue).ToList();
        }

        private void OnReloadLogbookEntriesMessage(ReloadLogbookEntriesMessage obj)
        {
            lock (_entriesLock)
            {
                // Update reads CurrentPeriod.Id, so a reload is ignored until a period is
                // selected, for example after Reset has cleared it.
                if (CurrentPeriod == null || obj == null)
                {
                    return;
                }

                Update(true);
            }
        }

        /// <summary>
        /// The order matters: DayEntries is derived from the freshly loaded PeriodEntryList, and
        /// GetLogbookEntriesByDateAndRollingDays reads PeriodEntryList to find its first state
        /// entry. CurrentRule and CurrentDriver must be set before the call.
        /// </summary>
        public void Update(bool notifyOfUpdate = false)
        {
            PeriodEntryList = GetLogbookEntriesByPeriod(CurrentPeriod, true);
            DayEntries = GetWorkDayLogbookEntriesFromPeriodEntries(PeriodEntryList, _timeManager.CurrentDateTime);
            // The callee already stores its result in _oldPeriodEntriesList, so this assignment
            // only repeats that.
            _oldPeriodEntriesList = GetLogbookEntriesByDateAndRollingDays(_timeManager.CurrentDateTime, _logbookRuleManager.CurrentRule.MaxRollingPeriodDays, true, _driverManager.CurrentDriver.DepotId, CurrentPeriod.Id);
            UpdateRollingPeriodList();
            if (notifyOfUpdate)
            {
                _mvxMessenger.Publish(new EntriesHaveBeenUpdatedMessage(this, true));
            }
        }

        public void UpdateRollingPeriodList()
        {
            // The older-period wrappers come first and the converted current-period entries after
            // them, so the combined list runs oldest to newest when both sources are ascending.
            RollingPeriodEntryList =
                _oldPeriodEntriesList.Concat(LogbookEntryConverter.Convert(PeriodEntryList, false, _commonFunctions,
                    _timeManager)).ToList();
        }

        /// <summary>
        /// Takes the list of entries given and uses the id as the key in a dictionary.
        /// This func will throw an Exception if there are no Ids assigned to the entries.
        /// </summary>
        /// <returns>The entries by identifier.</returns>
        /// <param name="entries">Entries.</param>
        public Dictionary<string, LogbookEntry> GroupEntriesById(IEnumerable<LogbookEntry> entries)
        {
            // ToDictionary also throws when two entries share an Id; GroupEntriesWithNotesById
            // handles duplicates by keeping the first one.
            return entries.ToDictionary(entry => entry.Id);
        }

        /// <summary>
        /// Converts the timestamps in place, so the returned list holds the same objects as the
        /// input list, now changed.
        /// </summary>
        public List<LogbookEntry> LogbookModelsToLocalTime(List<LogbookEntry> entriesToConvert, TimeZoneInfo timeZone = null)
        {
            var outputList = new List<LogbookEntry>();
            foreach (var entry in entriesToConvert)
            {
                entry.EntryTimeStamp = _timeManager.ToLocalDateTime(entry.EntryTimeStamp, timeZone);
                entry.TimeStamp = _timeManager.ToLocalDateTime(entry.TimeStamp, timeZone);
                outputList.Add(entry);
            }
            return outputList;
        }

        /// <summary>
        /// Works out the window start from currentDate and maxDays, loads entries from that start
        /// across all of the depot's periods, keeps the wrappers that end inside the window, and
        /// makes the last untagged state wrapper end where the current period's first state entry
        /// begins. For example, at 14:30 with maxDays 7, the start is midnight of the day seven
        /// days earlier, so the window covers seven and a half days.
        /// </summary>
        public List<LogbookEntryWrapper> GetLogbookEntriesByDateAndRollingDays(DateTime currentDate, int maxDays, bool ascending, long? driverDepotId, string currentPeriod = null)
        {
            // The ids of every period returned for this id are passed to the entry query.
            var logbookPeriods = new List<LogbookPeriod>(_databaseManager.GetLogbookPeriodsByDriverId(driverDepotId));
            var logbookPeriodIds = new List<string>();

            foreach (var logbookPeriod in logbookPeriods)
            {
                logbookPeriodIds.Add(logbookPeriod.Id);
            }
            var maxRollingPeriodTime = currentDate.AddDays(-maxDays);
            // Truncates the start to midnight; building a DateTime from its parts this way gives
            // DateTimeKind.Unspecified.
            var startDateTime = new DateTime(maxRollingPeriodTime.Year, maxRollingPeriodTime.Month, maxRollingPeriodTime.Day, 0, 0, 0);
            var entries = new List<LogbookEntry>(_databaseManager.GetLogbookEntriesByStartDateRollingPeriod(startDateTime, ascending, currentPeriod, logbookPeriodIds));
            // PeriodEntryList is loaded in ascending order by Update, so FirstOrDefault here picks
            // the earliest state entry of the current period.
            var firstPeriodStateEntry = PeriodEntryList.FirstOrDefault(t => t.EventType.IsState());
            // Filtering on the end time rather than the start keeps an entry that began before the
            // window but ran into it.
            var logbookEntryWrapperList = LogbookEntryConverter.Convert(entries, false, _commonFunctions, _timeManager).Where(t => t.EndTime >= startDateTime).ToList();
            // When the current period has no state entry yet, the older wrappers keep their own
            // end times.
            if (firstPeriodStateEntry != null)
            {
                var lastLocalStateEntry = logbookEntryWrapperList.LastOrDefault(t => t.EventType.IsState() && !_commonFunctions.GetAttributeValueAsBool(t.Attributes, "TAG"));
                if (lastLocalStateEntry != null)
                {
                    // Clamping the end time stops the last older state from overlapping the start
                    // of the current period in the joined rolling list.
                    lastLocalStateEntry.EndTime = _timeManager.ToLocalDateTime(firstPeriodStateEntry.EntryTimeStamp);
                }
            }
            // Also stored as a side effect, so UpdateRollingPeriodList uses this result even when
            // another caller ran the query.
            _oldPeriodEntriesList = logbookEntryWrapperList;
            return _oldPeriodEntriesList;
        }

        /// <summary>
        /// A null Id throws, and when an Id repeats, the first entry wins and later ones are
        /// dropped.
        /// </summary>
        public Dictionary<string, LogbookEntry> GroupEntriesWithNotesById(List<LogbookEntry> entries)
        {
            var entryDictionary = new Dictionary<string, LogbookEntry>();
            foreach (var entry in entries)
            {
                if (entry.Id == null)
                {
                    throw new ArgumentNullException($"Entry with id: {entry.Id} has a null instance identifier.");
                }

                if (!entryDictionary.ContainsKey(entry.Id))
                {
                    entryDictionary.Add(entry.Id, entry);
                }
            }
            return entryDictionary;
        }

        #region Entry Management 

        public List<LogbookEntry> PeriodEntryList
        {
            // If the setter was given null, the next get replaces it with a new empty list.
            get { return _periodEntryList ?? (_periodEntryList = new List<LogbookEntry>()); }
            set { _periodEntryList = value; }
        }

        public List<LogbookEntry> DayEntries
        {
            get { return _dayEntries ?? (_dayEntries = new List<LogbookEntry>()); }
            set { _dayEntries = value; }
        }

        /// <summary>
        /// The end odometer is the next entry's odometer in the same driver period; it is 0 both
        /// when there is no next entry and when that entry has no reading.
        /// </summary>
        public double GetEntryEndOdo(LogbookEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }
            var nextEntry = _databaseManager.GetNextLogbookEntryInDriverPeriod(entry);
            if (nextEntry != null)
            {
                return nextEntry.Odo ?? 0;
            }

            return 0;
        }

        public List<LogbookEntryWrapper> RollingPeriodEntryList { get; set; }
        public LogbookEntry CurrentEntry { get; set; }
        public LogbookEntry LastValidEntry { get; set; }

        /// <summary>
        /// Stamps the entry as superseded at the current time, saves it and rereads it by the
        /// returned id. Unlike VersionLogbookEntry, it leaves RevisionType and SyncStatus
        /// unchanged.
        /// </summary>
        public LogbookEntry InvalidateLogbookEntry(LogbookEntry entry)
        {
            entry.RevisionSupersededTimeStamp = _timeManager.CurrentDateTime;
            var id = _databaseManager.SaveItem(entry);
            return _databaseManager.GetItem<LogbookEntry>(id);
        }

        public LogbookEntry LastStartWorkDayEntry { get; set; }

        public IList<string> CurrentDriverPeriods { get; set; }

        public LogbookPeriod CurrentPeriod { get; set; }

        /// <summary>
        /// A null period gives an empty list rather than a database call.
        /// </summary>
        public List<LogbookEntry> GetLogbookEntriesByPeriod(LogbookPeriod period, bool ascending)
        {
            if (period != null)
            {
                return GetLogbookEntriesByPeriod(period.Id, ascending);
            }
            return new List<LogbookEntry>();
        }

        /// <summary>
        /// An untagged state entry starts a work day when it has no previous entry, or when the
        /// rest and finish-work time before it reaches the rule's MinBreakAfterDay. Rest or
        /// finish-work entries themselves never start a day, and neither does an entry whose
        /// previous entry is a non-rest state.
        /// </summary>
        public bool IsStartWorkDayLogbookEntry(IList<LogbookEntry> entries, LogbookEntry entry, DateTime now)
        {
            if (entry != null)
            {
                if (!entry.EventType.IsState() || _commonFunctions.GetAttributeValue(entry.Attributes ,"TAG").Equals("TRUE"))
                {
                    return false;
                }
            }

            var previousEntry = _commonFunctions.FindPreviousEntry(entries, entry);
            if (previousEntry == null)
            {
                return true;
            }

            if (entry.EventType.IsRestOrFinishWork())
            {
                return false;
            }

            if (previousEntry.EventType.IsRestOrFinishWork())
            {
                // Work since 'Rest / Finish Work'
                double workSinceRestOrFinishWork = 0;
                var entryToMeasure = entry;
                // Returns -1 when the entry is not in the list; like being first, that counts as a
                // start of day.
                var start = entries.ToList().FindIndex(t => t.Id == entry.Id);
                if (start <= 0)
                {
                    return true;
                }
                // Walks backwards adding up the runs of rest. Each rest is measured from its own
                // start to the start of the state entry after it, and the walk stops at the first
                // work entry. Example: work at 08:00 preceded by rest from 22:00 adds 36000
                // seconds, so the result is true if MinBreakAfterDay is at most 36000.
                for (var i = start - 1; i >= 0; i--)
                {
                    var e = entries[i];
                    // Entries with no timestamp are measured up to the supplied now.
                    var nowCurrent = entryToMeasure.EntryTimeStamp ?? now;
                    if (e.EventType.IsRestOrFinishWork())
                    {
                        workSinceRestOrFinishWork += _commonFunctions.GetDurationInSeconds(e.EntryTimeStamp, nowCurrent);
                    }
                    else if (_commonFunctions.GetAttributeValue(e.Attributes, "TAG").Equals("TRUE") || !e.EventType.IsState())
                    {
                        // Tagged entries and non-state events are ignored, so they neither add
                        // time nor move the measuring point.
                        continue;
                    }

                    // The rule value is compared directly with a total counted in seconds, and the
                    // check runs after every entry that is not skipped.
                    if (workSinceRestOrFinishWork >= _logbookRuleManager.CurrentRule.MinBreakAfterDay)
                    {
                        return true;
                    }

                    if (e.EventType.IsState() && !_commonFunctions.GetAttributeValue(e.Attributes, "TAG").Equals("TRUE"))
                    {
                        // The next, earlier rest is measured up to this entry's start instead of
                        // up to the original entry.
                        entryToMeasure = e;
                    }

                    if (e.EventType.IsWork())
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the period entries from the last one back and collects each entry until one starts
        /// a work day or carries a true MET_EQUIV_STARTWORKDAY attribute; that entry is included
        /// too. Example: [A, B(start), C, D] gives [D, C, B]. If no start is found, the whole list
        /// comes back reversed, and an empty input gives an empty list.
        /// </summary>
        public List<LogbookEntry> GetWorkDayLogbookEntriesFromPeriodEntries(IList<LogbookEntry> entries, DateTime now)
        {
            var dayList = new List<LogbookEntry>();
            LogbookEntry entry = null;
            var i = entries.Count;
            var found = false;
            while (i > 0 && !found)
            {
                // The index is decremented before it is used, so the first read is the last
                // element.
                entry = entries[i = i - 1];
                if (IsStartWorkDayLogbookEntry(entries, entry, now) ||
                    _commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV_STARTWORKDAY"))
                {
                    found = true;
                }
                dayList.Add(entry);
            }
            return dayList;
        }

        public List<LogbookEntry> GetLogbookEntriesByPeriod(string periodId, bool ascending)
        {
            // A null or empty id gives an empty list; otherwise the database result is copied into
            // a new list that the caller may change.
            if (!String.IsNullOrEmpty(periodId))
            {
                return new List<LogbookEntry>(_databaseManager.GetLogbookEntriesByPeriod(periodId, ascending));
            }
            return new List<LogbookEntry>();
        }

        /// <summary>
        /// Sorts the driver's periods by StartDate and returns the last finish-work entry of the
        /// period just before the current one. It returns null when there is at most one period, or
        /// when the current period is missing (index -1) or is the earliest (index 0).
        /// </summary>
        public LogbookEntry GetLastFinishWorkInPreviousLogbookPeriod(string currentPeriodId, long? driverId)
        {
            var periodList = _databaseManager.GetLogbookPeriodsByDriverId(driverId).OrderBy(t => t.StartDate).ToList();
            if (periodList.Count <= 1)
            {
                return null;
            }

            var index = periodList.FindIndex(t => t.Id == currentPeriodId);
            if (index <= 0) return null;
            var previousPeriodId = periodList[index - 1].Id;
            return _databaseManager.GetLastFinishWorkInLogbookPeriod(previousPeriodId);
        }

        public void UpdateInPeriodEntries(LogbookEntry currentEntry)
        {
            // Replaces only the first entry with a matching Id, keeping its position in the list.
            var index = PeriodEntryList.FindIndex(i => i.Id == currentEntry.Id);
            if (index > -1)
            {
                PeriodEntryList[index] = currentEntry;
            }
            else
            {
                throw new ArgumentException("Entry not found in period list");
            }
        }

        public virtual LogbookPeriod GetLogbookPeriod(string periodId)
        {
            return _databaseManager.GetItem<LogbookPeriod>(periodId);
        }

        /// <summary>
        /// Marks the stored entry as superseded at now, sets it unsynced and not pending, saves it
        /// and returns the reread copy. With overwriteRevisionType false, an existing revision type
        /// is kept and only NotSet is filled in. If the lookup returns null, null is returned.
        /// </summary>
        public LogbookEntry VersionLogbookEntry(string id, DateTime now, RevisionType revisionType, bool overwriteRevisionType = true)
        {
            var logbookEntry = _databaseManager.GetItem<LogbookEntry>(id);
            if (logbookEntry != null)
            {
                logbookEntry.RevisionSupersededTimeStamp = now;
                if (overwriteRevisionType)
                {
                    logbookEntry.RevisionType = revisionType;
                }
                else if (logbookEntry.RevisionType == RevisionType.NotSet)
                {
                    logbookEntry.RevisionType = revisionType;
                }
                logbookEntry.SyncStatus = SyncStatus.Unsynced;
                logbookEntry.IsPendingEntry = false;
                var saveId = _databaseManager.SaveItem(logbookEntry);
                logbookEntry = _databaseManager.GetItem<LogbookEntry>(saveId);
            }
            return logbookEntry;
        }

        public LogbookEntry GetLogbookEntry(string entryId)
        {
            return _databaseManager.GetItem<LogbookEntry>(entryId);
        }

        /// <summary>
        /// Builds a ChangeDriver entry with a new GUID id and does not save it. period must not be
        /// null. EntryTimeStamp is startDateTime, or now when that is omitted, while TimeStamp is
        /// always now.
        /// </summary>
        public LogbookEntry CreateLogbookSnapshotEntry(string instanceIdentifier, DeviceLocation location, string snapshotAttibutes, LogbookPeriod period, DateTime? startDateTime = null)
        {
            var now = _timeManager.CurrentDateTime;

            var entry = new LogbookEntry
            {
                Period = period.Id,
                EventType = LogbookEventType.ChangeDriver,
                EntryType = LogbookEntryType.Driver,
                DepotStatus = LogbookEntryDepotStatus.Sent,
                Id = Guid.NewGuid().ToString()
            };

            if (!startDateTime.HasValue)
            {
                startDateTime = now;
            }
            entry.EntryTimeStamp = startDateTime;
            entry.Attributes = snapshotAttibutes;

            if (location != null)
            {
                // Each location shape fills different fields: a manual location sets only
                // ManualAddress; GPS sets ManualAddress and coordinates; geocoded sets Address
                // from LocationText and coordinates; geocoded with manual sets all of them.
                location.MatchVoid(
                    locationManual => { entry.ManualAddress = locationManual; },
                    locationGPS =>
                    {
                        entry.ManualAddress = locationGPS.ManualAddress;
                        entry.Latitude = locationGPS.Latitude;
                        entry.Longitude = locationGPS.Longitude;
                    },
                    locationGPSGeocoded =>
                    {
                        entry.Address = locationGPSGeocoded.LocationText;
                        entry.Longitude = locationGPSGeocoded.Longitude;
                        entry.Latitude = locationGPSGeocoded.Latitude;
                    },
                    locationGPSGeocodedWithManual =>
                    {
                        entry.ManualAddress = locationGPSGeocodedWithManual.ManualAddress;
                        entry.Address = locationGPSGeocodedWithManual.LocationText;
                        entry.Longitude = locationGPSGeocodedWithManual.Longitude;
                        entry.Latitude = locationGPSGeocodedWithManual.Latitude;
                    });
            }

            // The sort order comes from the event type's order hint for the configured country
            // code.
            entry.Order = LogbookEventType.ChangeDriver.GetEventOrderHint(_appConfigurationManager.CountryCode);
            entry.TimeStamp = now;
            entry.SyncStatus = SyncStatus.Unsynced;
            entry.Device = _deviceModel.DeviceID;

            return entry;
        }

        public virtual IList<LogbookPeriod> GetLogbookPeriodByStatus(params SyncStatus[] statuses)
        {
            return _databaseManager.GetLogbookPeriodsByStatus(statuses);
        }

        /// <summary>
        /// Looks up each distinct period id only once through GetLogbookPeriod and keys the result
        /// by the period object. If a lookup yields null, Dictionary.Add throws for the null key.
        /// </summary>
        public Dictionary<LogbookPeriod, List<LogbookEntry>> GroupEntriesByPeriod(List<LogbookEntry> entries)
        {
            var groupEntriesPeriodDictionary = new Dictionary<LogbookPeriod, List<LogbookEntry>>();
            var periodIdUniquenessDictionary = new Dictionary<string, LogbookPeriod>();
            foreach (var entry in entries)
            {
                if (periodIdUniquenessDictionary.ContainsKey(entry.Period))
                {
                    var logbookPeriod = periodIdUniquenessDictionary[entry.Period];
                    groupEntriesPeriodDictionary[logbookPeriod].Add(entry);
                }
                else
                {
                    var logbookPeriod = GetLogbookPeriod(entry.Period);
                    periodIdUniquenessDictionary.Add(entry.Period, logbookPeriod);
                    var foundEntries = new List<LogbookEntry>();
                    foundEntries.Add(entry);
                    groupEntriesPeriodDictionary.Add(logbookPeriod, foundEntries);
                }
            }
            return groupEntriesPeriodDictionary;
        }

        /// <summary>
        /// Returns the copy reread from the database, not the instance that was passed in.
        /// </summary>
        public LogbookEntry SaveLogbookEntry(LogbookEntry entry)
        {
            var id = _databaseManager.SaveItem(entry);
            return _databaseManager.GetItem<LogbookEntry>(id);
        }

        public LogbookEntry GetNextLogbookEntry(LogbookEntry entry, out DateTime currentDateTime)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }
            // Searches across all of CurrentDriverPeriods, not only the entry's own period; the
            // out time is read after the query.
            var nextEntry = _databaseManager.GetNextLogbookEntryInAllDriverPeriods(entry, CurrentDriverPeriods);
            currentDateTime = _timeManager.CurrentDateTime;
            return nextEntry;
        }

        /// <summary>
        /// An entry ends when the next entry in any driver period starts; an entry with no
        /// successor is ongoing and ends at now, or at the current time if now is omitted. A
        /// successor without a timestamp gives DateTime.MinValue.
        /// </summary>
        public DateTime GetEntryEndTime(LogbookEntry entry, DateTime? now = null)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }

            var nextEntry = _databaseManager.GetNextLogbookEntryInAllDriverPeriods(entry, CurrentDriverPeriods);
            if (nextEntry != null)
            {
                return nextEntry.EntryTimeStamp.GetValueOrDefault();
            }

            var currentDateTime = _timeManager.CurrentDateTime;
            if (now.HasValue)
            {
                currentDateTime = now.Value;
            }

            return currentDateTime;
        }

        /// <summary>
        /// Same rule as the overload above, but the successor is looked up in the given in-memory
        /// list, which GetRestDurationAfterRequiredSleeperBerth uses when simulating.
        /// </summary>
        public DateTime GetEntryEndTime(IList<LogbookEntry> entries, LogbookEntry entry, DateTime? now = null,
            bool sort = true)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }

            if (now == null)
            {
                now = _timeManager.CurrentDateTime;
            }

            var nextEntry = _commonFunctions.FindNextEntry(entries, entry, sort: sort);

            if (nextEntry != null)
            {
                return nextEntry.EntryTimeStamp.GetValueOrDefault();
            }

            return now.Value;
        }

        public bool IsCertifiedEntry(LogbookEntry entry, DateTime toCheckDate)
        {
            if (entry == null)
            {
                return false;
            }
            // Only toCheckDate is converted to local time; the entry's own timestamp is not
            // checked.
            var localTime = _timeManager.ToLocalDateTime(toCheckDate);
            return entry.EventType == LogbookEventType.CertifiedDay && localTime.IsMidnight();
        }

        public bool IsDayAlreadyCertified(List<LogbookEntry> entries, DateTime toCheckDate)
        {
            var found = FindDayCertifiedEntry(entries, toCheckDate);
            return found != null;
        }

        /// <summary>
        /// Matches a CertifiedDay entry whose local EntryTimeStamp equals the end of toCheckDate's
        /// day; toCheckDate itself is not converted. A null list gives null.
        /// </summary>
        public LogbookEntry FindDayCertifiedEntry(List<LogbookEntry> entries, DateTime toCheckDate)
        {
            LogbookEntry found = null;
            if (entries != null)
            {
                found = entries
                    .Find(t => _timeManager.ToLocalDateTime(t.EntryTimeStamp).GetValueOrDefault() ==
                               toCheckDate.EndOfDay() && t.EventType == LogbookEventType.CertifiedDay);
            }
            return found;
        }

        /// <summary>
        /// When the result contains a required sleeper berth, walks its entries from last to first.
        /// An entry ending after RequiredSleeperEndTime adds its full duration to the return value,
        /// and also to the out value if equivalence was met. Example: an entry from 10:00 to 12:00
        /// with the sleeper ending at 11:00 adds 7200 seconds, not 3600. Otherwise both values are
        /// 0.
        /// </summary>
        public double GetRestDurationAfterRequiredSleeperBerth(LastConsecutiveRestDurationResult lastConsecutiveRestDurationResult, out double restDurationAfterTaggedEquivalenceEntry, IList<LogbookEntry> entries = null, bool simulate = false)
        {
            var restDurationAfterRequiredSleeper = 0.0;
            restDurationAfterTaggedEquivalenceEntry = 0.0;

            if (lastConsecutiveRestDurationResult.ContainsRequiredSleeperBerth)
            {
                for (var i = lastConsecutiveRestDurationResult.Entries.Count - 1; i >= 0; i--)
                {
                    var entry = lastConsecutiveRestDurationResult.Entries[i];
                    // With simulate set, end times come from the supplied list instead of the
                    // database.
                    var entryEndTime = !simulate ? GetEntryEndTime(entry) : GetEntryEndTime(entries, entry);

                    if (entryEndTime > lastConsecutiveRestDurationResult.RequiredSleeperEndTime)
                    {
                        if (lastConsecutiveRestDurationResult.HasMetEquivalence)
                        {
                            restDurationAfterTaggedEquivalenceEntry += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, entryEndTime);
                        }
                        restDurationAfterRequiredSleeper += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, entryEndTime);
                    }
                    else if (entry.Id != lastConsecutiveRestDurationResult.SleeperEndtimeEntryModel.Id)
                    {
                        // Earlier entries, except the one that ends the sleeper, are added to the
                        // argument object itself, so repeated calls on the same object keep adding
                        // to it.
                        lastConsecutiveRestDurationResult.RestDurationBeforeRequiredSleeper += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, entryEndTime);
                    }
                }
            }

            return restDurationAfterRequiredSleeper;
        }

        public void Reset()
        {
            lock (_entriesLock)
            {
                // Clear empties the existing list objects, so anyone holding them sees them
                // emptied, whereas the rolling lists are replaced and old references keep their
                // contents.
                PeriodEntryList.Clear();
                DayEntries.Clear();
                CurrentEntry = null;
                LastStartWorkDayEntry = null;
                LastValidEntry = null;
                CurrentDriverPeriods = null;
                // Clearing CurrentPeriod makes reload messages a no-op until a new period is set.
                CurrentPeriod = null;
                RollingPeriodEntryList = new List<LogbookEntryWrapper>();
                _oldPeriodEntriesList = new List<LogbookEntryWrapper>();
            }
        }

        /// <summary>
        /// Unlike Reset, this keeps CurrentPeriod, CurrentEntry and the driver periods, so a later
        /// reload can rebuild the lists.
        /// </summary>
        public void ResetPeriodData()
        {
            lock (_entriesLock)
            {
                PeriodEntryList.Clear();
                DayEntries.Clear();
                RollingPeriodEntryList = new List<LogbookEntryWrapper>();
                _oldPeriodEntriesList = new List<LogbookEntryWrapper>();
            }
        }

        #endregion
    }
}
