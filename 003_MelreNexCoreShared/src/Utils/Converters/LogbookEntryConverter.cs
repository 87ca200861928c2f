/*
 * Converts between stored logbook entries and display wrappers that pair an entry with a follow-up
 * entry, and rebuilds entries from wrappers. One overload walks a filtered, sorted list and holds
 * each state entry back until the next state arrives. Another pairs every entry with the next
 * entry found by a shared helper, or, for violations, with an end time from the violation manager,
 * and then sorts the result. The single-entry overloads differ only in where the follow-up comes
 * from, and helpers not passed in are resolved from the Mvx container. A JSON date converter and
 * an Id-based equality comparer sit alongside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Converters.Json;
using MelreNex.Core.Shared.Utils.Interfaces;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Utils.Converters
{
    public class LogbookEntryConverter
    {
        /// <summary>
        /// Output keeps the sorted order, but a state wrapper is inserted only once its follow-up
        /// is known. Non-state entries are appended as they come, and all wrappers are stamped with
        /// the time manager's current time. Helpers are resolved before the empty check, so even an
        /// empty call needs them registered.
        /// </summary>
        public static List<LogbookEntryWrapper> Convert(IList<LogbookEntry> entriesToConvert, bool ignoreRemovedEntries = false, ICommonFunctions commonFunctions = null, ITimeManager timerManager = null)
        {
            if (commonFunctions == null)
                commonFunctions = Mvx.Resolve<ICommonFunctions>();

            if (timerManager == null)
                timerManager = Mvx.Resolve<ITimeManager>();

            var wrappers = new List<LogbookEntryWrapper>();
            if (entriesToConvert == null || entriesToConvert.Count <= 0)
            {
                return wrappers;
            }

            // Entries whose "TAG" attribute reads true are dropped before sorting, so they never
            // become wrappers or follow-ups.
            var sortedEntriesToConvert = commonFunctions.Sorted(entriesToConvert.Where(x => !commonFunctions.GetAttributeValueAsBool(x.Attributes, "TAG")));
            LogbookEntry currentState = null;
            int statePos = 0;

            // Example, sorted as S1, E1, E2, S2, E3 (S states, E events). S1 is held at position
            // 0, and E1 and E2 are appended. At S2, wrapper (S1, S2) goes in at 0, and S2 is held
            // at position 3. E3 is appended, and being last, inserts (S2, null) at 3. The result
            // is S1, E1, E2, S2, E3.
            for (var i = 0; i < sortedEntriesToConvert.Count; i++)
            {
                var entry = sortedEntriesToConvert[i];

                //if we have a current state and we see an event, insert our wrapper
                //The Current state should be the new wrapped entry
                //if it doesnt have a current state then nothing happened no bother
                if (currentState != null && entry.EventType.IsState())
                {
                    // With ignoreRemovedEntries set, a held state that is a Remove revision gets no
                    // wrapper, and the next state still replaces it below.
                    if (ignoreRemovedEntries)
                    {
                        if (currentState.RevisionType != RevisionType.Remove)
                        {
                            // The held state's wrapper uses this next state as its follow-up.
                            wrappers.Insert(statePos, new LogbookEntryWrapper(currentState, entry, timerManager.CurrentDateTime, timerManager));
                        }
                    }
                    else
                    {
                        wrappers.Insert(statePos, new LogbookEntryWrapper(currentState, entry, timerManager.CurrentDateTime, timerManager));
                    }
                }

                // if this is a state event sadly it goes before its followup event, so we need create a wrapper for it and insert it once we get the next event on next loop
                if (entry.EventType.IsState())
                {
                    currentState = entry;
                    // Its wrapper goes where the wrappers list stands now, before the events that
                    // follow it.
                    statePos = wrappers.Count;
                }
                else
                {
                    // An event is its own follow-up, so its wrapper pairs the entry with itself.
                    wrappers.Add(new LogbookEntryWrapper(entry, entry, timerManager.CurrentDateTime, timerManager));
                }

                // This runs on the last record, after currentState may have just been set to it,
                // so a trailing state record is emitted here, at its place, with a null follow-up.
                if (currentState != null && i == sortedEntriesToConvert.Count - 1)
                {
                    wrappers.Insert(statePos, new LogbookEntryWrapper(currentState, null, timerManager.CurrentDateTime, timerManager));
                }
            }

            return wrappers;
        }

        /// <summary>
        /// Every input entry yields one wrapper; unlike the first overload, nothing is filtered
        /// out. Follow-ups are searched in the full input list, so the input order does not decide
        /// pairing.
        /// </summary>
        public static List<LogbookEntryWrapper> Convert(
            IList<LogbookEntry> entriesToConvert,
            ILogbookEntryManager entryManager,
            ICommonFunctions commonFunctions = null,
            CountryCode countryCode = CountryCode.NZ,
            ITimeManager timerManager = null,
            ILogbookViolationNzManager logbookViolationNzManager = null)
        {
            var wrappers = new List<LogbookEntryWrapper>();
            if (entriesToConvert == null || entriesToConvert.Count <= 0)
            {
                return wrappers;
            }

            if (commonFunctions == null)
                commonFunctions = Mvx.Resolve<ICommonFunctions>();

            if (timerManager == null)
                timerManager = Mvx.Resolve<ITimeManager>();

            if (logbookViolationNzManager == null)
                logbookViolationNzManager = Mvx.Resolve<ILogbookViolationNzManager>();

            foreach (var entryToConvert in entriesToConvert)
            {
                LogbookEntryWrapper wrapper = null;

                // A violation has no follow-up entry; its end comes from the violation manager and
                // is converted to local time before being set on the wrapper.
                if (entryToConvert.EventType == LogbookEventType.Violation)
                {
                    wrapper = new LogbookEntryWrapper(entryToConvert, null, timerManager.CurrentDateTime, timerManager);

                    wrapper.EndTime = timerManager.ToLocalDateTime(logbookViolationNzManager.GetViolationEndDateTimeFromEntry(entryToConvert));
                }
                else
                {
                    var next = commonFunctions.FindNextEntry(entriesToConvert, entryToConvert);
                    wrapper = new LogbookEntryWrapper(entryToConvert, next, timerManager.CurrentDateTime, timerManager);
                }

                wrappers.Add(wrapper);
            }

            // OrderBy and ThenBy are stable, so wrappers with equal start time and order hint keep
            // their input order. A null start time sorts first.
            wrappers = wrappers.OrderBy(t => t.StartTime).ThenBy(t => t.OrderHint).ToList();

            return wrappers;
        }

        /// <summary>
        /// The entry manager is resolved before the null check, so the container must supply it
        /// even for a null entry. The next entry's end time from the out parameter is not used.
        /// </summary>
        public static LogbookEntryWrapper Convert(LogbookEntry entryToConvert, DateTime now)
        {
            var entryManager = Mvx.Resolve<ILogbookEntryManager>();

            if (entryToConvert == null)
            {
                return null;
            }

            DateTime endTime;
            return new LogbookEntryWrapper(entryToConvert, entryManager.GetNextLogbookEntry(entryToConvert, out endTime), now);
        }

        /// <summary>
        /// Like the overload above, but the follow-up is searched only within the given list, not
        /// through the entry manager.
        /// </summary>
        public static LogbookEntryWrapper Convert(List<LogbookEntry> entries, LogbookEntry entryToConvert, DateTime now)
        {
            var commonFunctions = Mvx.Resolve<ICommonFunctions>();

            if (entryToConvert == null)
            {
                return null;
            }

            return new LogbookEntryWrapper(entryToConvert, commonFunctions.FindNextEntry(entries, entryToConvert), now);
        }

        /// <summary>
        /// The caller supplies the follow-up directly, so no container lookup happens; next may be
        /// null.
        /// </summary>
        public static LogbookEntryWrapper Convert(LogbookEntry entryToConvert, LogbookEntry next, DateTime now)
        {
            if (entryToConvert == null)
            {
                return null;
            }

            return new LogbookEntryWrapper(entryToConvert, next, now);
        }

        /// <summary>
        /// A null list gives an empty list, while null elements map to null entries in the same
        /// positions.
        /// </summary>
        public static IList<LogbookEntry> ConvertBack(IList<LogbookEntryWrapper> entryToConvert, ITimeManager timeManager)
        {
            if (entryToConvert == null)
            {
                return new List<LogbookEntry>();
            }

            return entryToConvert.Select(logbookEntryWrapper => ConvertBack(logbookEntryWrapper, timeManager)).ToList();
        }

        public static LogbookEntry ConvertBack(LogbookEntryWrapper entryToConvert, ITimeManager timeManager)
        {
            if (entryToConvert == null)
            {
                return null;
            }

            LogbookEntry logbookEntry;
            // A wrapper that still carries its source entry returns that same object, so the
            // wrapper's own fields are not read in this case.
            if (entryToConvert.AssociatedEntry != null)
            {
                logbookEntry = entryToConvert.AssociatedEntry;
            }
            else
            {
                // Otherwise the entry is rebuilt from the wrapper's start-side values. A missing
                // start time becomes DateTime.MinValue before the time manager converts it to
                // universal time.
                logbookEntry = new LogbookEntry
                {
                    Id = entryToConvert.ID,
                    Period = entryToConvert.PeriodId,
                    EventType = entryToConvert.EventType,
                    EntryType = entryToConvert.EntryType,
                    DepotStatus = entryToConvert.DepotStatus,
                    EntryTimeStamp = timeManager.ToUniversalTime(entryToConvert.StartTime.GetValueOrDefault()),
                    Odo = entryToConvert.OdoReadingStart,
                    Address = entryToConvert.LocationText,
                    Attributes = entryToConvert.Attributes,
                    TimeStamp = entryToConvert.TimeStamp,
                    Latitude = entryToConvert.StartLatitude,
                    Longitude = entryToConvert.StartLongitude,
                    ManualAddress = entryToConvert.ManualLocationText,
                    DriverSignature = entryToConvert.DriverSignatureContent,
                    SyncStatus = entryToConvert.Status,
                    Device = entryToConvert.DeviceId,
                    RevisionType = entryToConvert.RevisionType,
                    VehicleRego = entryToConvert.VehicleRego,
                    RevisionSupersededTimeStamp = entryToConvert.RevisionSupersededTimeStamp,
                    RevisionEditor = entryToConvert.RevisionEditor,
                    OriginalEntry = entryToConvert.OriginalEntry,
                    IsPendingEntry = entryToConvert.IsPendingEntry,
                    Order = entryToConvert.OrderHint,
                    Sequence = entryToConvert.Sequence,
                    Notes = entryToConvert.AssociatedNotes,
                    OdometerReadingSource = entryToConvert.OdometerReadingSourceStart
                };
            }

            return logbookEntry;
        }
    }
}

namespace MelreNex.Core.Shared.Utils.Converters.Json
{
    public class DateTimeToIsoConverter : Newtonsoft.Json.Converters.DateTimeConverterBase
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The value is unboxed as DateTime and written as an ISO 8601 string built by
            // DateUtil.
            writer.WriteValue(DateUtil.ToIso8601Format((DateTime)value));
        }

        /// <summary>
        ///     Read json
        /// </summary>
        /// <param name="reader">The reader</param>
        /// <param name="objectType">The type</param>
        /// <param name="existingValue">The existing value</param>
        /// <param name="serializer">The serializer</param>
        /// <returns>Returns value</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The reader's value is returned as it stands, null included, so whether a date string
            // arrives as a DateTime depends on the reader's own date handling.
            var t = reader.Value;
            if (t != null)
                return t;

            return null;
        }
    }
}

namespace MelreNex.Core.Shared.Utils.Comparers
{
    /// <summary>
    /// Two entries count as equal when their Id values are, whatever else differs, so Distinct or
    /// set operations keep one entry per Id. Both entries must be non-null.
    /// </summary>
    public class LogbookEntryComparer : IEqualityComparer<LogbookEntry>
    {
        public bool Equals(LogbookEntry x, LogbookEntry y)
        {
            return x.Id.Equals(y.Id);
        }

        public int GetHashCode(LogbookEntry obj)
        {
            // An int's hash code is the int itself, so the second call leaves the Id hash
            // unchanged and consistent with Equals.
            return obj.Id.GetHashCode().GetHashCode();
        }
    }
}
