/*
 * Helpers for logbook data: building neighbour lookups over lists of entries, measuring and
 * formatting durations, copying entries and wrappers, and mapping enum values to the upper-case
 * codes used in text. Several lookups follow the same steps: sort by time, filter out entries that
 * do not count, find the current entry by its id, then read the element on either side. Attribute
 * flags such as TAG and FILTER are read through GetAttributeValue, which hands off to StringUtil.
 * Most duration maths runs through CleanTime, so results are accurate to the minute, not the
 * second. Apart from the static DecryptString, every member is an instance method, and the class
 * holds no fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Interfaces;

namespace MelreNex.Core.Shared.Utils
{
    /// <summary>
    /// Has no fields, so each result depends only on the arguments, plus the local time zone for
    /// DateFromJavaEpoch.
    /// </summary>
    public class CommonFunctions : ICommonFunctions
    {
        /// <summary>
        /// Only NoteType, Note, Latitude, Longitude and IsPending are carried over to the new note;
        /// any other member of LogbookNote keeps its default value.
        /// </summary>
        public LogbookNote CloneLogbookNote(LogbookNote note)
        {
            return new LogbookNote
            {
                NoteType = note.NoteType,
                Note = note.Note,
                Latitude = note.Latitude,
                Longitude = note.Longitude,
                IsPending = note.IsPending
            };
        }

        /// <summary>
        /// Create our own identifier based on the snapshot's identifier
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public string GetSnapshotIdentifier(Guid guid)
        {
            // Guid.ToString() with no argument gives the hyphenated 8-4-4-4-12 form.
            var guidString = guid.ToString();
            // Keeps the text after the last hyphen, which is the final group of 12 hex digits of
            // the GUID.
            var identifier = guidString.Substring(guidString.LastIndexOf('-') + 1);
            return identifier;
        }

        //convert odometer reading to string
        public string FormatOdometer(double odometer)
        {
            // The "0.##" format keeps at most two decimals and drops trailing zeros, so 1234.567
            // gives "1234.57" and 1234.0 gives "1234". The decimal separator follows the current
            // culture.
            return odometer.ToString("0.##");
        }

        //due to inconsistent enity location modification made to specific dataset (hasMoved entries)
        public string CleanLocationForDisplay(string location, string prefix)
        {
            // Null and empty locations are returned unchanged rather than turned into an empty
            // string.
            if (string.IsNullOrEmpty (location))
            {
                return location; 
            }
            else if (!location.Contains(prefix))
            {
                return location;
            }
            else
            {
                // Replace removes every occurrence of the prefix, wherever it appears, not only at
                // the start. This undoes the prefix that AddManualLocationPrefixToLocation adds,
                // as long as the caller passes the same prefix.
                return location.Replace(prefix, "");
            }
        }


        /// <summary>
        /// Identify the entries before and after the currently selected entry.
        /// </summary>
        public LogbookEntryWrapperResult FindEntriesAround(List<LogbookEntryWrapper> entries, LogbookEntryWrapper currentLogbookEntry)
        {
            // Current is always set, even when no neighbours are found. Callers can therefore rely
            // on Current and treat a null Previous or Next as "none".
            LogbookEntryWrapperResult logbookLogbookEntryResult = new LogbookEntryWrapperResult();
            logbookLogbookEntryResult.Current = currentLogbookEntry;

            if (currentLogbookEntry == null)
            {
                return logbookLogbookEntryResult;
            }

            // Wrappers are ordered by StartTime. OrderBy is stable, so wrappers with equal start
            // times keep their input order.
            List<LogbookEntryWrapper> sortedEntryList = entries
                                                        .OrderBy(t => t.StartTime)
														.ToList();

			// remove non-relevant entries
			sortedEntryList.RemoveAll(y => (!y.EventType.IsState() && (!GetAttributeValueAsBool(y.Attributes, "TAG") && !GetAttributeValueAsBool(y.Attributes, "FILTER"))));

			// The search is by ID, so the current wrapper must have the same ID as an element that
			// survived the filter. Otherwise the index is -1 and both neighbours stay null.
			int currentIndex = sortedEntryList.FindIndex(t => t.ID == currentLogbookEntry.ID);
			// A current wrapper at index 0 has no Previous.
			if (currentIndex > 0)
			{
				logbookLogbookEntryResult.Previous = sortedEntryList.ElementAtOrDefault(currentIndex - 1);
			}

			// When the current wrapper is last, index + 1 is past the end, so ElementAtOrDefault
			// yields null for Next.
			if (currentIndex >= 0 && currentIndex < sortedEntryList.Count)
			{
				logbookLogbookEntryResult.Next = sortedEntryList.ElementAtOrDefault(currentIndex + 1);
			}

            return logbookLogbookEntryResult;
        }


        /// <summary>
        /// Identify the entries before and after the currently selected entry.
        /// </summary>
        public LogbookEntryResult FindEntriesAround(List<LogbookEntry> entries, LogbookEntry currentLogbookEntry)
        {
            // This overload works on LogbookEntry and orders by EntryTimeStamp. Its filter differs
            // from the wrapper overload: only state entries without a true TAG attribute are kept,
            // and FILTER is not consulted.
            LogbookEntryResult logbookLogbookEntryResult = new LogbookEntryResult();
            logbookLogbookEntryResult.Current = currentLogbookEntry;

            if (currentLogbookEntry == null)
            {
                return logbookLogbookEntryResult;
            }

            // Sorting is by EntryTimeStamp only, not by Order. Ties keep the input order because
            // OrderBy is stable.
            List<LogbookEntry> sortedEntryList = entries
                                                 .OrderBy(t => t.EntryTimeStamp)
                                                 .ToList();

            // remove non-relevant entries
            sortedEntryList.RemoveAll(y => !y.EventType.IsState() ||
                                           GetAttributeValueAsBool(y.Attributes, "TAG"));

            // An entry removed by the filter, such as a tagged or non-state one, is not found. Its
            // index is -1 and the result holds only Current.
            int currentIndex = sortedEntryList.FindIndex(t => t.Id == currentLogbookEntry.Id);
            if (currentIndex > 0)
            {
                logbookLogbookEntryResult.Previous = sortedEntryList.ElementAt(currentIndex - 1);
            }

            // The bound is checked here, so the ElementAt call that follows never goes past the
            // end. A last entry leaves Next null.
            if (currentIndex >= 0 && currentIndex + 1 < sortedEntryList.Count)
            {
                logbookLogbookEntryResult.Next = sortedEntryList.ElementAt(currentIndex + 1);
            }

            return logbookLogbookEntryResult;
        }

        /// <summary>
        /// Helper function to find entry before currently selected entry in the list of entries.
        /// </summary>
        public LogbookEntry FindPreviousEntry(IList<LogbookEntry> entries, LogbookEntry currentLogbookEntry)
        {
            // A null current entry returns null before the list is touched, so entries may also be
            // null in that case.
            if (currentLogbookEntry == null)
            {
                return null;
            }

            LogbookEntry previousEntry = null;

            // The ordering and filter match the LogbookEntry overload of FindEntriesAround, so
            // both report the same Previous for the same input.
            var sortedEntryList = entries
                                  .OrderBy(t => t.EntryTimeStamp)
                                  .ToList();

            sortedEntryList.RemoveAll(y => !y.EventType.IsState() ||
                                           GetAttributeValueAsBool(y.Attributes, "TAG"));

            int currentIndex = sortedEntryList.FindIndex(t => t.Id == currentLogbookEntry.Id);
            // An index of 0 (the first entry) or -1 (not found after filtering) leaves the result
            // null.
            if (currentIndex > 0)
            {
                previousEntry = sortedEntryList.ElementAt(currentIndex - 1);
            }

            return previousEntry;
        }

        /// <summary>
        /// Helper function to find entry after currently selected entry in the list of entries.
        /// </summary>
        public LogbookEntry FindNextEntry(IList<LogbookEntry> entries, LogbookEntry currentLogbookEntry, bool ignoreRemovedEntries = false, bool sort = true)
        {
            if (currentLogbookEntry == null)
            {
                return null;
            }

            // The filtering step runs first and returns a new list, so sorting it never reorders
            // the caller's collection.
            var sortedEntryList = GetRemovedLogbookEntries(entries, ignoreRemovedEntries);

            // With sort set to false, the input order is taken as the timeline. This suits callers
            // whose list is already ordered.
            if (sort)
            {
                // Ties on EntryTimeStamp are broken by Order, unlike FindPreviousEntry, which
                // sorts on the timestamp alone.
                sortedEntryList = sortedEntryList.OrderBy(t => t.EntryTimeStamp)
                                         .ThenBy(t => t.Order)
                                         .ToList();
            }

            LogbookEntry nextEntry = null;

            int currentIndex = sortedEntryList.FindIndex(t => t.Id == currentLogbookEntry.Id);
            // Next exists only when the current entry is found and is not the last element.
            // Otherwise the result is null.
            if (currentIndex >= 0 && currentIndex < sortedEntryList.Count - 1)
            {
                nextEntry = sortedEntryList.ElementAt(currentIndex + 1);
            }

            return nextEntry;
        }


        /// <summary>
        /// Keeps state entries whose TAG attribute is not true. When ignoreRemovedEntries is set,
        /// it also drops entries whose RevisionType is Remove.
        /// </summary>
        private List<LogbookEntry> GetRemovedLogbookEntries(IEnumerable<LogbookEntry> entries, bool ignoreRemovedEntries)
        {
            // Copies the sequence into a new list so that the filtering never acts on the caller's
            // collection.
            var entryList = new List<LogbookEntry> (entries);

            if (ignoreRemovedEntries)
            {
				return entryList.Where(x => 
					x.EventType.IsState() && !GetAttributeValueAsBool(x.Attributes, "TAG") &&
					x.RevisionType != RevisionType.Remove).ToList();
            }

            return entryList.Where(x => 
				x.EventType.IsState() && !GetAttributeValueAsBool(x.Attributes, "TAG")).ToList();
        }

        public double GetEntryDuration(LogbookEntry current, LogbookEntry next)
        {
            // Both timestamps pass through GetDurationInSeconds, so seconds are dropped before
            // subtracting. A null current or next throws NullReferenceException.
            return GetDurationInSeconds(current.EntryTimeStamp, next.EntryTimeStamp);
        }

        public bool ContainsAttributeKey(string attributes, string key)
        {
            // Null or empty attribute text can hold no key.
            if (string.IsNullOrEmpty(attributes))
            {
                return false;
            }

            // The substring check is a cheap first test. A key counts only if StringUtil also
            // returns a non-empty value for it, so a key present with an empty value gives false.
            if (attributes.Contains(key) && !string.IsNullOrEmpty(GetAttributeValue(attributes, key)))
            {
                return true;
            }

            return false;
        }

        //used on backfilled wrapper list to calculate entry with current time
        public double DurationInSeconds(LogbookEntryWrapper current, LogbookEntryWrapper next, DateTime now)
        {
            // A null next means the current wrapper is the latest one. Its duration then runs up
            // to now, so an open activity keeps growing.
            if (next == null)
            {
                return GetDurationInSeconds(current.StartTime, now);
            }
            return GetDurationInSeconds(current.StartTime, next.StartTime);
        }

        public double GetDurationInSeconds(DateTime? startDateTime, DateTime? endDateTime)
        {
            var span = TimeSpan.Zero;
            // A null time is read as DateTime.MinValue, and both ends are truncated to the minute.
            // For example, 10:00:59 to 10:02:01 becomes 10:00 to 10:02, which is 120 seconds. A
            // null end with a real start gives a large negative value.
            span = CleanTime(endDateTime ?? DateTime.MinValue).Subtract(CleanTime(startDateTime ?? DateTime.MinValue));

            return span.TotalSeconds;
        }

        public string FormatDuration(double durationInSecs)
        {
            // Uses the day, hour and minute layout described at the two-argument overload.
            return FormatDuration(durationInSecs, false);
        }

        public LogbookEntryWrapper CopyLogbookWrapper(LogbookEntryWrapper toCopy, bool excludeOdo=false)
        {
            // The wrapper's fields are assigned one by one from the source. Nothing is
            // deep-cloned, so AssociatedEntry and OriginalEntry refer to the same objects as in
            // the source.
            var returnLogbookWrapper = new LogbookEntryWrapper();

            returnLogbookWrapper.AssociatedEntry = toCopy.AssociatedEntry;
            returnLogbookWrapper.ID = toCopy.ID;
            returnLogbookWrapper.EventType = toCopy.EventType;
            returnLogbookWrapper.PeriodId = toCopy.PeriodId;
            returnLogbookWrapper.StartTime = toCopy.StartTime;
            returnLogbookWrapper.EndTime = toCopy.EndTime;
            returnLogbookWrapper.StartLatitude = toCopy.StartLatitude;
            returnLogbookWrapper.StartLongitude = toCopy.StartLongitude;
            returnLogbookWrapper.EndLatitude = toCopy.EndLatitude;
            returnLogbookWrapper.EndLongitude = toCopy.EndLongitude;
            returnLogbookWrapper.VehicleRego = toCopy.VehicleRego;
            returnLogbookWrapper.EntryType = toCopy.EntryType;
            returnLogbookWrapper.LocationText = toCopy.LocationText;
            returnLogbookWrapper.ManualLocationText = toCopy.ManualLocationText;
            returnLogbookWrapper.ManualLocationEndText = toCopy.ManualLocationEndText;
            returnLogbookWrapper.Attributes = toCopy.Attributes;
            returnLogbookWrapper.OrderHint = toCopy.OrderHint;
            returnLogbookWrapper.RevisionEditor = toCopy.RevisionEditor;
            returnLogbookWrapper.OriginalEntry = toCopy.OriginalEntry;
            returnLogbookWrapper.IsPendingEntry = toCopy.IsPendingEntry;
            returnLogbookWrapper.RevisionType = toCopy.RevisionType;
            returnLogbookWrapper.RevisionSupersededTimeStamp = toCopy.RevisionSupersededTimeStamp;
            returnLogbookWrapper.OdometerReadingSourceEnd = toCopy.OdometerReadingSourceEnd;
            returnLogbookWrapper.OdometerReadingSourceStart = toCopy.OdometerReadingSourceStart;
            // With excludeOdo set, the three odometer readings stay at their defaults. The
            // odometer reading sources above are still copied.
            if (!excludeOdo)
            {
                returnLogbookWrapper.OdoReadingStart = toCopy.OdoReadingStart;
                returnLogbookWrapper.OdoReadingEnd = toCopy.OdoReadingEnd;
                returnLogbookWrapper.OdoReading = toCopy.OdoReading;
            }

            return returnLogbookWrapper;
        }

        //used when an entry is edited with a new location
        public string AddManualLocationPrefixToLocation(string locationText)
        {
           // The prefix comes from LabelUtil. CleanLocationForDisplay can strip it again when
           // given the same value.
           var prefix = LabelUtil.ManualLocationTextPrefix;
                
            if(string.IsNullOrEmpty (locationText))
            {
                return locationText;
            }

            // A location that already starts with the prefix is returned as is, so calling this
            // twice never doubles the prefix.
            if (locationText.StartsWith(prefix))
            {
                return locationText;
            }

            return string.Format("{0}{1}", prefix, locationText);
        }
        
        //copy entries for revison functionality     
        public LogbookEntry CloneLogbookEntry(LogbookEntry entry, DateTime now)
        {
            // Copies every listed field, including Id, except TimeStamp, which is set to the
            // supplied now. The copy therefore records when the revision was made, not when the
            // source entry was saved.
            var returnEntry = new LogbookEntry() //clone entry
            {
                Id = entry.Id,
                Period = entry.Period,
                EventType = entry.EventType,
                EntryType = entry.EntryType,
                DepotStatus = entry.DepotStatus,
                EntryTimeStamp = entry.EntryTimeStamp,
                Odo = entry.Odo,
                Address = entry.Address,
                ManualAddress = entry.ManualAddress,
                Attributes = entry.Attributes,
                TimeStamp = now,
                Latitude = entry.Latitude,
                Longitude = entry.Longitude,
                DriverSignature = entry.DriverSignature,
                SyncStatus = entry.SyncStatus,
                Device = entry.Device,
                RevisionType = entry.RevisionType,
                VehicleRego = entry.VehicleRego,
                Order = entry.Order,
                OriginalEntry = entry.OriginalEntry,
                IsPendingEntry = entry.IsPendingEntry,
                RevisionSupersededTimeStamp = entry.RevisionSupersededTimeStamp,
                RevisionEditor = entry.RevisionEditor,
                OdometerReadingSource = entry.OdometerReadingSource
            };
            return returnEntry;
        }

        public string FormatDurationToHoursMinutesFromSeconds(double seconds, string format = "{0}h:{1}m")
        {
            // Zero or negative seconds skip the TimeSpan and give "00h:00m" with the default
            // format.
            if (seconds > 0)
            {

                // For example, 11,100 seconds gives a TimeSpan of 3 hours 5 minutes, which is
                // formatted as "03h:05m".
                TimeSpan timespan = TimeSpan.FromSeconds(seconds);

                return FormatDurationToHoursMinutes(timespan, format);
            }

            return string.Format(format, "00", "00");
        }

        public string FormatDurationToHoursMinutes(TimeSpan timeSpan, string format = "{0}h:{1}m")
        {
			
			// Hours are floored from TotalHours, so whole days fold into hours: 26 h 10 m gives
			// 26, not 2. Minutes come from the minutes component, which is 0 to 59.
			double hours = Math.Floor(timeSpan.TotalHours);
			int minutes = timeSpan.Minutes;

			//sanity check
			if (hours < 0)
			{
				// A negative span gives a negative floor. It is clamped to 0 so that no "-1"
				// reaches the text.
				hours = 0;
			}

			if (minutes < 0)
			{
				minutes = 0;
			}

			string hoursText = hours.ToString();
			string minutesText = minutes.ToString();

			// Pads single-digit values to two digits. Values of 100 hours or more print all their
			// digits.
			if (hours < 10)
			{
				hoursText = "0" + hoursText;
			}

			if (minutes < 10)
			{
				minutesText = "0" + minutesText;
			}

			return string.Format(format, hoursText, minutesText);
		}

        public string FormatDuration(double durationInSecs, bool onlyHours)
        {
            // 600,000,000 ticks is 60 seconds at 10,000,000 ticks per second. Any duration shorter
            // than one minute, including negative ones, is reported as "0m".
            long fpTolerateanceTicks = 600000000L; //1 minute
            // Convert.ToInt64 rounds to the nearest tick. It throws OverflowException for values
            // outside the long range, and for NaN.
            long durationInTicks = System.Convert.ToInt64(10000000 * durationInSecs);

            if (durationInTicks < fpTolerateanceTicks)
            {
                return "0m";
            }

            var duration = new TimeSpan(durationInTicks);
            var sb = new StringBuilder();

            // The "dd\:hh\:mm" format gives days, hours and minutes with at least two digits each.
            // For example, 90,000 seconds gives "01:01:00".
            var split = duration.ToString(@"dd\:hh\:mm").Split(':');
            var day = split[0];
            var hour = split[1];

            if (onlyHours)
            {
                // Days are folded into hours. For example, 90,000 seconds gives 1 × 24 + 1 = 25,
                // which becomes "25h:" followed by "00m".
                var tempDay = Convert.ToInt32(day) * 24;
                var tempHour = Convert.ToInt32(hour);
                var totalHours = tempDay + tempHour;

                if (totalHours > 0)
                {
                    sb.Append(totalHours).Append("h:");
                }
            }
            else
            {
                // Leading zero parts are skipped, but once a larger part has been written, every
                // smaller part is written too. So 90,000 seconds gives "01d:01h:00m", while 3,720
                // seconds gives "01h:02m".
                if (day != "00")
                {
                    sb.Append(day).Append("d:");
                }

                if (hour != "00")
                {
                    sb.Append(hour).Append("h:");
                }
                else if (sb.Length > 0)
                {
                    sb.Append(hour).Append("h:");
                }
            }

            var min = split[2];
            // A zero minute part is written only if a larger part came before it. The 60-second
            // minimum means the text is never empty at this point.
            if (min != "00")
            {
                sb.Append(min).Append("m");
            }
            else if (sb.Length > 0)
            {
                sb.Append(min).Append("m");
            }

            var result = sb.ToString();
            // Only the first character loses a leading zero, so "01h:02m" becomes "1h:02m" while
            // the inner parts keep their padding.
            return result.StartsWith("0") ? result.Substring(1, result.Length - 1) : result;
        }

        public string FormatSecondsToHours(double durationInSecs)
        {
            return FormatSecondsToHours(durationInSecs, "h");
        }

        public string FormatSecondsToHours(double durationInSecs, string suffix)
        {
            // Math.Round uses banker's rounding by default. For example, 5,400 s (1.5 h) gives
            // "2h", and 9,000 s (2.5 h) also gives "2h".
            return $"{Math.Round(durationInSecs/3600)}{suffix}";
        }

        public string FormatSecondsToMinutes(double durationInSecs)
        {
            return FormatSecondsToMinutes(durationInSecs, "m");
        }

        public string FormatDutyPeriod(double seconds, int days)
        {
            // Hours are rounded as in FormatSecondsToHours, with no suffix. For example, 36,000
            // seconds over 5 days gives "10/5".
            return string.Format("{0}/{1}", FormatSecondsToHours(seconds, ""), days);
        }

        public string FormatSecondsToMinutes(double durationInSecs, string suffix)
        {
            // Uses the same banker's rounding as the hours variant. For example, 90 s (1.5 min)
            // gives "2m".
            return $"{Math.Round(durationInSecs / 60)}{suffix}";
        }

        public DateTime GetSearchEndDateTime(DateTime now, int daysToAdd = -7)
        {
            // With the default of -7, this steps back a week from now.
            var focDateTime = now.AddDays(daysToAdd);
            // Truncates to midnight of that day. The result has DateTimeKind.Unspecified whatever
            // the kind of now.
            return new DateTime(focDateTime.Year, focDateTime.Month, focDateTime.Day, 0, 0, 0, 0);
        }

        public MessageStatus ConvertToEnum(string status)
        {
            // The match is exact and case-sensitive. Null and any unknown text fall to Created.
            switch(status)
            {
                case "READ":
                    return MessageStatus.Read;
                case "RECEIVED":
                    return MessageStatus.Received;
                case "SENT":
                    // The code "SENT" maps to Sending, and ConvertToString maps Sending back to
                    // "SENT", so the pair round-trips.
                    return MessageStatus.Sending;
                default:
                    return MessageStatus.Created;
            }
        }

        public string ConvertToString(MessageStatus status)
        {
            switch(status)
            {
                case MessageStatus.Read:
                    return "READ";
                case MessageStatus.Received:
                    return "RECEIVED";
                case MessageStatus.Sending:
                    return "SENT";
                default:
                    // Created, and any other value without a code, becomes an empty string.
                    // ConvertToEnum reads that empty string back as Created.
                    return string.Empty;
            }
        }

        [Obsolete("Use KeyStoreManager to store sensitive data.")]
        public static string DecryptString(string encryptedMessage, string passphrase)
        {
            byte[] decryptedBytes;

            var encoding = new UTF8Encoding();
            // algorithm requires 16 bytes (128bits) pass phrase
            using (var md5 = new MD5CryptoServiceProvider())
            {
                // The MD5 hash of the UTF-8 passphrase is 16 bytes, the key length this routine
                // gives to TripleDES.
                var md5Key = md5.ComputeHash(encoding.GetBytes(passphrase));

                using (var crypt = new TripleDESCryptoServiceProvider())
                {
                    crypt.Key = md5Key;
                    // Uses ECB mode and PKCS7 padding. Text encrypted elsewhere must use the same
                    // key derivation, mode and padding, or decryption throws or returns garbage.
                    crypt.Mode = CipherMode.ECB;
                    crypt.Padding = PaddingMode.PKCS7;

                    // convert content back to bytes
                    var encryptedBytes = Convert.FromBase64String(encryptedMessage);

                    try
                    {
                        // A wrong passphrase usually surfaces here as a CryptographicException
                        // caused by bad padding. The finally block still runs.
                        decryptedBytes = crypt.CreateDecryptor().TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);
                    }
                    finally
                    {
                        // Clear the TripleDes and Hashing objects.
                        crypt.Clear();
                        // The finally block runs whether or not decryption succeeds, so the key
                        // material is cleared even on failure.
                        md5.Clear();
                    }
                }

                // return value
                return encoding.GetString(decryptedBytes);
            }
        }

        public string EncodeToBase64Utf8 (string toEncode)
        {
            // Encodes the string to UTF-8 bytes and returns them as Base64. DecodeFromBase64Utf8
            // reverses this exactly.
            return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(toEncode));
        }

        public string DecodeFromBase64Utf8 (string toDecode)
        {
            // Throws FormatException when the input is not valid Base64.
            var toDecodeBytes = System.Convert.FromBase64String(toDecode);
            return Encoding.UTF8.GetString(toDecodeBytes);
        }   

        public string GetLogbookEventTypeCode(LogbookEventType logType)
        {
            // Maps each of the fifteen event types to its text code. Any other value throws rather
            // than returning a blank code.
            switch (logType)
            {
                case LogbookEventType.StartWorkDay:
                    return "START_WORK_DAY";
                case LogbookEventType.StartWork:
                    return "START_WORK";
                case LogbookEventType.Work:
                    return "WORK";
                case LogbookEventType.Drive:
                    return "DRIVE";
                case LogbookEventType.StartRest:
                    return "START_REST";
                case LogbookEventType.Rest:
                    return "REST";
                case LogbookEventType.FinishWork:
                    return "FINISH_WORK";
                case LogbookEventType.Violation:
                    return "VIOLATION";
                case LogbookEventType.Snapshot:
                    return "SNAPSHOT";
                case LogbookEventType.SnapshotEmail:
                    return "SNAPSHOT_EMAIL";
                case LogbookEventType.ChangeVehicle:
                    return "CHANGE_VEHICLE";
                // The enum name and its code differ here: ChangeDutyPeriod is written as
                // "CHANGE_SETTINGS". GetLogbookEventTypeByCode maps it back.
                case LogbookEventType.ChangeDutyPeriod:
                    return "CHANGE_SETTINGS";
				case LogbookEventType.Certified:
				    return "CERTIFIED";
                case LogbookEventType.Login:
                    return "LOGIN";
                case LogbookEventType.Logout:
                    return "LOGOUT";
				default:
					throw new ArgumentException($"{logType} is not a recognized LogbookEventType code.");
            }
        }

        public LogbookEventType GetLogbookEventTypeByCode(string LogbookEventTypeCode)
        {
            // Accepts the same fifteen codes that GetLogbookEventTypeCode produces. The match is
            // case-sensitive, and unknown codes, including null, throw ArgumentException.
            switch (LogbookEventTypeCode)
            {
                case "START_WORK":
                    return LogbookEventType.StartWork;
                case "WORK":
                    return LogbookEventType.Work;
                case "DRIVE":
                    return LogbookEventType.Drive;
                case "START_REST":
                    return LogbookEventType.StartRest;
                case "REST":
                    return LogbookEventType.Rest;
                case "FINISH_WORK":
                    return LogbookEventType.FinishWork;
                case "LOGIN":
                    return LogbookEventType.Login;
                case "LOGOUT":
                    return LogbookEventType.Logout;
                case "CHANGE_VEHICLE":
                    return LogbookEventType.ChangeVehicle;
                case "SNAPSHOT":
                    return LogbookEventType.Snapshot;
                case "SNAPSHOT_EMAIL":
                    return LogbookEventType.SnapshotEmail;
                case "START_WORK_DAY":
                    return LogbookEventType.StartWorkDay;
			    case "CHANGE_SETTINGS":
                    return LogbookEventType.ChangeDutyPeriod;
				case "CERTIFIED":
					return LogbookEventType.Certified;
                case "VIOLATION":
                    return LogbookEventType.Violation;
                default:
                    throw new ArgumentException(LogbookEventTypeCode + " is not a recognized LogbookEventType code.");
            }
        }

        public string GetRevisionTypeCode(RevisionType revisionType)
        {
            // Codes here and in GetRevisionTypeByCode round-trip for all four revision types.
            // Unknown values throw.
            switch (revisionType)
            {
                case RevisionType.None:
                    return "NONE";
                case RevisionType.Add:
                    return "ADD";
                case RevisionType.Edit:
                    return "EDIT";
                case RevisionType.Remove:
                    return "REMOVE";
                default:
                    throw new ArgumentException($"{revisionType} is not a recognized RevisionType code.");
            }
        }

        public RevisionType GetRevisionTypeByCode(string revisionTypeCode)
        {
            switch (revisionTypeCode)
            {
                case "NONE":
                    return RevisionType.None;
                case "ADD":
                    return RevisionType.Add;
                case "EDIT":
                    return RevisionType.Edit;
                case "REMOVE":
                    return RevisionType.Remove;
                default:
                    throw new ArgumentException(revisionTypeCode + " is not a recognized RevisionType code.");
            }
        }

        public LogbookEntryType GetLogbookEntryTypeByCode(string entryTypeCode)
        {
            // Case-sensitive, so "auto" is rejected. Only the three upper-case codes are accepted.
            switch (entryTypeCode)
            {
                case "AUTO":
                    return LogbookEntryType.Auto;
                case "MANUAL":
                    return LogbookEntryType.Manual;
                case "SYSTEM":
                    return LogbookEntryType.System;
                default:
                    throw new ArgumentException(entryTypeCode + " is not a recognized LogbookEntryType code.");
            }
        }

        public string GetLogbookEntryTypeCode(LogbookEntryType entryType)
        {
            switch (entryType)
            {
                case LogbookEntryType.Auto:
                    return "AUTO";
                case LogbookEntryType.Manual:
                    return "MANUAL";
                case LogbookEntryType.System:
                    return "SYSTEM";
                default:
                    throw new ArgumentException($"{entryType} is not a recognized LogbookEntryType code.");
            }
        }

        public string GetOdometerReadingSourceCode(OdometerReadingSourceEnum source)
        {
            // The enum member Not_Provided is written as "NOT_PROVIDED", and the reverse lookup
            // below maps it back.
            switch (source)
            {
                case OdometerReadingSourceEnum.Depot:
                    return "DEPOT";
                case OdometerReadingSourceEnum.User:
                    return "USER";
                case OdometerReadingSourceEnum.Not_Provided:
                    return "NOT_PROVIDED";
                default:
                    throw new ArgumentException($"{source} is not a recognized OdometerReadingSourceEnum code.");
            }
        }

        public OdometerReadingSourceEnum GetOdometerReadingSourceTypeByCode(string odometerReadingSourceTypeCode)
        {
            switch (odometerReadingSourceTypeCode)
            {
                case "DEPOT":
                    return OdometerReadingSourceEnum.Depot;
                case "USER":
                    return OdometerReadingSourceEnum.User;
                case "NOT_PROVIDED":
                    return OdometerReadingSourceEnum.Not_Provided;
                default:
                    throw new ArgumentException(odometerReadingSourceTypeCode + " is not a recognized OdometerReadingSourceEnum code.");
            }
        }


        public UpdateStatus GetUpdateStatusByCode (string updateStatusCode)
        {
            // Unlike the other code lookups, unknown or null codes do not throw. They fall back to
            // Supported, as does the reverse mapping.
            switch (updateStatusCode)
            {
                case "SUPPORTED":
                    return UpdateStatus.Supported;
                case "DEPRECATED":
                    return UpdateStatus.Deprecated;
                case "UNSUPPORTED":
                    return UpdateStatus.UnSupported;
                default:
                    return UpdateStatus.Supported;
            }
        }

        public string GetUpdateStatusCode (UpdateStatus updateStatus)
        {
            switch (updateStatus)
            {
                case UpdateStatus.Supported:
                    return "SUPPORTED";
                case UpdateStatus.Deprecated:
                    return "DEPRECATED";
                case UpdateStatus.UnSupported:
                    return "UNSUPPORTED";
                default:
                    return "SUPPORTED";
            }
        }

        public VehicleSafetyStatus GetVehicleSafetyStatusByCode(string vehicleSafetyStatus)
        {
            // Only "SAFE" and "NOT_SAFE" are recognised. Anything else throws, so a missing status
            // must be handled before calling.
            switch (vehicleSafetyStatus)
            {
                case "SAFE":
                    return VehicleSafetyStatus.Safe;
                case "NOT_SAFE":
                    return VehicleSafetyStatus.NotSafe;
                default:
                    throw new ArgumentException(vehicleSafetyStatus + " is not a recognized VehicleSafetyStatus code.");
            }
        }

        public string GetVehicleSafetyStatusCode(VehicleSafetyStatus vehicleSafetyStatus)
        {
            switch (vehicleSafetyStatus)
            {
                case VehicleSafetyStatus.Safe:
                    return "SAFE";
                case VehicleSafetyStatus.NotSafe:
                    return "NOT_SAFE";
                default:
                    throw new ArgumentException($"{vehicleSafetyStatus} is not a recognized VehicleSafetyStatus code.");
            }
        }

        public string CleanText(string text)
        {
            if (text == null)
            {
                return null;
            }

            // Only line feeds become spaces. In "\r\n" line endings the carriage return stays,
            // leaving "\r ".
            return text.Replace('\n', ' ');
        }


        public int CompareDatePartOnly(DateTime date1, DateTime date2)
        {
            // cleaned out hours
            var clean1 = new DateTime(date1.Year, date1.Month, date1.Day, 0, 0, 0);
            var clean2 = new DateTime(date2.Year, date2.Month, date2.Day, 0, 0, 0);

            return DateTime.Compare(clean1, clean2);
        }

        public bool ValidDate(DateTime date)
        {
            // Only the exact DateTime.MinValue counts as invalid. DateTime.Compare looks at ticks
            // alone, so its Kind makes no difference.
            return DateTime.Compare(date, DateTime.MinValue) == 0 ? false : true;
        }

        public DateTime CleanTime(DateTime date)
        {
            // Drops seconds and any fraction of a second, and the result has
            // DateTimeKind.Unspecified. Every minute-precision difference in this class relies on
            // this step.
            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
        }

        public double GetTimeDifferenceInSecondsMinutesPrecision(DateTime startTime, DateTime endTime)
        {
            // Both ends are truncated to the minute before subtracting. For example, 08:15:50 to
            // 08:16:05 gives 60 seconds, not 15.
            var span = CleanTime(endTime).Subtract(CleanTime(startTime));

            return span.TotalSeconds;
        }

        /// <summary>
        /// Difference in time accurate to the minute
        /// </summary>
        /// <returns>0 for same time, -1 for time1 earlier, 1 for time2 earlier</returns>
        public int CompareDateTime(DateTime date1, DateTime date2)
        {
            // cleaned out seconds
            var clean1 = new DateTime(date1.Year, date1.Month, date1.Day, date1.Hour, date1.Minute, 0);
            var clean2 = new DateTime(date2.Year, date2.Month, date2.Day, date2.Hour, date2.Minute, 0);

            return DateTime.Compare(clean1, clean2);
        }

        public int CompareDateTimeWithSeconds(DateTime date1, DateTime date2)
        {
            // Rebuilding from the parts keeps whole seconds but drops milliseconds, so
            // 10:00:01.100 and 10:00:01.900 compare as equal.
            var clean1 = new DateTime(date1.Year, date1.Month, date1.Day, date1.Hour, date1.Minute, date1.Second);
            var clean2 = new DateTime(date2.Year, date2.Month, date2.Day, date2.Hour, date2.Minute, date2.Second);

            return DateTime.Compare(clean1, clean2);
        }

        public DateTime DateFromJavaEpoch(long timeStamp)
        {
            // This DateTime has Kind Unspecified. ToLocalTime treats it as UTC, so the epoch count
            // is read as UTC milliseconds and returned in the local time zone.
            var java8EpochOffset = new DateTime(1970, 1, 1);
            return java8EpochOffset.AddMilliseconds(timeStamp).ToLocalTime();
        }

        public bool GetAttributeValueAsBool(string attributes, string key)
        {

            // Matches "true" in any letter case. Every other value, including an empty one, gives
            // false.
            if (GetAttributeValue(attributes, key).ToLower().Equals("true"))
            {
                return true;
            }

            return false;
        }

        //used to determine violation details entry from previous entry      
        public LogbookViolationType? GetViolationTypeFromEntry(LogbookEntry entry)
        {
            LogbookViolationType? entryType = null;

            // A non-Violation entry returns null without reading its attributes.
            if (entry.EventType == LogbookEventType.Violation)
            {
                var violationAttribute = GetAttributeValue(entry.Attributes, "VIOLATION_TYPE");

                // The VIOLATION_TYPE codes are matched case-sensitively. Any code other than the
                // four listed leaves the result null.
                if (violationAttribute.Equals("STANDARD"))
                {
                    entryType = LogbookViolationType.ExceededStandardTime;
                }
                else if (violationAttribute.Equals("DRIVING"))
                {
                    entryType = LogbookViolationType.ExceededDrivingTime;
                }
                else if (violationAttribute.Equals("ON_DUTY"))
                {
                    entryType = LogbookViolationType.ExceededOnDutyTime;
                }
                else if (violationAttribute.Equals("WEEK_DUTY"))
                {
                    entryType = LogbookViolationType.ExceededWeekDutyTime;
                }
            }

            return entryType;
        }

        public string GetAttributeValue(string attributes, string key)
        {
            // Kept as an instance method, so callers using ICommonFunctions read attributes
            // without depending on StringUtil directly.
            return StringUtil.GetAttributeValue(attributes, key);
        }

        public string SetAttributeValue(string attributes, string key, string value)
        {
            // Returns the updated attribute text and does not change any stored value. Callers
            // must assign the result back.
            return StringUtil.SetAttributeValue(attributes, key, value);
        }

        public double? ParseOdometerReading(string odString)
        {
            double? readingValue = null;

            // A null string gives null, meaning no reading. Any other input gives a number.
            if (odString != null)
            {
                double readingValueDb = 0;
                // The return value of TryParse is ignored. Text that does not parse, such as "abc"
                // or "", yields 0 rather than null. Parsing follows the current culture.
                double.TryParse(odString, out readingValueDb);
                readingValue = readingValueDb;
            }

            return readingValue;
        }

        public string GetDurationText (double duration)
        {
            var span = TimeSpan.FromSeconds(duration);
            // Hours come from the floor of TotalHours, so whole days fold in. For example, 5,400 s
            // gives "01:30", and 90,000 s gives "25:00".
            return String.Format("{0:00}:{1:00}", Math.Floor(span.TotalHours), span.Minutes);
        }

        //Sorting utility for logbook entries

        // Sort by EntryTimeStamp > Order
        public List<LogbookEntry> Sorted(IEnumerable<LogbookEntry> entries)
        {
            // OrderBy and ThenBy are stable, so entries that tie on both EntryTimeStamp and Order
            // keep their input order.
            return entries
                .OrderBy(t => t.EntryTimeStamp) // ascending
                .ThenBy(t => t.Order) // ascending
                .ToList();
        }

        // Sort by EntryTimeStamp > Order
        public List<LogbookEntry> SortedDesc(IEnumerable<LogbookEntry> entries)
        {
            // This is the exact reverse key order of Sorted. Entries that tie on both keys still
            // keep their input order, so the result is not the reverse of Sorted's list when ties
            // exist.
            return entries
                .OrderByDescending(t => t.EntryTimeStamp)
                .ThenByDescending(t => t.Order) // descending
                .ToList();
        }
    }
}
