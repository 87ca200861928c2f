/*
 * Creates, updates, counts and finds logbook violation entries, and computes the break and
 * overwork checks that decide when a violation applies. A new violation is saved with its
 * VIOLATION_ENDTIME attribute equal to its start time, and UpdateLogbookViolationEndTime later
 * moves that end time. GetActiveOverworkViolation relies on this: an overwork violation whose
 * start and end still match is treated as active. Every write marks the entry as PendingCreate so
 * it is picked up for syncing. The rule checks only compare second counts against a
 * LogbookRuleModel and read no stored state.
 */
using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;

namespace MelreNex.Core.NZ.Managers
{
	public class LogbookViolationNzManager : ILogbookViolationNzManager
	{
		readonly IMvxMessenger _mvxMessenger;
		readonly IDatabaseManager _databaseManager;
		readonly ILogbookEntryManager _logbookEntryManager;
		readonly ICommonFunctions _commonFunctions;
		readonly IAppConfigurationManager _appConfigurationManager;
		readonly ITimeManager _timeManager;
		readonly IDeviceModel _deviceModel;

        public LogbookViolationNzManager(IMvxMessenger mvxMessenger,
                                         IDatabaseManager databaseManager,
                                         ILogbookEntryManager logbookEntryManager,
                                         ICommonFunctions commonFunctions, 
                                         IAppConfigurationManager appConfigurationManager, 
                                         ITimeManager timeManager,
                                         IDeviceModel deviceModel)
		{
			_mvxMessenger = mvxMessenger;
            _databaseManager = databaseManager;
			_logbookEntryManager = logbookEntryManager;
			_commonFunctions = commonFunctions;
			_appConfigurationManager = appConfigurationManager;
			_timeManager = timeManager;
			_deviceModel = deviceModel;
		}

		/// <summary>
		/// Loads the entry by id, marks it for sync again and overwrites VIOLATION_ENDTIME with the
		/// ISO 8601 form of endTime. Once the end differs from EntryTimeStamp,
		/// GetActiveOverworkViolation no longer reports the entry as active. An unknown id throws
		/// before anything is changed.
		/// </summary>
		public LogbookEntry UpdateLogbookViolationEndTime(string entryId, DateTime endTime)
		{
			var entry = _logbookEntryManager.GetLogbookEntry(entryId);

			if(entry == null)
			{
				throw new NullReferenceException("LogbookEntry cannot be null");
			}

			entry.SyncStatus = SyncStatus.PendingCreate;

			entry.Attributes = _commonFunctions.SetAttributeValue(entry.Attributes, "VIOLATION_ENDTIME",
										  DateUtil.ToIso8601Format(endTime));

			return _logbookEntryManager.SaveLogbookEntry(entry);
		}

		public int CountLogbookViolations(IList<LogbookEntry> entries)
		{
			// The cast requires the runtime list to be a List<LogbookEntry>, or it throws
			// InvalidCastException. Entries with depot status Deleted are left out of the count.
			return ((List<LogbookEntry>)entries).FindAll(i => i.EventType == LogbookEventType.Violation && i.DepotStatus != LogbookEntryDepotStatus.Deleted).Count;
		}

        public LogbookEntry SaveLogbookViolation(LogbookPeriod period, LogbookEventType eventType, LogbookEntryType entryType, LogbookEntryDepotStatus depotStatus, DateTime? startTime, string detailText)
		{
            // Order first takes the event type's default for the configured country. It is
            // replaced below only for the three known violation types.
            var violation = new LogbookEntry
            {
                Period = period.Id,
                EventType = eventType,
                EntryType = entryType,
				DepotStatus = depotStatus,
                EntryTimeStamp = startTime,
                Address = "",
                ManualAddress = "",
                Longitude = 0,
                Latitude = 0,
                Order = eventType.GetEventOrderHint(_appConfigurationManager.CountryCode)
            };

            // Only three violation type strings and REST_STATUS_VALID are stored as attributes.
            // Any other detailText is ignored and leaves Attributes unset here.
            if(!String.IsNullOrEmpty(detailText))
            {
                if(detailText.Equals(LogbookEntryAttributes.VIOLATION_TYPE_OVERWORK) ||
                   detailText.Equals(LogbookEntryAttributes.VIOLATION_TYPE_INSUFFICIENT_BREAK) ||
                   detailText.Equals(LogbookEntryAttributes.VIOLATION_TYPE_INSUFFICIENT_CONTINUOUS_REST))
                {
                    violation.Order = eventType.GetViolationOrderHint(detailText);
                    violation.Attributes = _commonFunctions.SetAttributeValue("", LogbookEntryAttributes.KEY_VIOLATION_TYPE, detailText);
                }
                else if(detailText.Equals(LogbookEntryAttributes.REST_STATUS_VALID))
                {
                    violation.Attributes = _commonFunctions.SetAttributeValue("", LogbookEntryAttributes.KEY_REST_STATUS, detailText);
                }
            }

			// The end time starts equal to the start time, which marks the violation as still
			// open. A null startTime is written as DateTime's default value.
			violation.Attributes = _commonFunctions.SetAttributeValue(violation.Attributes, "VIOLATION_ENDTIME",
										  DateUtil.ToIso8601Format(startTime.GetValueOrDefault()));

			violation.TimeStamp = _timeManager.CurrentDateTime;

			violation.SyncStatus = SyncStatus.PendingCreate;

			violation.Device = _deviceModel.DeviceID;

			violation = _databaseManager.SaveLogbookEntry(violation);

			return violation;
		}

		public DateTime GetViolationEndDateTimeFromEntry(LogbookEntry entry)
		{
            // When VIOLATION_ENDTIME is absent or empty, the entry's own start time is used as its
            // end time.
            string dateString = _commonFunctions.GetAttributeValue(entry.Attributes, "VIOLATION_ENDTIME");
            var endTimeVal = entry.EntryTimeStamp.GetValueOrDefault();

            if(!string.IsNullOrEmpty(dateString))
            {
                endTimeVal = DateUtil.FromUtcIso8601Format(dateString);
            }

			return endTimeVal;
		}

		public LogbookEntry GetActiveOverworkViolation(IList<LogbookEntry> entries)
		{
            LogbookEntry violation = null;

            int i = 0;
			var found = false;

			// Scans in list order and stops at the first match. The loop variable keeps the last
			// entry examined, so the final ternary is needed to return null when nothing matched.
			while(i < entries.Count && !found)
			{
				violation = entries[i++];

				if(violation.EventType == LogbookEventType.Violation)
				{
                    DateTime endTime = GetViolationEndDateTimeFromEntry(violation);

				    var violationActionObject = _commonFunctions.GetAttributeValue(violation.Attributes, LogbookEntryAttributes.KEY_VIOLATION_TYPE);

					// A match must have an end equal to its start (still open), must be of
					// violation type OVERWORK, and must not have been deleted at the depot.
					if(_commonFunctions.CompareDateTime(violation.EntryTimeStamp.GetValueOrDefault(), endTime) == 0 
					   && violationActionObject.Equals(LogbookEntryAttributes.VIOLATION_TYPE_OVERWORK)
					   && violation.DepotStatus != LogbookEntryDepotStatus.Deleted)
					{
						found = true;
					}
				}
			}

			return found ? violation : null;

		}

		public double GetRestDurationAfterViolation(List<LogbookEntry> entries, LogbookEntry violation)
		{
			// The lifted >= on nullable timestamps is false when either side is null, so entries
			// or a violation without a start time add nothing. Every rest entry starting at or
			// after the violation counts, not only the next one.
			var restItems = entries.FindAll(i => i.EntryTimeStamp >= violation.EntryTimeStamp && i.EventType.IsRest());
			var totalPosteriorRest = 0.0;
			var restDuration = TimeSpan.Zero;

			foreach (var restItem in restItems)
			{
				// Both ends pass through CleanTime before subtracting. The sum is in seconds; for
				// example, rests of 600 s and 1800 s return 2400.0.
				var endTime = _commonFunctions.CleanTime(_logbookEntryManager.GetEntryEndTime(restItem));

				restDuration = endTime.Subtract(_commonFunctions.CleanTime(restItem.EntryTimeStamp.GetValueOrDefault()));
				totalPosteriorRest += restDuration.TotalSeconds;
			}

			return totalPosteriorRest;
		}

        public bool CheckForInsufficientBreak(LogbookRuleModel currentRule, LogbookBreakType breakType, DateTime entryTime, DateTime currentTime)
        {
            TimeSpan breakTime = currentTime.Subtract(entryTime);
            // Only Partial and Daily breaks are checked. Any other break type falls through and
            // returns false.
            switch (breakType)
            {
                case LogbookBreakType.Partial:
                    // With MinBreakAfterPeriod = 1800, a break from 10:00 to 10:20 lasts 1200 s,
                    // which is under the minimum, so it counts as insufficient.
                    if (breakTime.TotalSeconds < currentRule.MinBreakAfterPeriod)
                    {
                        return true;
                       
                    }
                    break;
                case LogbookBreakType.Daily:
                    if (breakTime.TotalSeconds < currentRule.MinBreakAfterDay)
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }

        public DateTime CheckForOverworkViolation(LogbookRuleModel currentRule,
                                       double durationBeforeBreak,
                                       double drivingTimeSeconds,
                                       double workDaySeconds,
                                       double workPeriodSeconds,
                                       DateTime currentTime,
                                        out bool isOverworkViolation,
                                        out LogbookViolationType violationType)
        {
            var violationTime = currentTime;
            isOverworkViolation = false;
            violationType = LogbookViolationType.UninterruptedDriving;
            // The checks are exclusive and run in order: uninterrupted driving, then work day,
            // then work period, so only the first limit exceeded is reported. drivingTimeSeconds
            // is not read.
            if (durationBeforeBreak > currentRule.DurationBeforeMinBreak)
            {
                isOverworkViolation = true;
                // Moves the violation time back to the moment the limit was crossed. With a limit
                // of 19800 and durationBeforeBreak of 20400, it is currentTime minus 600 s.
                violationTime = currentTime.AddSeconds(currentRule.DurationBeforeMinBreak - durationBeforeBreak);
                violationType = LogbookViolationType.UninterruptedDriving;
            }
            else if (workDaySeconds > currentRule.MaxWorkDayDuration)
            {
                isOverworkViolation = true;
                violationTime = currentTime.AddSeconds(currentRule.MaxWorkDayDuration - workDaySeconds);
                violationType = LogbookViolationType.DailyOverWorked;
            }
            else if (workPeriodSeconds > currentRule.MaxWorkPeriodDuration)
            {
                isOverworkViolation = true;
                violationTime = currentTime.AddSeconds(currentRule.MaxWorkPeriodDuration - workPeriodSeconds);
                violationType = LogbookViolationType.PeriodOverWorked;
            }

            return violationTime;
        }
    }
}
