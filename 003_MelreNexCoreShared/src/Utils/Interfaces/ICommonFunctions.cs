/*
 * Declares shared logbook helpers: finding neighbouring entries, copying entries and wrappers,
 * reading and writing attribute strings, formatting durations and odometer readings, comparing and
 * cleaning dates, Base64 text, and mapping status values to codes.
 */
using System;
using System.Collections.Generic;
using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Utils.Interfaces
{
    /// <summary>
    /// Shared helpers for logbook entries, attributes, durations and formats (CommonFunctions).
    /// </summary>
    public interface ICommonFunctions
    {
        string GetSnapshotIdentifier(Guid guid);
        string FormatOdometer(double odometer);
        LogbookEntry FindPreviousEntry(IList<LogbookEntry> entries, LogbookEntry currentLogbookEntry);
        /// <summary>
        /// By default sort is true and ignoreRemovedEntries is false, so callers get sorting
        /// without asking and must opt in to skipping removed entries.
        /// </summary>
        LogbookEntry FindNextEntry(IList<LogbookEntry> entries, LogbookEntry currentLogbookEntry, bool ignoreRemovedEntries = false, bool sort = true);
        /// <summary>
        /// excludeOdo defaults to false, so a copy keeps the odometer unless asked not to.
        /// </summary>
        LogbookEntryWrapper CopyLogbookWrapper(LogbookEntryWrapper toCopy, bool excludeOdo = false);
        /// <summary>
        /// A caller's own format must use {0} and {1} in the roles the default "{0}h:{1}m" gives
        /// them.
        /// </summary>
        string FormatDurationToHoursMinutesFromSeconds(double seconds, string format = "{0}h:{1}m");
        bool ContainsAttributeKey(string attributes, string key);
        double GetDurationInSeconds(DateTime? startDateTime, DateTime? endDateTime);
        string FormatDuration(double durationInSecs);
        string AddManualLocationPrefixToLocation(string locationText);
        /// <summary>
        /// Takes the current time from the caller instead of reading a clock itself.
        /// </summary>
        LogbookEntry CloneLogbookEntry(LogbookEntry entry, DateTime now);
        string FormatDuration(double durationInSecs, bool onlyHours);
        string FormatSecondsToHours(double durationInSecs);
        string FormatSecondsToHours(double durationInSecs, string suffix);
        string FormatSecondsToMinutes(double durationInSecs);
        string FormatSecondsToMinutes(double durationInSecs, string suffix);
        string ConvertToString(MessageStatus status);
        string EncodeToBase64Utf8(string toEncode);
        string DecodeFromBase64Utf8(string toDecode);
        UpdateStatus GetUpdateStatusByCode(string updateStatusCode);
        string GetUpdateStatusCode(UpdateStatus updateStatus);
        string GetVehicleSafetyStatusCode(VehicleSafetyStatus vehicleSafetyStatus);
        int CompareDatePartOnly(DateTime date1, DateTime date2);
        bool ValidDate(DateTime date);
        DateTime CleanTime(DateTime date);
        double GetTimeDifferenceInSecondsMinutesPrecision(DateTime startTime, DateTime endTime);
        int CompareDateTime(DateTime date1, DateTime date2);
        int CompareDateTimeWithSeconds(DateTime date1, DateTime date2);
        DateTime DateFromJavaEpoch(long timeStamp);
        bool GetAttributeValueAsBool(string attributes, string key);
        /// <summary>
        /// The nullable result leaves room for an entry with no violation type.
        /// </summary>
        LogbookViolationType? GetViolationTypeFromEntry(LogbookEntry entry);
        string GetAttributeValue(string attributes, string key);
        string SetAttributeValue(string attributes, string key, string value);
        /// <summary>
        /// The nullable result leaves room for text that holds no reading.
        /// </summary>
        double? ParseOdometerReading(string odString);
        string GetDurationText(double duration);
        List<LogbookEntry> Sorted(IEnumerable<LogbookEntry> entries);
    }
}
