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
        LogbookNote CloneLogbookNote(LogbookNote note);
        string GetSnapshotIdentifier(Guid guid);
        string FormatOdometer(double odometer);
        string CleanLocationForDisplay(string location, string prefix);
        LogbookEntryWrapperResult FindEntriesAround(List<LogbookEntryWrapper> entries, LogbookEntryWrapper currentLogbookEntry);
        LogbookEntryResult FindEntriesAround(List<LogbookEntry> entries, LogbookEntry currentLogbookEntry);
        LogbookEntry FindPreviousEntry(IList<LogbookEntry> entries, LogbookEntry currentLogbookEntry);
        LogbookEntry FindNextEntry(IList<LogbookEntry> entries, LogbookEntry currentLogbookEntry, bool ignoreRemovedEntries = false, bool sort = true);
        LogbookEntryWrapper CopyLogbookWrapper(LogbookEntryWrapper toCopy, bool excludeOdo = false);
        string FormatDurationToHoursMinutesFromSeconds(double seconds, string format = "{0}h:{1}m");
        string FormatDurationToHoursMinutes(TimeSpan timeSpan, string format = "{0}h:{1}m");
        DateTime GetSearchEndDateTime(DateTime now, int daysToAdd = -7);
        double GetEntryDuration(LogbookEntry current, LogbookEntry next);
        bool ContainsAttributeKey(string attributes, string key);
        double DurationInSeconds(LogbookEntryWrapper current, LogbookEntryWrapper next, DateTime now);
        double GetDurationInSeconds(DateTime? startDateTime, DateTime? endDateTime);
        string FormatDuration(double durationInSecs);
        string AddManualLocationPrefixToLocation(string locationText);
        LogbookEntry CloneLogbookEntry(LogbookEntry entry, DateTime now);
        string FormatDuration(double durationInSecs, bool onlyHours);
        string FormatSecondsToHours(double durationInSecs);
        string FormatSecondsToHours(double durationInSecs, string suffix);
        string FormatSecondsToMinutes(double durationInSecs);
        string FormatDutyPeriod(double seconds, int days);
        string FormatSecondsToMinutes(double durationInSecs, string suffix);
        MessageStatus ConvertToEnum(string status);
        string ConvertToString(MessageStatus status);
        string EncodeToBase64Utf8(string toEncode);
        string DecodeFromBase64Utf8(string toDecode);
        string GetLogbookEventTypeCode(LogbookEventType logType);
        LogbookEventType GetLogbookEventTypeByCode(string LogbookEventTypeCode);
        string GetRevisionTypeCode(RevisionType revisionType);
        RevisionType GetRevisionTypeByCode(string revisionTypeCode);
        LogbookEntryType GetLogbookEntryTypeByCode(string entryTypeCode);
        string GetLogbookEntryTypeCode(LogbookEntryType entryType);
        string GetOdometerReadingSourceCode(OdometerReadingSourceEnum source);
        OdometerReadingSourceEnum GetOdometerReadingSourceTypeByCode(string odometerReadingSourceTypeCode);
        UpdateStatus GetUpdateStatusByCode(string updateStatusCode);
        string GetUpdateStatusCode(UpdateStatus updateStatus);
        VehicleSafetyStatus GetVehicleSafetyStatusByCode(string vehicleSafetyStatus);
        string GetVehicleSafetyStatusCode(VehicleSafetyStatus vehicleSafetyStatus);
        string CleanText(string text);
        int CompareDatePartOnly(DateTime date1, DateTime date2);
        bool ValidDate(DateTime date);
        DateTime CleanTime(DateTime date);
        double GetTimeDifferenceInSecondsMinutesPrecision(DateTime startTime, DateTime endTime);
        int CompareDateTime(DateTime date1, DateTime date2);
        int CompareDateTimeWithSeconds(DateTime date1, DateTime date2);
        DateTime DateFromJavaEpoch(long timeStamp);
        bool GetAttributeValueAsBool(string attributes, string key);
        LogbookViolationType? GetViolationTypeFromEntry(LogbookEntry entry);
        string GetAttributeValue(string attributes, string key);
        string SetAttributeValue(string attributes, string key, string value);
        double? ParseOdometerReading(string odString);
        string GetDurationText(double duration);
        List<LogbookEntry> Sorted(IEnumerable<LogbookEntry> entries);
        List<LogbookEntry> SortedDesc(IEnumerable<LogbookEntry> entries);
    }
}
