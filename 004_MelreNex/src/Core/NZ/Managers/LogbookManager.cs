/*
 * Keeps a driver's logbook periods and entries in the local database, derives totals, time windows
 * and day views from entry lists, and forwards a few calls to the web service client. Save paths
 * create or change a period or entry, mark it SyncStatus.Pending, stamp it with the device id and
 * set its order hint from the event type and configured country code before persisting. Several of
 * them then read the record back by Id, so callers receive the stored copy. View helpers take
 * wrapper lists with start and end times, clip them to day windows and drop tag, filter and
 * certified snapshot entries. Rule helpers such as the driving window and ten-hour equivalence
 * rest work in seconds. FinalisePeriod ties these together: it totals an entire period's entries,
 * then saves the period, the entries and an optional snapshot, optionally inside one PleaseDo
 * block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Driver.Core;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Http;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Converters;
using MelreNex.Core.Shared.Utils.Interfaces;
using Driver.Core.Location;
using UpdateEntryEventArgs = MelreNex.Core.Shared.Managers.LogbookManager.UpdateEntryEventArgs;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// Implementation of ILogbookManager whose only state is the readonly collaborators passed to
    /// the constructor, so nothing carries over from one call to the next.
    /// </summary>
    public class LogbookManager : ILogbookManager
    {
        /// <summary>
        /// Web service client, used only by the driver login check, snapshot request and remote
        /// period, entry and violation fetches at the end of the class.
        /// </summary>
        readonly IWebServiceManager _clientMan;
        readonly ICommonFunctions _commonFunctions;
        /// <summary>
        /// Supplies the current time stamped on saved entries and modified periods, plus the local
        /// and universal conversions used by the previous-day search and the entry limit
        /// calculations.
        /// </summary>
        readonly ITimeManager _timeManager;
        /// <summary>
        /// Used to read periods and entries back by Id after saving, and to work out an entry's end
        /// time and end odometer, which are not stored on the entry itself.
        /// </summary>
        readonly ILogbookEntryManager _logbookEntryManager;
        /// <summary>
        /// Saves periods and entries and reads entries by period or by day; the other persistence
        /// calls in this class go to GARROTODriverDatabase directly.
        /// </summary>
        readonly IDatabaseManager _databaseManager;
        /// <summary>
        /// Its CountryCode feeds GetEventOrderHint wherever an entry's Order is set.
        /// </summary>
        readonly IAppConfigurationManager _appConfigurationManager;
        private readonly ILogger _logger;
        /// <summary>
        /// DeviceID is written as the Device field of periods and entries created or saved here.
        /// </summary>
        private readonly IDeviceModel _deviceModel;

        /// <summary>
        /// Stores each collaborator as given, with no null checks, so a null one fails only when a
        /// method first uses it.
        /// </summary>
        public LogbookManager(IWebServiceManager clientMan,
                              ICommonFunctions commonFunctions,
                              ITimeManager timerManager,
                              ILogbookEntryManager logbookEntryManager,
                              IDatabaseManager databaseManager,
                              IAppConfigurationManager appConfigurationManager,
                              ILogger logger,
                              IDeviceModel deviceModel)
        {
            _clientMan = clientMan;
            _commonFunctions = commonFunctions;
            _timeManager = timerManager;
            _logbookEntryManager = logbookEntryManager;
            _databaseManager = databaseManager;
            _appConfigurationManager = appConfigurationManager;
            _logger = logger;
            _deviceModel = deviceModel;
        }

        /// <summary>
        /// Passes straight through to GARROTODriverDatabase and returns every period id it holds
        /// for the driver.
        /// </summary>
        public IList<string> GetLogbookPeriodsIdByDriverId(long driverId)
        {
            return GARROTODriverDatabase.GetLogbookPeriodsIdByDriverId(driverId);
        }

        /// <summary>
        /// The generic read is typed to the concrete LogbookPeriod and handed back through the
        /// interface.
        /// </summary>
        public ILogbookPeriod GetActiveLogbookPeriodByDriverId(long driverId)
        {
            return GARROTODriverDatabase.GetActiveLogbookPeriodByDriverId<LogbookPeriod>(driverId);
        }

        public LogbookEntry GetFirstLogbookStateChangeEntry(List<string> driverPeriods)
        {
            return GARROTODriverDatabase.GetFirstLogbookStateChangeEntry(driverPeriods);
        }

        public IEnumerable<ILogbookPeriod> GetLogbookPeriods()
        {
            // Returns every stored period, for all drivers and in any state.
            return GARROTODriverDatabase.GetAllItems<LogbookPeriod>();
        }

        public ILogbookPeriod GetLogbookPeriod(DateTime startDate, long driverId)
        {
            // Matches the exact start date together with the driver; a period starting at another
            // time on the same day is not returned.
            return GARROTODriverDatabase.GetLogbookPeriodByStartDateAndDriverId<LogbookPeriod>(startDate, driverId);
        }

        public ILogbookPeriod SaveLogbookPeriod(DateTime startDate, long driverId)
        {
            // Start, created and modified stamps all take startDate rather than the current time,
            // so a back-dated period, such as the one CreateManualEntriesForPreviousWorkDays makes
            // from the first imported start, carries that date throughout.
            LogbookPeriod period = new LogbookPeriod
            {
                StartDate = startDate,
                Driver = driverId,
                SyncStatus = SyncStatus.Pending,
                CreatedTimeStamp = startDate,
                ModifiedTimeStamp = startDate,
                Device = _deviceModel.DeviceID
            };

            _databaseManager.SaveItem(period);

            // The period is read back by its Id after saving, so the returned object is the stored
            // copy rather than the instance built above.
            period = _logbookEntryManager.GetLogbookPeriod(period.Id);
            return period;
        }

        public ILogbookPeriod UpdateLogbookPeriod(LogbookPeriod period, bool updateSyncStatus = true)
        {
            // ModifiedTimeStamp is refreshed even when updateSyncStatus is false;
            // CloseOldLogbookPeriod relies on that flag to leave SyncStatus as it was.
            period.ModifiedTimeStamp = _timeManager.CurrentDateTime;

            if (updateSyncStatus)
            {
                period.SyncStatus = SyncStatus.Pending;
            }

            _databaseManager.SaveItem(period);

            // Returns a fresh read by Id, not the object passed in, so callers should keep using
            // the returned period.
            period = _logbookEntryManager.GetLogbookPeriod(period.Id);
            return period;
        }

        public DateTime GetDateTimeOfFirstWorkInLogbookPeriod(LogbookPeriod period)
        {
            // A null FirstStartWork becomes DateTime.MinValue before the ValidDate check; when it
            // fails, StartDate is used instead, and a null StartDate likewise yields
            // DateTime.MinValue.
            if (!_commonFunctions.ValidDate(period.FirstStartWork.GetValueOrDefault()))
            {
                return period.StartDate.GetValueOrDefault();
            }

            return period.FirstStartWork.GetValueOrDefault();
        }

        /// <summary>
        /// Gives the period's wrappers whose StartTime lies in the inclusive range from startDate
        /// to endDate, minus tags, filters, removed entries and superseded revisions, ordered by
        /// start then OrderHint. A null period gives an empty list.
        /// </summary>
        public IList<LogbookEntryWrapper> GetLogbookEntriesByPeriodAndDateRange(
            LogbookPeriod period,
            DateTime startDate,
            DateTime endDate,
            bool ascending,
            bool includeStartWorkDay,
            bool checkEndTime = false)
        {
            if (period != null)
            {
                // Every stored entry of the period is converted with the NZ country code before
                // filtering, so the cost grows with the period's size, not with the requested
                // range.
                var entries = LogbookEntryConverter.Convert(
                    _databaseManager.GetLogbookEntriesByPeriod(period.Id),
                    _logbookEntryManager,
                    _commonFunctions,
                    CountryCode.NZ);

                var logbookEntries = new List<LogbookEntryWrapper>();

                // includeStartWorkDay only decides whether WorkDayStart entries survive; both
                // branches use the same range and the same exclusions.
                if (includeStartWorkDay)
                {
                    // The range test uses StartTime alone, so an entry that began before startDate
                    // and runs into the range is left out. OrderHint breaks ties between entries
                    // with equal start times.
                    logbookEntries = entries.Where(i => i.PeriodId == period.Id &&
                                                   i.StartTime >= startDate &&
                                                   i.StartTime <= endDate &&
                                                   i.EventType != LogbookEventType.Tag &&
                                                   i.EventType != LogbookEventType.Filter &&
                                                   i.DepotStatus != LogbookEntryDepotStatus.Removed &&
                                                                   i.RevisionSupersededTimeStamp == null)
                        .OrderBy(t => t.StartTime)
                        .ThenBy(t => t.OrderHint)
                        .ToList();
                }
                else
                {
                    logbookEntries = entries.Where(i => i.PeriodId == period.Id &&
                                                 i.EventType != LogbookEventType.WorkDayStart &&
                                                 i.StartTime >= startDate &&
                                                 i.StartTime <= endDate &&
                                                 i.EventType != LogbookEventType.Tag &&
                                                 i.EventType != LogbookEventType.Filter &&
                                                 i.DepotStatus != LogbookEntryDepotStatus.Removed &&
                                                 i.RevisionSupersededTimeStamp == null)
                    .OrderBy(t => t.StartTime)
                    .ThenBy(t => t.OrderHint)
                    .ToList();
                }

                // Descending order comes from reversing the ascending list, so entries with the
                // same start time also come out in reverse OrderHint order.
                if (!ascending)
                {
                    return Enumerable.Reverse(logbookEntries).ToList();
                }
                else
                {
                    return logbookEntries;
                }
            }
            else
            {
                return new List<LogbookEntryWrapper>();
            }
        }

        /// <summary>
        /// Being virtual, it can be overridden; a null period gives an empty list, and the database
        /// result is copied into a new List in either order.
        /// </summary>
        public virtual List<LogbookEntry> GetRemovedLogbookEntriesForPeriod(LogbookPeriod period, bool ascending)
        {
            if (period != null)
            {
                return new List<LogbookEntry>(GARROTODriverDatabase.GetRemovedLogbookEntriesForPeriod(period.Id, ascending));
            }
            else
            {
                return new List<LogbookEntry>();
            }
        }

        public List<LogbookEntry> GetRemovedLogbookEntries(bool ascending)
        {
            // Removed entries of all periods, copied into a new List.
            return new List<LogbookEntry>(GARROTODriverDatabase.GetRemovedLogbookEntries(ascending));
        }

        public IList<LogbookEntry> GetWorkDayLogbookEntries(LogbookPeriod period)
        {
            // The period's latest start-work entry comes from GARROTODriverDatabase; without one
            // the method returns an empty list.
            LogbookEntry lastStartWorkDay = GetLastWorkDayStartWork(period);

            IList<LogbookEntry> entries = new List<LogbookEntry>();
            if (lastStartWorkDay != null)
            {
                // Returns the period's entries from that start's EntryTimeStamp onward; a start
                // entry without a timestamp makes .Value throw InvalidOperationException.
                entries = GARROTODriverDatabase.GetLogbookEntriesByPeriodAndStartDate(period.Id, lastStartWorkDay.EntryTimeStamp.Value);
            }

            return entries;
        }

        /// <summary>
        /// Walks back from the last entry, collecting each one until a WorkDayStart has been
        /// collected, then restores chronological order. Example: [A, WorkDayStart, B, C] gives
        /// [WorkDayStart, B, C]. With no WorkDayStart the whole list comes back, and an empty list
        /// gives an empty list. The input must be oldest first for the result to be the latest work
        /// day.
        /// </summary>
        public IList<LogbookEntry> GetWorkDayLogbookEntriesFromPeriodEntries(IList<LogbookEntry> entries)
        {
            IList<LogbookEntry> entriesToReturn = new List<LogbookEntry>();

            LogbookEntry entry = null;

            int counter = entries.Count;
            bool startWorkDayEventTypeFound = false;
            while (counter > 0 && !startWorkDayEventTypeFound)
            {
                entry = entries[--counter];

                if (entry.EventType == LogbookEventType.WorkDayStart)
                {
                    startWorkDayEventTypeFound = true;
                }

                entriesToReturn.Add(entry);
            }

            // entriesToReturn is typed as IList, so this Reverse is the LINQ extension and returns
            // a new sequence that ToList materialises.
            return entriesToReturn.Reverse().ToList();
        }

        /// <summary>
        /// All durations are seconds. Example with driving time left: due 18:00, sleeper 1800, no
        /// equivalence, now 17:00 gives a new due time of 18:30 and a window of 18:31 minus 17:00,
        /// 5460 seconds. With equivalence 3600 as well, the sleeper is dropped, the due time
        /// becomes 17:00 and the window is 60 seconds.
        /// </summary>
        public Double GetDrivingWindowLeft(LogbookRuleModel rule,
                                                  DateTime currentTime,
                                                  Double drivingTimeLeft,
                                                  DateTime workDayLimitDueTime,
                                                  out DateTime newWorkDayLimitDuetime,
                                                  Double tenHourEquivalenceduration = 0,
                                                  Double sleeperBerthDuration = 0,
                                                  bool syncToDrivingTimeLeft = true)
        {
            // When driving time is used up the window is 0, and the out due time is shifted before
            // the sleeper value is cleared, so here both durations apply to it.
            if (syncToDrivingTimeLeft && drivingTimeLeft <= 0)
            {
                newWorkDayLimitDuetime = workDayLimitDueTime.AddSeconds(sleeperBerthDuration).AddSeconds(-tenHourEquivalenceduration);
                return 0;
            }

            // If tenHourEquivalenceduration is more than 0 we need to discard sleeperBerthDuration because it's already included in tenHourEquivalenceduration
            if (tenHourEquivalenceduration > 0)
            {
                sleeperBerthDuration = 0;
            }

            // Extend the work day limit due time since there's a met equivalence or sleeper berth rest
            // and check if the driving window is now still valid
            // Sync the this with the driving time left
            newWorkDayLimitDuetime = workDayLimitDueTime.AddSeconds(sleeperBerthDuration).AddSeconds(-tenHourEquivalenceduration);
            // 60 seconds are added to the due time before subtracting now, so at exactly the due
            // time the window is 60 seconds and it reaches 0 one minute later.
            TimeSpan drivingWindow = newWorkDayLimitDuetime.AddSeconds(60).Subtract(currentTime);

            // A due time already more than a minute in the past is clamped to 0, never returned as
            // a negative window.
            if (drivingWindow.TotalSeconds < 0)
            {
                return 0;
            }

            return drivingWindow.TotalSeconds;

        }

        //get the end time of the rest entry in the work day to reset the driving clock(DTL/DMSP/DTWSP/DMWSP)
        public DateTime? GetStarteOfDayTime(IList<LogbookEntry> entries)
        {
            //walk entries from bottom to top
            for (int i = entries.Count - 1; i >= 0; i--)
            {
                var entry = entries[i];

                // A WorkDayStart qualifies only when it is not flagged MET_EQUIV_STARTWORKDAY,
                // while any entry flagged MET_EQUIV qualifies whatever its type, including such a
                // flagged WorkDayStart. The latest qualifying entry's end time is returned; an
                // empty list or no match gives null.
                if (entry.EventType == LogbookEventType.WorkDayStart &&
                    !_commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV_STARTWORKDAY"))
                {
                    return _logbookEntryManager.GetEntryEndTime(entry);
                }

                if (_commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV"))
                {
                    return _logbookEntryManager.GetEntryEndTime(entry);
                }
            }

            return null;
        }

        /// <summary>
        /// Starts at midnight seven days before endDateTime's date and clips the entries day by day
        /// while the day start is before endDateTime. Example: endDateTime on the 10th at 14:00
        /// gives windows starting on the 3rd through the 10th, eight days, the last running to
        /// midnight of the 11th rather than stopping at 14:00.
        /// </summary>
        public List<LogbookEntryWrapper> GetFilteredDayEntriesForSnapShot(List<LogbookEntryWrapper> entriesToFilter, DateTime endDateTime)
        {
            List<LogbookEntryWrapper> entries = new List<LogbookEntryWrapper>();
            DateTime endDayListToManageDateTime = new DateTime(endDateTime.Year, endDateTime.Month, endDateTime.Day, 0, 0, 0).AddDays(-7);

            DateTime dayListStartDate = new DateTime(endDayListToManageDateTime.Year,
                                                     endDayListToManageDateTime.Month,
                                                     endDayListToManageDateTime.Day, 0, 0, 0);

            DateTime dateListEndDate = new DateTime(endDayListToManageDateTime.Year,
                                                endDayListToManageDateTime.Month,
                                                endDayListToManageDateTime.Day, 0, 0, 0).AddDays(1);

            //get entries for the last 7 days
            while (dayListStartDate < endDateTime)
            {
                // Each day is clipped separately, so an entry spanning midnight contributes one
                // piece to each day it touches.
                entries.AddRange(GetFilteredDayEntriesForView(entriesToFilter, dayListStartDate, dateListEndDate));
                dayListStartDate = dayListStartDate.AddDays(1);
                dateListEndDate = dateListEndDate.AddDays(1);
            }

            //selectively remove entries
            entries.RemoveAll(
                delegate(LogbookEntryWrapper t)
                {
                    // Anything that is not work, rest, WorkDayFinish or InProgress is dropped
                    // after clipping.
                    return !t.EventType.IsWork() && !t.EventType.IsRest() &&
                           t.EventType != LogbookEventType.WorkDayFinish && t.EventType != LogbookEventType.InProgress;
                }
            );

            return entries;
        }


        /// <summary>
        /// Single-day version of the snapshot filter: the window runs from midnight of dayDateTime
        /// to EndOfDay of that date, and the same event types are kept.
        /// </summary>
        public List<LogbookEntryWrapper> GetFilteredDayEntriesForDaySnapShot(List<LogbookEntryWrapper> entriesToFilter, DateTime dayDateTime)
        {
            List<LogbookEntryWrapper> entries = new List<LogbookEntryWrapper>();
            var dayToManageDateTime = new DateTime(dayDateTime.Year, dayDateTime.Month, dayDateTime.Day, 0, 0, 0);

            DateTime dayListStartDate = new DateTime(dayToManageDateTime.Year,
                                                     dayToManageDateTime.Month,
                                                     dayToManageDateTime.Day, 0, 0, 0);

            var dateListEndDate = dayToManageDateTime.EndOfDay();

            //get entries for the selected day
            entries.AddRange(GetFilteredDayEntriesForView(entriesToFilter, dayListStartDate, dateListEndDate));

            //selectively remove entries
            entries.RemoveAll(
                delegate(LogbookEntryWrapper t)
                {
                    return !t.EventType.IsWork() && !t.EventType.IsRest() &&
                           t.EventType != LogbookEventType.WorkDayFinish && t.EventType != LogbookEventType.InProgress;
                }
            );

            return entries;
        }

        /// <summary>
        /// Loads the day's entries across all of the driver's periods and keeps those that start on
        /// the date, end on it, or start before and end after it. Example for the 5th: an entry
        /// from the 4th at 22:00 to the 6th at 01:00 passes the third test. Dates are compared as
        /// stored, with no local conversion, and a missing time counts as DateTime.MinValue.
        /// </summary>
        public List<LogbookEntryWrapper> GetFilteredDayEntriesForViewByDate(DateTime date, long? driverDepodId)
        {
            var logsPeriods = _databaseManager.GetLogbookPeriodsByDriverId(driverDepodId);
            // Period ids are gathered first so the day query covers every period of the driver,
            // not only the active one.
            var LogPeriodIDs = logsPeriods.Select(period => period.Id).ToList();

            var entriesToReturn =
                LogbookEntryConverter.Convert(_databaseManager.GetLogbookEntriesByDay(date, LogPeriodIDs)).Where(
                    t => t.EndTime.GetValueOrDefault().Date == date.Date ||
                         t.StartTime.GetValueOrDefault().Date == date.Date ||
                         (t.EndTime.GetValueOrDefault().Date > date.Date && t.StartTime.GetValueOrDefault().Date < date.Date)).ToList();

            return entriesToReturn;
        }

        /// <summary>
        /// Clips each wrapper to the window from dayListStartDate to dayListEndDate. Entries wholly
        /// inside are returned as the same object; entries crossing a boundary are replaced by a
        /// copy with that side moved to the boundary, so the caller's wrappers are not changed.
        /// Overlap is inclusive at both ends, and a missing time counts as DateTime.MinValue, so an
        /// entry without EndTime falls outside ordinary windows.
        /// </summary>
        public List<LogbookEntryWrapper> GetFilteredDayEntriesForView(List<LogbookEntryWrapper> entriesToFilter, DateTime dayListStartDate, DateTime dayListEndDate, bool toLocalTime = true)
        {
            var entriesToReturn = new List<LogbookEntryWrapper>();

            foreach (var originalEntry in entriesToFilter)
            {
                var endTime = originalEntry.EndTime.GetValueOrDefault();
                var startTime = originalEntry.StartTime.GetValueOrDefault();

                if (endTime >= dayListStartDate && startTime <= dayListEndDate)
                {
                    //if the start time of the entry is less than the start time of the list then the entry
                    //should start at the time of the list start date
                    if (startTime < dayListStartDate)
                    {
                        // The copy, not the original, receives the clipped times.
                        LogbookEntryWrapper copyOfEntry = _commonFunctions.CopyLogbookWrapper(originalEntry, false);

                        copyOfEntry.StartTime = dayListStartDate;

                        //if the end time is also greater than the list end time then the entry end time should be the 
                        //the same in the list end time
                        if (endTime > dayListEndDate)
                        {
                            copyOfEntry.EndTime = dayListEndDate;
                        }

                        // An entry ending exactly at the window start clips to zero length and is
                        // dropped here; only this branch checks duration.
                        if (_commonFunctions.GetDurationInSeconds(copyOfEntry.StartTime, copyOfEntry.EndTime) > 0)
                        {
                            entriesToReturn.Add(copyOfEntry);
                        }

                    }
                    else if (endTime > dayListEndDate)
                    {
                        // The entry starts inside the window but runs past its end, so the copy is
                        // cut there. Example: window 00:00 to next 00:00, entry 22:00 to 02:00
                        // next day becomes 22:00 to 00:00.
                        LogbookEntryWrapper copyOfEntry = _commonFunctions.CopyLogbookWrapper(originalEntry, false);
                        copyOfEntry.EndTime = dayListEndDate;

                        if (startTime < dayListStartDate)
                        {
                            copyOfEntry.StartTime = dayListStartDate;
                        }

                        entriesToReturn.Add(copyOfEntry);
                    }
                    else
                    {
                        // Fully inside the window: the original wrapper is added without copying.
                        entriesToReturn.Add(originalEntry);
                    }
                }
            }

            // Tag, filter and certified snapshot entries are removed after clipping, and the
            // result is ordered by start time.
            return GetFilteredEntriesForTimeLines(entriesToReturn).OrderBy(t => t.StartTime).ToList();
        }

        public List<LogbookEntryWrapper> GetFilteredEntriesForTimeLines(IList<LogbookEntryWrapper> entries)
        {
            // Drops entries whose TAG or FILTER attribute reads true, or whose SNAPSHOT_TYPE is
            // exactly Certified; string Equals here is ordinal and case-sensitive.
            return entries.Where(e => !_commonFunctions.GetAttributeValueAsBool(e.Attributes, "TAG") &&
                                             !_commonFunctions.GetAttributeValueAsBool(e.Attributes, "FILTER") &&
                                      !_commonFunctions.GetAttributeValue(e.Attributes, "SNAPSHOT_TYPE").Equals("Certified")).ToList();
        }

        /// <summary>
        /// Returns the latest entry flagged MET_EQUIV_STARTWORKDAY, scanning from the end whatever
        /// its event type; null when the list is empty or nothing is flagged.
        /// </summary>
        public LogbookEntry GetLastStartWorkDayEntryForEquivalence(IList<LogbookEntry> entries)
        {
            for (int i = entries.Count - 1; i >= 0; i--)
            {
                var entry = entries[i];

                if (_commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV_STARTWORKDAY"))
                {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// Sums seconds of rest toward a ten-hour equivalence, counting only results inside the
        /// equivalence window unless isTenHourEquivalenceReset is set. For each result the first
        /// matching rule below wins. 28800 seconds is 8 hours and 36000 is 10 hours. A null
        /// startDateTime returns 0 at once. Example: a 3600-second sleeper-only rest ending after
        /// the start, plus a rest that is not sleeper-only, has met equivalence and has 1800
        /// seconds after its tagged entry, gives 5400.
        /// </summary>
        public Double GetTenHourEquivalenceRestDuration(IList<LastConsecutiveRestDurationResult> lastConsecutiveRestDurationEntries, DateTime? startDateTime, bool isTenHourEquivalenceReset = false)
        {
            Double durationToReturn = 0;

            if (!startDateTime.HasValue)
            {
                return durationToReturn;
            }

            foreach (var lastConsecutiveEntry in lastConsecutiveRestDurationEntries)
            {
                // With the reset flag every result is considered, whether or not it falls inside
                // the equivalence window.
                if (lastConsecutiveEntry.IsInsideEquivalenceWindow || isTenHourEquivalenceReset)
                {
                    // A sleeper-only rest under 8 hours that ends after the start counts in full.
                    if (lastConsecutiveEntry.IsSleeperOnly && lastConsecutiveEntry.Duration < 28800 &&
                        lastConsecutiveEntry.EndTime > startDateTime)
                    {
                        durationToReturn += lastConsecutiveEntry.Duration;
                        continue;
                    }

                    // Once equivalence has been met, only the rest after the tagged equivalence
                    // entry counts, and the later checks are skipped.
                    if (lastConsecutiveEntry.HasMetEquivalence && lastConsecutiveEntry.RestDurationAfterTaggedEquivalenceEntry > 0)
                    {
                        durationToReturn += lastConsecutiveEntry.RestDurationAfterTaggedEquivalenceEntry;
                    }
                    else
                    {
                        // A continuous sleeper stretch under 8 hours whose required sleeper end
                        // falls after the start counts only that sleeper time.
                        if (lastConsecutiveEntry.ContinuousSleeperDuration < 28800 &&
                            lastConsecutiveEntry.RequiredSleeperEndTime > startDateTime)
                        {
                            durationToReturn += lastConsecutiveEntry.ContinuousSleeperDuration;
                            continue;
                        }


                        if (lastConsecutiveEntry.ContainsRequiredSleeperBerth)
                        {
                            // A rest containing the required sleeper berth, under 10 hours and
                            // ending after the start, counts the rest after the sleeper, plus the
                            // rest before it when the whole rest also began after the start.
                            if (lastConsecutiveEntry.EndTime > startDateTime && lastConsecutiveEntry.Duration < 36000)
                            {
                                durationToReturn += lastConsecutiveEntry.RestDurationAfterRequiredSleeper;

                                if (lastConsecutiveEntry.StartTime > startDateTime)
                                {
                                    durationToReturn += lastConsecutiveEntry.RestDurationBeforeRequiredSleeper;
                                }

                                continue;
                            }
                        }

                        // Otherwise, a rest that is not sleeper-only, under 10 hours and ending
                        // after the start counts in full; longer rests add nothing.
                        if (!lastConsecutiveEntry.IsSleeperOnly && lastConsecutiveEntry.Duration < 36000 &&
                            lastConsecutiveEntry.EndTime > startDateTime)
                        {
                            durationToReturn += lastConsecutiveEntry.Duration;
                        }
                    }
                }
            }

            return durationToReturn;

        }

        /// <summary>
        /// Walks back from the last entry collecting entries until a personal conveyance,
        /// start-work or finish entry whose REST_STATUS is exactly VALID is reached. Example:
        /// [WorkDayFinish, StartWork marked VALID, Drive, Rest] gives [StartWork, Drive, Rest]. A
        /// stopping StartWork is kept, but a stopping personal conveyance or finish is not. Without
        /// a valid rest the whole list, less the excluded entries, comes back in chronological
        /// order.
        /// </summary>
        public IList<LogbookEntry> GetWorkDayLogbookEntriesAfterLastValidRest(IList<LogbookEntry> entries, bool includeInvalidRest = false)
        {
            IList<LogbookEntry> entriesToReturn = new List<LogbookEntry>();

            LogbookEntry entry = null;

            int counter = entries.Count;
            bool validRestFound = false;
            while (counter > 0 && !validRestFound)
            {
                entry = entries[--counter];

                // Start-work entries whose TAG attribute is exactly TRUE are skipped outright and
                // never end the walk.
                if (entry.EventType == LogbookEventType.StartWork &&
                                            _commonFunctions.GetAttributeValue(entry.Attributes, "TAG").Equals("TRUE"))
                {
                    continue;
                }

                if (entry.EventType == LogbookEventType.PersonalConveyance ||
                    entry.EventType == LogbookEventType.StartWork ||
                    entry.EventType == LogbookEventType.WorkDayFinish)
                {
                    if (_commonFunctions.GetAttributeValue(entry.Attributes, "REST_STATUS").Equals("VALID"))
                    {
                        validRestFound = true;
                    }
                    else
                    {
                        // Personal conveyance and finish entries without a valid rest status are
                        // kept only when includeInvalidRest is set; start-work entries are kept by
                        // the check below either way.
                        if (includeInvalidRest && entry.EventType != LogbookEventType.StartWork)
                        {
                            entriesToReturn.Add(entry);
                        }
                    }

                    if (entry.EventType == LogbookEventType.StartWork)
                    {
                        entriesToReturn.Add(entry);
                    }
                }
                else
                {
                    entriesToReturn.Add(entry);
                }
            }

            return entriesToReturn.Reverse().ToList();
        }

        public LogbookEntry GetLastWorkDayFinishWork(LogbookPeriod period)
        {
            // Latest finish-work entry of the period, as found by GARROTODriverDatabase.
            return GARROTODriverDatabase.GetLastLogbookFinishWorkByPeriod(period.Id);
        }

        public LogbookEntry GetLastRestEntryBeforeFinishWork(LogbookPeriod period, IList<LogbookEntry> entries, LogbookEntry finishWorkEntry)
        {
            // The list is cast to List, so callers must pass a List. The latest qualifying rest
            // at or before the finish entry is returned.
            var restEntries = ((List<LogbookEntry>)entries).FindAll(i => i.Period == period.Id
                                                                    && i.EntryTimeStamp <= finishWorkEntry.EntryTimeStamp
                                                                    && ((i.EventType == LogbookEventType.Rest) || (i.EventType == LogbookEventType.PersonalConveyance)))
                .OrderByDescending(i => i.EntryTimeStamp)
                .ThenByDescending(i => i.Order)
                .ToList();

            LogbookEntry lastValidRestEntry = null;
            // The first element is the latest rest or personal conveyance entry in the period at
            // or before the finish, with ties on timestamp going to the higher Order; null when
            // there is none.
            if (restEntries.Count > 0)
            {
                lastValidRestEntry = restEntries[0];
            }

            return lastValidRestEntry;
        }

        public LogbookEntry GetLastWorkDayStartWork(LogbookPeriod period)
        {
            // Latest start-work entry of the period, as found by GARROTODriverDatabase;
            // GetWorkDayLogbookEntries builds on it.
            return GARROTODriverDatabase.GetLastLogbookStartWorkByPeriod(period.Id);
        }

        public LogbookEntry GetFirstWorkDayStartWork(IList<LogbookEntry> entries)
        {
            // Only WorkDayStart entries are gathered; the cast means a non-List IList throws
            // InvalidCastException.
            var startWorkEntriesQuery = ((List<LogbookEntry>)entries).FindAll(i => i.EventType == LogbookEventType.WorkDayStart);

            // The entry returned is the first one after the shared Sorted helper orders them; with
            // no WorkDayStart the result is null.
            var startWorkEntries = _commonFunctions.Sorted(startWorkEntriesQuery);

            LogbookEntry startWorkEntry = null;
            if (startWorkEntries.Count > 0)
            {
                startWorkEntry = startWorkEntries[0];
            }

            return startWorkEntry;
        }

        public void DeleteLogbookEntry(LogbookEntry entry)
        {
            // Deletes by Id only; the entry's notes are not touched here.
            GARROTODriverDatabase.DeleteItem<LogbookEntry>(entry.Id);
        }

        public void DeleteLogbookEntriesAll()
        {
            // Clears every row of entries, notes and periods for all drivers, in three separate
            // calls with entries and notes going before periods.
            GARROTODriverDatabase.DeleteAllRows<LogbookEntry>();
            GARROTODriverDatabase.DeleteAllRows<LogbookNote>();
            GARROTODriverDatabase.DeleteAllRows<LogbookPeriod>();
        }

        public LogbookEntry SaveLogbookLoginLogoutEntry(LogbookPeriod period, LogbookEventType eventType, DateTime? startTime)
        {
            // A System entry with DepotStatus Ignore, empty address text and zero coordinates.
            // EntryTimeStamp is the given event time while TimeStamp records when it was written.
            // FinaliseLogbookEntries later promotes Ignore entries to Final.
            var newEntry = new LogbookEntry
            {
                Period = period.Id,
                EventType = eventType,
                EntryType = LogbookEntryType.System,
                DepotStatus = LogbookEntryDepotStatus.Ignore,
                EntryTimeStamp = startTime,
                Address = "",
                ManualAddress = "",
                Longitude = 0,
                Latitude = 0,
                Order = eventType.GetEventOrderHint(_appConfigurationManager.CountryCode),
                TimeStamp = _timeManager.CurrentDateTime,
                SyncStatus = SyncStatus.Pending,
                Device = _deviceModel.DeviceID
            };

            newEntry = _databaseManager.SaveLogbookEntry(newEntry);
            return newEntry;
        }

        public LogbookEntry SaveLogbookEntry(LogbookEntry entry)
        {
            // Null or empty address fields become empty strings and missing coordinates become 0,
            // so the stored entry has no null location values.
            entry.Address = string.IsNullOrEmpty(entry.Address) ? "" : entry.Address;
            entry.ManualAddress = string.IsNullOrEmpty(entry.ManualAddress) ? "" : entry.ManualAddress;
            entry.Longitude = entry.Longitude.HasValue ? entry.Longitude : 0;
            entry.Latitude = entry.Latitude.HasValue ? entry.Latitude : 0;
            // Time, sync status, device and order hint are overwritten whatever the caller set,
            // and the entry returned by the database manager replaces the argument.
            entry.TimeStamp = _timeManager.CurrentDateTime;
            entry.SyncStatus = SyncStatus.Pending;
            entry.Device = _deviceModel.DeviceID;
            entry.Order = entry.EventType.GetEventOrderHint(_appConfigurationManager.CountryCode);

            entry = _databaseManager.SaveLogbookEntry(entry);
            return entry;
        }

        [Obsolete]
        public LogbookEntry SaveLogbookEntry(LogbookPeriod period,
                                            LogbookEventType eventType,
                                            LogbookEntryType entryType,
                                            LogbookEntryDepotStatus depotStatus,
                                            DateTime? startTime,
                                            double? odo,
                                            string rego,
                                            string detailText,
                                            DeviceLocation location = null,
                                            RevisionType revisionType = RevisionType.None,
                                            OdometerReadingSourceEnum odometerReadingSource = OdometerReadingSourceEnum.CreatedFromApp)
        {
            // Starts from CreateDefaultEntry and goes through SaveAndUpdateLogbookEntry, so
            // location and detail text are handled by UpdateEntryLocation and
            // UpdateEntryAttributes. detailText is stored in Attributes first and rewritten there
            // when it is a violation code or VALID.
            var newEntry = CreateDefaultEntry();

            newEntry.Period = period.Id;
            newEntry.EventType = eventType;
            newEntry.EntryType = entryType;
            newEntry.DepotStatus = depotStatus;
            newEntry.EntryTimeStamp = startTime;
            newEntry.Odo = odo;
            newEntry.VehicleRego = rego;
            newEntry.Attributes = detailText;
            newEntry.RevisionType = revisionType;
            newEntry.OdometerReadingSource = odometerReadingSource;

            return SaveAndUpdateLogbookEntry(newEntry, location);
        }

        public virtual LogbookEntry SaveAndUpdateLogbookEntry(LogbookEntry entry, DeviceLocation location = null)
        {
            // The order hint is set before UpdateEntryAttributes so a violation order hint can
            // replace it; running them the other way round would lose the violation ordering.
            entry.Order = entry.EventType.GetEventOrderHint(_appConfigurationManager.CountryCode);
            entry = UpdateEntryLocation(entry, location);
            entry = UpdateEntryAttributes(entry);

            var newEntry = _databaseManager.SaveLogbookEntry(entry);
            return newEntry;
        }

        /// <summary>
        /// A null location clears the address, manual address and both coordinates. Otherwise
        /// MatchVoid receives one handler per kind of location. Each handler prefixes ManualAddress
        /// with LabelUtil.ManualLocationTextPrefix. The manual and GPS-only handlers leave Address
        /// as it was.
        /// </summary>
        public virtual LogbookEntry UpdateEntryLocation(LogbookEntry entry, DeviceLocation location)
        {
            if (location != null)
            {
                location.MatchVoid(
                  (locationManual) =>
                  {
                      // Manual text only: coordinates are zeroed so no stale position stays on the
                      // entry.
                      entry.ManualAddress = LabelUtil.ManualLocationTextPrefix + locationManual;

                      entry.Longitude = 0;
                      entry.Latitude = 0;
                  },
                  (locationGpsOnly) =>
                  {
                      entry.ManualAddress = LabelUtil.ManualLocationTextPrefix + locationGpsOnly.ManualAddress;
                      entry.Longitude = locationGpsOnly.Longitude;
                      entry.Latitude = locationGpsOnly.Latitude;
                  },

                  (locationGpsGeocoded) =>
                  {
                      // The geocoded location text goes into both Address and, prefixed,
                      // ManualAddress.
                      entry.Longitude = locationGpsGeocoded.Longitude;
                      entry.Latitude = locationGpsGeocoded.Latitude;
                      entry.Address = locationGpsGeocoded.LocationText;
                      entry.ManualAddress = LabelUtil.ManualLocationTextPrefix + locationGpsGeocoded.LocationText;
                  },

                  (locationGpsGeocodedWithManual) =>
                  {
                      // Coordinates and Address come from geocoding, while ManualAddress keeps the
                      // separately entered text.
                      entry.Longitude = locationGpsGeocodedWithManual.Longitude;
                      entry.Latitude = locationGpsGeocodedWithManual.Latitude;
                      entry.Address = locationGpsGeocodedWithManual.LocationText;
                      entry.ManualAddress = LabelUtil.ManualLocationTextPrefix +
                                            locationGpsGeocodedWithManual.ManualAddress;
                  });
            }
            else
            {
                entry.Address = "";
                entry.ManualAddress = "";
                entry.Longitude = 0;
                entry.Latitude = 0;
            }

            return entry;
        }

        /// <summary>
        /// Detail text OVERWORK, INSUFFICIENT_BREAK or INSUFFICIENT_CONTINUOUS_REST makes the entry
        /// a violation record: the order hint comes from GetViolationOrderHint and Attributes
        /// becomes a new attribute string holding only VIOLATION_TYPE. VALID becomes a new string
        /// holding only REST_STATUS. Because SetAttributeValue starts from an empty string, other
        /// attributes are discarded; any other text is left unchanged. Matching is exact and
        /// case-sensitive.
        /// </summary>
        public virtual LogbookEntry UpdateEntryAttributes(LogbookEntry entry)
        {
            string detailText = entry.Attributes;

            if (!string.IsNullOrEmpty(detailText))
            {
                if (detailText.Equals("OVERWORK") ||
                    detailText.Equals("INSUFFICIENT_BREAK") ||
                    detailText.Equals("INSUFFICIENT_CONTINUOUS_REST"))
                {
                    entry.Order = entry.EventType.GetViolationOrderHint(detailText);
                    entry.Attributes = _commonFunctions.SetAttributeValue("", "VIOLATION_TYPE", detailText);
                }
                else
                {
                    if (detailText.Equals("VALID"))
                    {
                        entry.Attributes = _commonFunctions.SetAttributeValue("", "REST_STATUS", detailText);
                    }
                }
            }

            return entry;
        }

        public virtual LogbookEntry CreateDefaultEntry()
        {
            // Default stamps for new entries; callers fill in period, event type and times
            // afterwards.
            return new LogbookEntry
            {
                TimeStamp = _timeManager.CurrentDateTime,
                SyncStatus = SyncStatus.Pending,
                Device = _deviceModel.DeviceID,
                OdometerReadingSource = OdometerReadingSourceEnum.CreatedFromApp
            };
        }

        /// <summary>
        /// Imports past work in one PleaseDo block, with the optional extraTransactionScope
        /// delegate run first inside it. A new period starts at the WorkDayStart picked by
        /// GetFirstWorkDayStartWork from the imported entries. Each entry is moved into it,
        /// restamped and marked USER_ENTERED, and its notes are saved against it. The list must
        /// hold a WorkDayStart, since a null result fails on EntryTimeStamp, and each entry needs a
        /// Notes collection.
        /// </summary>
        public void CreateManualEntriesForPreviousWorkDays(InTransaction extraTransactionScope, long driverId, List<LogbookEntry> manualWorkEntries, ILogbookNoteManager notesMgr)
        {
            GARROTODriverDatabase.PleaseDo(
                () =>
                {
                    if (extraTransactionScope != null)
                    {
                        extraTransactionScope();
                    }

                    //save work day entries for last week
                    LogbookEntry firstWorkDayStartWork = GetFirstWorkDayStartWork(manualWorkEntries);
                    var period = SaveLogbookPeriod(firstWorkDayStartWork.EntryTimeStamp.GetValueOrDefault(), driverId) as LogbookPeriod;
                    LogbookEntry entry = null;
                    //save the log entries
                    foreach (var tempEntry in manualWorkEntries)
                    {
                        entry = tempEntry;
                        entry.Period = period.Id;
                        entry.Order = entry.EventType.GetEventOrderHint(_appConfigurationManager.CountryCode);
                        entry.SyncStatus = SyncStatus.Pending;
                        entry.Device = _deviceModel.DeviceID;
                        entry.TimeStamp = _timeManager.CurrentDateTime;
                        // Attributes is replaced by a new string holding only USER_ENTERED, so any
                        // attributes the imported entry carried are dropped.
                        entry.Attributes = _commonFunctions.SetAttributeValue("", "USER_ENTERED", bool.TrueString);

                        _databaseManager.SaveLogbookEntry(entry);

                        foreach (var note in tempEntry.Notes)
                        {
                            // The note is linked after the save, so LogId takes the Id that the
                            // entry object holds once SaveLogbookEntry has run; entry and
                            // tempEntry are the same object.
                            note.LogId = entry.Id;
                            notesMgr.SaveLogbookEntryNote(note);
                        }
                    }
                });
        }

        [Obsolete("Entry is mutable, do not call update on mutable")]
        public LogbookEntry UpdateLogbookEntry(LogbookEntry entry)
        {
            // Only SyncStatus changes here: time, device and order are saved as they are, unlike
            // SaveLogbookEntry. The update helpers below all re-save through this method and
            // return its fresh read by Id.
            entry.SyncStatus = SyncStatus.Pending;
            GARROTODriverDatabase.SaveItem(entry);
            entry = _logbookEntryManager.GetLogbookEntry(entry.Id);
            return entry;
        }

        //save manual entry copy for import (e.g work from past week). only saves default values same as save login/logout entry
        public LogbookEntry SaveManualLogbookEntry(LogbookPeriod period,
                                            LogbookEventType eventType,
                                            LogbookEntryDepotStatus depotStatus,
                                            DateTime? startTime,
                                            double? odo,
                                            string rego,
                                            string locationText,
                                            string detailText,
                                            OdometerReadingSourceEnum odometerReadingSource)
        {
            // Built from a bare LogbookEntry rather than CreateDefaultEntry, so
            // OdometerReadingSource is the caller's value and EntryType is fixed to Manual.
            var newEntry = new LogbookEntry();

            newEntry.Period = period.Id;
            newEntry.EventType = eventType;
            newEntry.EntryType = LogbookEntryType.Manual;
            newEntry.DepotStatus = depotStatus;
            newEntry.EntryTimeStamp = startTime;
            newEntry.Odo = odo;
            newEntry.VehicleRego = rego;
            newEntry.Address = "";
            newEntry.ManualAddress = "";
            newEntry.Longitude = 0;
            newEntry.Latitude = 0;
            newEntry.OdometerReadingSource = odometerReadingSource;
            newEntry.Order = eventType.GetEventOrderHint(_appConfigurationManager.CountryCode);

            // Same detail text rules as UpdateEntryAttributes, except that unrecognised text is
            // never stored, leaving Attributes unset.
            if (!string.IsNullOrEmpty(detailText))
            {
                if (detailText.Equals("OVERWORK") ||
                    detailText.Equals("INSUFFICIENT_BREAK") ||
                    detailText.Equals("INSUFFICIENT_CONTINUOUS_REST"))
                {
                    newEntry.Order = eventType.GetViolationOrderHint(detailText);
                    newEntry.Attributes = _commonFunctions.SetAttributeValue("", "VIOLATION_TYPE", detailText);
                }
                else
                {
                    if (detailText.Equals("VALID"))
                    {
                        newEntry.Attributes = _commonFunctions.SetAttributeValue("", "REST_STATUS", detailText);
                    }
                }
            }

            newEntry.TimeStamp = _timeManager.CurrentDateTime;
            newEntry.SyncStatus = SyncStatus.Pending;
            newEntry.Device = _deviceModel.DeviceID;

            // Saved directly through GARROTODriverDatabase and then read back by Id.
            GARROTODriverDatabase.SaveItem(newEntry);

            newEntry = _logbookEntryManager.GetLogbookEntry(newEntry.Id);
            return newEntry;
        }

        public void FinaliseLogbookEntries(IList<LogbookEntry> entries, bool startOwnTransaction)
        {
            foreach (var entry in entries)
            {
                // Only entries still Ignore are promoted to Final and marked pending; all entries,
                // changed or not, go to the single SaveItems call.
                if (entry.DepotStatus == LogbookEntryDepotStatus.Ignore)
                {
                    entry.DepotStatus = LogbookEntryDepotStatus.Final;
                    entry.SyncStatus = SyncStatus.Pending;
                }
            }

            GARROTODriverDatabase.SaveItems(entries, startOwnTransaction);
        }

        /// <summary>
        /// Sets EndDate from the end time of the period's last finish-work entry when there is one,
        /// then derives the period totals from all of its entries. Work and rest seconds are
        /// divided by 60 and Convert.ToInt32 rounds half to even: 5430 seconds is 90.5 minutes and
        /// is stored as 90. PeriodSnapshot takes the snapshot's identifier, or null without a
        /// snapshot.
        /// </summary>
        public void FinaliseLogbookPeriod(LogbookPeriod period, LogbookSnapshotModel snapshotModel, bool startOwnTransaction)
        {
            var entry = GetLastWorkDayFinishWork(period);
            if (entry != null)
            {
                period.EndDate = _logbookEntryManager.GetEntryEndTime(entry);
            }
            period.SyncStatus = SyncStatus.Pending;
            var entries = _logbookEntryManager.GetLogbookEntriesByPeriod(period);

            var totalWorkTimeInMinutes = CalculateWorkHours(entries) / 60;
            var totalBreakTimeInMinutes = CalculateRestHours(entries) / 60;
            var totalViolations = CountLogbookViolations(entries);

            period.TotaBreakTime = Convert.ToInt32(totalBreakTimeInMinutes);

            period.TotaWorkTime = Convert.ToInt32(totalWorkTimeInMinutes);

            period.NumberOfViolations = totalViolations;
            period.PeriodSnapshot = snapshotModel != null ? snapshotModel.SnapshotIdentifier : null;

            // With startOwnTransaction the period update, entry finalisation and snapshot save
            // share one PleaseDo block; otherwise the same steps run directly in whatever scope
            // the caller has open. Entries are saved with startOwnTransaction false in both cases,
            // so SaveItems does not start a separate one.
            if (startOwnTransaction)
            {
                GARROTODriverDatabase.PleaseDo(() =>
                {
                    UpdateLogbookPeriod(period);
                    FinaliseLogbookEntries(entries, startOwnTransaction: false);

                    if (snapshotModel != null)
                    {
                        GARROTODriverDatabase.SaveItem(snapshotModel);
                    }
                });
            }
            else
            {
                UpdateLogbookPeriod(period);
                FinaliseLogbookEntries(entries, startOwnTransaction: false);

                if (snapshotModel != null)
                {
                    GARROTODriverDatabase.SaveItem(snapshotModel);
                }
            }
        }

        public void CloseOldLogbookPeriod(LogbookPeriod period, DateTime? endDate)
        {
            // Without an end date the period closes at the current time.
            if (endDate != null)
            {
                period.EndDate = endDate;
            }
            else
            {
                period.EndDate = _timeManager.CurrentDateTime;
            }

            // Tell any listeners to clean their state data cache
            Mvx.Resolve<IMvxMessenger>().Publish(new ResetDriverStatePeriodDataMessage(this));

            // updateSyncStatus false leaves SyncStatus unchanged while ModifiedTimeStamp is
            // refreshed; listeners are told to reset before this save happens.
            UpdateLogbookPeriod(period, updateSyncStatus: false);
        }

        public int CountLogbookViolations(IList<LogbookEntry> entries)
        {
            // Counts violation entries that are not removed; the cast means a non-List IList
            // throws InvalidCastException.
            return ((List<LogbookEntry>)entries).FindAll(i => i.EventType == LogbookEventType.Violation && i.DepotStatus != LogbookEntryDepotStatus.Removed).Count;
        }

        /// <summary>
        /// Skips the first period in the order GetClosedLogbookPeriods returns them and deletes the
        /// data of every other closed period with no pending data. Example: closed periods P1, P2,
        /// P3 with P3 pending deletes only P2's data.
        /// </summary>
        public void PurgeCompletedLogbookPeriodData()
        {
            var periods = GARROTODriverDatabase.GetClosedLogbookPeriods();
            var counter = 0;

            foreach (var period in periods)
            {
                if (counter++ == 0)
                {
                    continue;
                }

                if (!GARROTODriverDatabase.HasPendingPeriodData(period.Id))
                {
                    GARROTODriverDatabase.DeleteLogbookPeriodData(period.Id);
                }
            };
        }

        public void PurgeCompletedLogbookPeriodDataByDate(DateTime lastDate)
        {
            // Unlike PurgeCompletedLogbookPeriodData, no period is skipped; every closed period
            // returned for the date without pending data is deleted.
            var periods = GARROTODriverDatabase.GetClosedLogbookPeriodsByDate(lastDate);

            foreach (var period in periods)
            {
                if (!GARROTODriverDatabase.HasPendingPeriodData(period.Id))
                {
                    GARROTODriverDatabase.DeleteLogbookPeriodData(period.Id);
                }
            };
        }

        public LogbookPeriod GetLastClosedLogbookPeriod()
        {
            return GARROTODriverDatabase.GetLastClosedLogbookPeriod();
        }

        /// <summary>
        /// Replaces the whole Attributes string and re-saves through UpdateLogbookEntry; an unknown
        /// id throws NullReferenceException.
        /// </summary>
        public LogbookEntry UpdateLogbookEntryAttributes(string entryId, string attributes)
        {
            var entry = _logbookEntryManager.GetLogbookEntry(entryId);

            if (entry == null)
            {
                throw new NullReferenceException();
            }

            entry.Attributes = attributes;
            entry = UpdateLogbookEntry(entry);

            return entry;
        }

        [Obsolete]
        public LogbookEntry UpdateLogbookEntryEndTimeAndEndOdo(string entryId, DateTime endTime, double? endOdo = null, EventHandler<UpdateEntryEventArgs> onUpdateEntryEvent = null)
        {
            // An unknown id throws NullReferenceException; a found entry is re-saved through
            // UpdateLogbookEntry, which marks it pending.
            var entry = _logbookEntryManager.GetLogbookEntry(entryId);

            if (entry == null)
            {
                throw new NullReferenceException();
            }

            entry = UpdateLogbookEntry(entry);

            return entry;
        }

        [Obsolete]
        public LogbookEntry UpdateLogbookEntryEndTime(string entryId, DateTime endTime, EventHandler<UpdateEntryEventArgs> onUpdateEntryEvent = null)
        {
            // An unknown id throws NullReferenceException; a found entry is marked pending and
            // re-saved.
            var entry = _logbookEntryManager.GetLogbookEntry(entryId);

            if (entry == null)
            {
                throw new NullReferenceException();
            }

            entry = UpdateLogbookEntry(entry);

            return entry;
        }

        public LogbookEntry UpdateLogbookEntryManualEndTime(string entryId, DateTime endTime)
        {
            var entry = _logbookEntryManager.GetLogbookEntry(entryId);

            if (entry == null)
            {
                throw new NullReferenceException();
            }

            // The entry is switched to Manual before being re-saved as pending.
            entry.EntryType = LogbookEntryType.Manual;

            entry = UpdateLogbookEntry(entry);

            return entry;
        }

        public LogbookEntry UpdateLogbookEntryStatusUpdated(string entryId,
                                                            EventHandler<UpdateEntryEventArgs> onUpdateEntryEvent = null)
        {
            // An unknown id throws NullReferenceException; a found entry is marked pending and
            // re-saved.
            var entry = _logbookEntryManager.GetLogbookEntry(entryId);

            if (entry == null)
            {
                throw new NullReferenceException();
            }

            entry = UpdateLogbookEntry(entry);

            return entry;
        }

        /// <summary>
        /// Like UpdateEntryLocation, but the prefix comes from the caller and is empty by default.
        /// The geocoded case puts the plain location text in ManualAddress, and fields a handler
        /// does not set keep their stored values. An unknown id throws NullReferenceException.
        /// </summary>
        public LogbookEntry UpdateLogbookEntryLocation(string entryId, DeviceLocation deviceLocation, string manualLocationPrefix = "",
                                                       EventHandler<UpdateEntryEventArgs> onUpdateEntryEvent = null)
        {
            var entry = _logbookEntryManager.GetLogbookEntry(entryId);

            if (entry == null)
            {
                throw new NullReferenceException();
            }

            deviceLocation.MatchVoid(
                (locationManual) =>
                {
                    entry.ManualAddress = manualLocationPrefix + locationManual;
                },
                (locationGpsOnly) =>
                {
                    entry.ManualAddress = manualLocationPrefix + locationGpsOnly.ManualAddress;
                    entry.Latitude = locationGpsOnly.Latitude;
                    entry.Longitude = locationGpsOnly.Longitude;
                },
                (locationGpsGeocoded) =>
                {
                    entry.Latitude = locationGpsGeocoded.Latitude;
                    entry.Longitude = locationGpsGeocoded.Longitude;
                    entry.Address = locationGpsGeocoded.LocationText;
                    entry.ManualAddress = locationGpsGeocoded.LocationText;
                },
                (locationGpsGeocodedWithManual) =>
                {
                    entry.Latitude = locationGpsGeocodedWithManual.Latitude;
                    entry.Longitude = locationGpsGeocodedWithManual.Longitude;
                    entry.Address = locationGpsGeocodedWithManual.LocationText;
                    entry.ManualAddress = locationGpsGeocodedWithManual.ManualAddress;
                });

            entry = UpdateLogbookEntry(entry);

            return entry;
        }

        public double CalculateDrivingHours(IList<LogbookEntry> entries, double deductDrivingSeconds = 0,
                                            bool checkDatabase = true)
        {
            double totalDuration = 0;
            TimeSpan duration = TimeSpan.Zero;

            // The list is cast to List, so callers must pass a List. checkDatabase chooses whether
            // end times come from the database or from the next entry in this list. The deduct
            // value is added to the total, not subtracted.
            var drivingEntries = ((List<LogbookEntry>)entries).FindAll(i => i.EventType == LogbookEventType.DrivingInProgress);
            foreach (var entry in drivingEntries)
            {
                var calculatedEntryEndTime = checkDatabase
                    ? _logbookEntryManager.GetEntryEndTime(entry)
                    : _logbookEntryManager.GetEntryEndTime(entries, entry);

                // Both ends pass through CleanTime before subtracting; a driving entry from 10:00
                // to 11:30 adds 5400 seconds.
                DateTime cleanEntryEndTime = _commonFunctions.CleanTime(calculatedEntryEndTime);

                duration = cleanEntryEndTime.Subtract(_commonFunctions.CleanTime(entry.EntryTimeStamp.GetValueOrDefault()));
                totalDuration += duration.TotalSeconds;
            }
            return totalDuration + deductDrivingSeconds;
        }

        /// <summary>
        /// Uses each wrapper's own EndTime, capped at the end of currentDay; the start is not
        /// clipped, so an entry that began the day before counts from its real start. Example:
        /// currentDay the 5th, entry 22:00 on the 5th to 01:00 on the 6th counts from 22:00 to
        /// EndOfDay. A missing EndTime counts as DateTime.MinValue.
        /// </summary>
        public double CalculateDrivingHoursForView(IList<LogbookEntryWrapper> entries, DateTime currentDay)
        {
            double totalDuration = 0;
            TimeSpan duration = TimeSpan.Zero;

            var drivingEntries = entries.ToList().FindAll(i => i.EventType == LogbookEventType.DrivingInProgress);

            DateTime timeToUse;
            DateTime endOfDay = currentDay.EndOfDay();
            foreach (var entry in drivingEntries)
            {
                timeToUse = entry.EndTime.GetValueOrDefault();

                if (timeToUse > endOfDay)
                {
                    timeToUse = endOfDay;
                }

                var cleanEntryEndTime = _commonFunctions.CleanTime(timeToUse);

                duration = cleanEntryEndTime.Subtract(_commonFunctions.CleanTime(entry.StartTime.GetValueOrDefault()));
                totalDuration += duration.TotalSeconds;
            }

            return totalDuration;
        }

        public double CalculatedTotalDistanceTravelled(IList<LogbookEntry> entries)
        {
            // Sums, for each driving entry with a positive end odometer, the end reading minus the
            // start reading, floored at 0 per entry. Example: start 1000, end 1042 adds 42; end
            // 990 adds 0. A missing start odometer counts as 0, so the whole end reading is added.
            var entriesDrive = entries.Where(entry => entry.EventType == LogbookEventType.DrivingInProgress)
                .ToList();

            double totalDistance = 0;

            if (entriesDrive.Count > 0)
            {
                foreach (var tempEntry in entriesDrive)
                {
                    double endOdo = _logbookEntryManager.GetEntryEndOdo(tempEntry);
                    if (endOdo > 0)
                    {
                        totalDistance += System.Math.Max(0, endOdo - tempEntry.Odo.GetValueOrDefault());
                    }
                }
            }

            return totalDistance;
        }

        /// <summary>
        /// Result is in seconds; FinaliseLogbookPeriod divides it by 60 for the period's stored
        /// work total.
        /// </summary>
        public double CalculateWorkHours(IList<LogbookEntry> entries, bool includeInvalidRest = false)
        {
            // With includeInvalidRest every entry is counted, not only work. End times come from
            // the next entry in this list.
            return
                (includeInvalidRest ? entries.ToList() : ((List<LogbookEntry>)entries).FindAll(i => i.EventType.IsWork()).ToList())
                    .Select(
                        entry =>
                            new
                            {
                                entry,
                                entryEndTime =
                                                        _logbookEntryManager.GetEntryEndTime(
                                                            entries, entry)
                            })
                    .Select(_ => _commonFunctions.CleanTime(_.entryEndTime).Subtract(_commonFunctions.CleanTime(_.entry.EntryTimeStamp.GetValueOrDefault())))
                    .Sum(timeSpan => timeSpan.TotalSeconds);
        }

        /// <summary>
        /// Same end-of-day cap as CalculateDrivingHoursForView; with includeInvalidRest every
        /// wrapper counts, not only work.
        /// </summary>
        public double CalculateWorkHoursForView(IList<LogbookEntryWrapper> entries, DateTime currentDay,
                                                bool includeInvalidRest = false)
        {
            double totalDuration = 0;
            TimeSpan duration = TimeSpan.Zero;

            var workEntries = new List<LogbookEntryWrapper>();

            if (includeInvalidRest)
            {
                workEntries = entries.ToList();
            }
            else
            {
                workEntries = entries.ToList().FindAll(i => i.EventType.IsWork());
            }

            DateTime timeToUse;
            DateTime endOfDay = currentDay.EndOfDay();

            foreach (var entry in workEntries)
            {
                timeToUse = entry.EndTime.GetValueOrDefault();

                if (timeToUse > endOfDay)
                {
                    timeToUse = endOfDay;
                }

                var cleanEntryEndTime = _commonFunctions.CleanTime(timeToUse);

                duration = cleanEntryEndTime.Subtract(_commonFunctions.CleanTime(entry.StartTime.GetValueOrDefault()));
                totalDuration += duration.TotalSeconds;
            }

            return totalDuration;
        }

        /// <summary>
        /// Rest end times come from the entry manager's single-entry lookup rather than from this
        /// list, as in CalculateWorkHours; the result is in seconds and the list must be a List.
        /// </summary>
        public double CalculateRestHours(IList<LogbookEntry> entries)
        {
            double totalDuration = 0;
            TimeSpan duration = TimeSpan.Zero;

            var restEntries = ((List<LogbookEntry>)entries).FindAll(i => i.EventType.IsRest());
            foreach (var entry in restEntries)
            {
                DateTime cleanEntryEndTime = _commonFunctions.CleanTime(_logbookEntryManager.GetEntryEndTime(entry));
                duration = cleanEntryEndTime.Subtract(_commonFunctions.CleanTime(entry.EntryTimeStamp.GetValueOrDefault()));
                totalDuration += duration.TotalSeconds;
            }
            return totalDuration;
        }

        /// <summary>
        /// Returns the first work entry scanning from index 0, so it is the latest in time only
        /// when the list is newest first; null when the list is empty or holds no work.
        /// </summary>
        public LogbookEntry GetLastWorkEntry(IList<LogbookEntry> entries)
        {
            LogbookEntry entryToReturn = null;
            int i = 0;
            bool foundSpecificEvent = false;
            while (i < entries.Count && !foundSpecificEvent)
            {
                entryToReturn = entries[i++];

                if (entryToReturn.EventType.IsWork())
                {
                    foundSpecificEvent = true;
                }
            }

            if (!foundSpecificEvent)
            {
                return null;
            }

            return entryToReturn;
        }

        /// <summary>
        /// Like GetLastWorkEntry but also accepts rest, and WorkDayFinish when includeFinishWork is
        /// set; a null list gives null. GetPreviousDayLogbookEntry passes a newest-first list, so
        /// the first match is the latest.
        /// </summary>
        public LogbookEntry GetLastValidLogbookEntry(IList<LogbookEntry> entries, bool includeFinishWork)
        {
            if (entries == null)
            {
                return null;
            }

            LogbookEntry entryToReturn = null;
            int i = 0;

            bool foundSpecificEvent = false;
            if (includeFinishWork)
            {
                while (i < entries.Count && !foundSpecificEvent)
                {
                    entryToReturn = entries[i++];

                    if (entryToReturn.EventType.IsWork() || entryToReturn.EventType.IsRest() || entryToReturn.EventType == LogbookEventType.WorkDayFinish)
                    {
                        foundSpecificEvent = true;
                    }
                }
            }
            else
            {
                while (i < entries.Count && !foundSpecificEvent)
                {
                    entryToReturn = entries[i++];

                    if (entryToReturn.EventType.IsWork() || entryToReturn.EventType.IsRest())
                    {
                        foundSpecificEvent = true;
                    }
                }
            }

            if (!foundSpecificEvent)
            {
                return null;
            }

            return entryToReturn;

        }

        public LogbookEntry GetPreviousDayLastValidLogbookEntry(List<LogbookEntry> periodEntries, DateTime processDate)
        {
            DateTime lastEntryTime;
            // Scans from the end for an entry that started before processDate's day and ends on or
            // after it, so it carries across midnight into that day, among work, rest and finish
            // entries. Example: processDate the 5th, a rest from the 4th at 20:00 ending the 5th
            // at 06:00 matches. Only Date parts are compared, with no local conversion.
            for (int i = periodEntries.Count - 1; i >= 0; i--)
            {
                var lastEntry = periodEntries[i];
                lastEntryTime = _logbookEntryManager.GetEntryEndTime(lastEntry);

                if (lastEntry.EntryTimeStamp.GetValueOrDefault().Date < processDate.Date && lastEntryTime.Date >= processDate.Date && (
                        (lastEntry.EventType.IsWork() || lastEntry.EventType.IsRest() || lastEntry.EventType == LogbookEventType.WorkDayFinish)))
                {
                    return lastEntry;
                }
            }

            return null;
        }

        /// <summary>
        /// Turns processDateUtc into local midnight and widens the search one day at a time: first
        /// from the day before up to today's midnight, then from two days before, and so on,
        /// keeping today's midnight as the upper bound. It stops once the search start falls before
        /// the local date of the period's first work. The first valid entry found wins, and a
        /// finish entry becomes null, meaning no carried-over activity.
        /// </summary>
        public LogbookEntry GetPreviousDayLogbookEntry(LogbookPeriod period, DateTime processDateUtc)
        {
            var dToday = _timeManager.ToLocalDateTime(processDateUtc).Date;
            var uDateToday = _timeManager.ToUniversalTime(dToday);

            IList<LogbookEntryWrapper> entries;
            LogbookEntry previousDayLastEntry = null;
            bool foundValidLogbookEntry = false;
            var latestValidStartDateTime = dToday.AddHours(-24);
            var firstLogDateTime = GetDateTimeOfFirstWorkInLogbookPeriod(period);

            while (!foundValidLogbookEntry && _commonFunctions.CompareDatePartOnly(latestValidStartDateTime, _timeManager.ToLocalDateTime(firstLogDateTime)) >= 0)
            {
                // Descending order without WorkDayStart entries makes GetLastValidLogbookEntry
                // pick the latest work, rest or finish entry in the range.
                entries = GetLogbookEntriesByPeriodAndDateRange(period, latestValidStartDateTime, dToday, false, false);
                if (entries.Count > 0)
                {
                    var entriesConverted = LogbookEntryConverter.ConvertBack(entries, _timeManager);

                    previousDayLastEntry = GetLastValidLogbookEntry(entriesConverted, true);
                    if (previousDayLastEntry != null)
                    {
                        foundValidLogbookEntry = true;

                        if (previousDayLastEntry.EventType == LogbookEventType.WorkDayFinish)
                        {
                            previousDayLastEntry = null;
                        }
                    }
                }

                latestValidStartDateTime = latestValidStartDateTime.AddHours(-24);
            }

            return previousDayLastEntry;
        }

        /// <summary>
        /// Gives the upper time-of-day bound for an entry on summaryTimeLocal's date. Example for a
        /// summary on the 5th: next entry on the 5th at 14:20 gives 14:20, next entry on the 6th
        /// gives 23:59:59, and no next entry with now at 11:05 on the 5th gives 11:05. With no next
        /// entry and a summary day already past, the bound is also 23:59:59.
        /// </summary>
        public TimeSpan CalculateEntryUpperLimit(LogbookEntry entry, LogbookEntry nextEntry, DateTime summaryTimeLocal)
        {
            TimeSpan upperBound;

            DateTime? nextEntryLocalTime = nextEntry == null ? (DateTime?)null : _timeManager.ToLocalDateTime(nextEntry.EntryTimeStamp);
            DateTime curTime = _timeManager.CurrentDateTimeLocal;

            // Whole dates are compared. A next entry on a later day caps the limit at 23:59:59.
            if ((nextEntry == null && curTime.Date > summaryTimeLocal.Date)
               || (nextEntry != null && nextEntryLocalTime != null && nextEntryLocalTime.Value.Date > summaryTimeLocal.Date))
            {
                upperBound = new TimeSpan(23, 59, 59);
            }

            else if (nextEntry != null && nextEntryLocalTime != null)
            {
                upperBound = nextEntryLocalTime.Value.TimeOfDay;
            }

            else
            {
                upperBound = curTime.TimeOfDay;
            }

            return upperBound;
        }

        /// <summary>
        /// Tests run in order. An entry with no previous entry, or whose previous entry is in
        /// another period, gets the period's local start time when both fall on the same day of
        /// month. A previous entry on a different local date gives midnight, otherwise the previous
        /// entry's time, and with neither, the entry's own time. Example: previous entry at 22:00
        /// on the 4th, entry at 01:00 on the 5th in the same period gives 00:00.
        /// </summary>
        public TimeSpan CalculateEntryLowerLimit(LogbookEntry entry, LogbookEntry previousEntry)
        {
            TimeSpan lowerBound;

            DateTime? currentEntryDateTime = _timeManager.ToLocalDateTime(entry.EntryTimeStamp);
            DateTime? previousEntryDateTime = previousEntry == null ? (DateTime?)null : _timeManager.ToLocalDateTime(previousEntry.EntryTimeStamp);

            var currentPeriod = _logbookEntryManager.GetLogbookPeriod(entry.Period);
            DateTime? startOfPeriod = currentPeriod == null ? (DateTime?)null : _timeManager.ToLocalDateTime(currentPeriod.StartDate);

            var now = _timeManager.CurrentDateTimeLocal;

            var startOfDay = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);

            // Only the Day numbers are compared in this first test, not whole dates.
            if ((previousEntry == null || entry.Period != previousEntry.Period) &&
                startOfPeriod != null && currentEntryDateTime != null && startOfPeriod.Value.Day == currentEntryDateTime.Value.Day)
            {
                lowerBound = startOfPeriod.Value.TimeOfDay;
            }
            else if (previousEntry != null && previousEntryDateTime != null && currentEntryDateTime != null && previousEntryDateTime.Value.Date != currentEntryDateTime.Value.Date)
            {
                lowerBound = startOfDay.TimeOfDay;
            }
            else if (previousEntry != null && previousEntryDateTime != null)
            {
                lowerBound = previousEntryDateTime.Value.TimeOfDay;
            }
            else
            {
                lowerBound = currentEntryDateTime.GetValueOrDefault().TimeOfDay;
            }

            return lowerBound;
        }

        public WebServiceResultDataModel<LogbookSessionInfo> CheckDriverLogin(long driverId)
        {
            // Delegated to the web service client, with its result model returned unchanged.
            return _clientMan.CheckLogbookDriverLogin(driverId);
        }

        public WebServiceResultStatus SendSnapshotRequest(string orgCommonId, long driverId,
            string requestedBy, string email, string snapshotId, DateTime snapshotTime)
        {
            var result = new WebServiceResultModel();

            // Only the status of the web service result is passed back to the caller.
            result = _clientMan.SendLogbookSnapshotRequest(orgCommonId, driverId, requestedBy, email, snapshotId, snapshotTime);
            return result.WebServiceResultStatus;
        }

        public WebServiceResultDataModel<LogbookPeriod> GetRemoteActiveLogbookPeriod(long driverId)
        {
            // Asks the web service for the driver's active period; the local database is not
            // consulted.
            return _clientMan.GetActiveRemoteLogbookPeriodByDriverAndDate(driverId);
        }

        public WebServiceResultDataSetModel<LogbookEntry> GetRemoteLogbookEntriesForPeriod(LogbookPeriod period)
        {
            // Fetches the period's entries from the web service; nothing is saved locally here.
            return _clientMan.GetLogbookEntriesForPeriod(period);
        }

        public WebServiceResultDataSetModel<LogbookEntry> GetRemoteLogbookViolationsForPeriod(LogbookPeriod period)
        {
            return _clientMan.GetLogbookViolationsForPeriod(period);
        }
    }
}
