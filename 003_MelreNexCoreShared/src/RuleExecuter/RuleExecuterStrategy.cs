/*
 * Replays a driver's logbook entries against the current hours-of-service rule and turns the
 * results into break types, due times and display text. SimulatePeriod walks a period's entries in
 * time order. At each Drive state it recomputes driving, work-since-rest and rolling-week totals,
 * then appends generated violation entries to the list it returns. The Calculate helpers each
 * measure an entry up to the entry that follows it. If there is none, they use a supplied boundary
 * entry, then the time manager's current time. Creating a work period first finalises any active
 * period with a period-end PDF snapshot; the remaining methods map a LogbookBreakType to rule
 * thresholds and messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.PdfGeneration;
using MelreNex.Core.Shared.Utils.Converters;
using MelreNex.Core.Shared.Utils.Interfaces;

namespace MelreNex.Core.Shared.RuleExecuter
{
	public class RuleExecuterStrategy : IRuleExecuterStrategy
	{
		readonly ILogbookEntryManager _logbookEntryManager;
		readonly IDriverManager _driverManager;
		readonly ILogbookManager _logbookManager;
		readonly ICommonFunctions _commonFunctions;
		readonly ILogbookViolationManager _logbookViolationManager;
		readonly ILogbookUsManager _logbookUsManager;
		readonly ILogbookRuleManager _logbookRuleManager;
		readonly ITimeManager _timeManager;

		public const int DaysToAllowManualEntries = 1;

		/// <summary>
		/// Stores the managers used by every method; no argument is checked, so a null one only
		/// fails when a method that uses it runs.
		/// </summary>
		public RuleExecuterStrategy(ILogbookEntryManager logbookEntryManager, IDriverManager driverManager, ILogbookManager logbookManager, ICommonFunctions commonFunctions, ILogbookViolationManager logbookViolationManager, ILogbookUsManager elsManager, ILogbookRuleManager logbookRuleManager, ITimeManager timerManager)
		{
			_logbookEntryManager = logbookEntryManager;
			_driverManager = driverManager;
			_logbookManager = logbookManager;
			_commonFunctions = commonFunctions;
			_logbookViolationManager = logbookViolationManager;
			_logbookUsManager = elsManager;
			_logbookRuleManager = logbookRuleManager;
			_timeManager = timerManager;
		}

		/// <summary>
		/// Resolves every dependency from the MvvmCross container at construction time, so all
		/// eight interfaces must be registered before this constructor is called.
		/// </summary>
		public RuleExecuterStrategy()
		{
			_logbookEntryManager = Cirrious.CrossCore.Mvx.Resolve<ILogbookEntryManager>();
			_driverManager = Cirrious.CrossCore.Mvx.Resolve<IDriverManager>();
			_logbookManager = Cirrious.CrossCore.Mvx.Resolve<ILogbookManager>();
			_commonFunctions = Cirrious.CrossCore.Mvx.Resolve<ICommonFunctions>();
			_logbookViolationManager = Cirrious.CrossCore.Mvx.Resolve<ILogbookViolationManager>();
			_logbookUsManager = Cirrious.CrossCore.Mvx.Resolve<ILogbookUsManager>();
			_logbookRuleManager = Cirrious.CrossCore.Mvx.Resolve<ILogbookRuleManager>();
			_timeManager = Cirrious.CrossCore.Mvx.Resolve<ITimeManager>();
		}

		public IList<LogbookEntry> GetViolations(IList<LogbookEntry> periodEntries, DateTime currentDateTime)
		{
			return _logbookViolationManager.GetCurrentViolations(periodEntries);
		}

		/// <summary>
		/// Returns the input entries sorted by timestamp, with earlier Violation entries removed
		/// and freshly generated ones added. Each new violation is appended right after the Drive
		/// entry that raised it. Because tempList grows entry by entry, each manager call only sees
		/// history up to the entry being checked, plus the violations already generated.
		/// </summary>
		public IEnumerable<LogbookEntry> SimulatePeriod(DateTime now, IEnumerable<LogbookEntry> periodEntries)
		{
			// The sort builds a new list, so the RemoveAll below changes only this copy and not
			// the caller's sequence.
			var timeDiffList = periodEntries.OrderBy(t => t.EntryTimeStamp).ToList();

			// remove all violations
			timeDiffList.RemoveAll(t => t.EventType == LogbookEventType.Violation);

			//calculate driving, work since last valid rest, work day(ELS) work hours since last rest
			var tempList = new List<LogbookEntry>();

			// Set and cleared within the same iteration, so a work-day start never carries over to
			// the next state entry.
			var isWorkDayLimitStarted = false;

			double drivingDurationSinceLastRest = 0;
			double sleeperBerthDuration = 0;
			double workDurationSinceLastRest = 0; //In NZ scenario "work day" is "work since last rest"
			// Stays DateTime.MinValue until the first work-day start is seen, so Drive entries
			// before any start are checked against that value.
			var dueTime = new DateTime();

			// Given to every violation check and replaced at each work-day start, so it holds only
			// violation types raised since the current work day began.
			var violationsHistory = new List<LogbookViolationType>();
			LogbookEntry startWorkEntry = null;

			for (var index = 0; index < timeDiffList.Count; index++)
			{
				var entry = timeDiffList[index];

				// Added before evaluation so the "since last rest" calculations include the entry
				// being checked but nothing after it.
				tempList.Add(entry);

				// Only state entries are evaluated; every other event type is carried into the
				// result unchanged.
				if (entry.EventType.IsState())
				{
					//Reset and work day limit
					var nextEntry = _commonFunctions.FindNextEntry(timeDiffList, entry);
					// The last entry is closed by the simulation's now; for example, a final Drive
					// at 14:00 with now at 15:30 is measured to 15:30.
					var nextEntryTimeStamp = nextEntry != null ? nextEntry.EntryTimeStamp.GetValueOrDefault() : now;

					// A work day starts when the entry manager detects one or when the entry
					// carries the start-work-day equivalence attribute set to true.
					if (_logbookEntryManager.IsStartWorkDayLogbookEntry(tempList, entry, nextEntryTimeStamp) || _commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV_STARTWORKDAY"))
						isWorkDayLimitStarted = true;

					if (isWorkDayLimitStarted)
					{
						startWorkEntry = entry;

						// The break due time is anchored to the start of this work day plus the
						// rule's MinBreakAfterDay.
						dueTime = _logbookUsManager.GetWorkDayBreakDueTime(_logbookRuleManager.CurrentRule.MinBreakAfterDay, startWorkEntry.EntryTimeStamp.GetValueOrDefault());

						drivingDurationSinceLastRest = 0;
						violationsHistory = new List<LogbookViolationType>();
						isWorkDayLimitStarted = false;
					}

					sleeperBerthDuration = _logbookUsManager.GetRequiredSleeperBerthDurationForDrivingWindow(tempList, nextEntryTimeStamp, simulate: true);

					// minumum rest breaks
					// Ten Hour Equivalence Rule is only applicable for US.
					// Equivalence flag must be cleared for CA and not checked.
					var lastConsecutiveRest = _logbookUsManager.GetLastConsecutiveRestDurationEntries(tempList, simulate: true, now: nextEntryTimeStamp);
					var lastValidEquivalenceDate = _logbookUsManager.GetLastValidEquivalenceDateTime(tempList, nextEntryTimeStamp);
					var hasDriveSinceLastRest = _logbookUsManager.GetDriveOrWorkDurationBetweenNowAndGivenDate(tempList, lastValidEquivalenceDate, nextEntryTimeStamp, work: false, isRestart: true, simulate: true);
					var hasOtherSinceLastRest = _logbookUsManager.GetDriveOrWorkDurationBetweenNowAndGivenDate(tempList, lastValidEquivalenceDate, nextEntryTimeStamp, work: true, isRestart: true, simulate: true);
					var tenHourRestDurationOffDuty = _logbookManager.GetTenHourEquivalenceRestDuration(lastConsecutiveRest, lastValidEquivalenceDate);
					// Driving plus other-work durations since the last valid equivalence date,
					// plus the equivalence rest duration; this sum is the start-time input for the
					// driving-window calculation.
					var startTime = hasDriveSinceLastRest + hasOtherSinceLastRest + tenHourRestDurationOffDuty;

					var time = entry.EntryTimeStamp.GetValueOrDefault();

					if (entry.EventType == LogbookEventType.Drive)
					{
						var workDaySinceLastRestEntries = _logbookEntryManager.GetWorkDayLogbookEntriesFromPeriodEntries(tempList, nextEntryTimeStamp);
						// When there is no following entry, a synthetic entry stamped at now gives
						// the Calculate helpers a closing time.
						var boundaryEntry = nextEntry ?? new LogbookEntry { EntryTimeStamp = now };
						drivingDurationSinceLastRest = CalculateDrivingHours(workDaySinceLastRestEntries, boundaryEntry);

						DateTime drivingWindowDueTime;
						var drivingWindowLeft = _logbookManager.GetDrivingWindowLeft(_logbookRuleManager.CurrentRule, nextEntryTimeStamp, 0, dueTime, out drivingWindowDueTime, startTime, sleeperBerthDuration, syncToDrivingTimeLeft: false);

						// break due on or after this entry
						var workSinceLastValidRestEntries = _logbookUsManager.GetWorkDayLogbookEntriesAfterLastValidRest(workDaySinceLastRestEntries, includeInvalidRest: true);
						// With includeInvalidRest true, CalculateWorkHours counts every entry
						// after the last valid rest, including rest entries, not only work
						// entries.
						workDurationSinceLastRest = CalculateWorkHours(workSinceLastValidRestEntries, boundaryEntry, true);
						// time is overwritten by every out parameter below, so entryStartTime keeps the
						// entry's own start for each check.
						var entryStartTime = entry.EntryTimeStamp.GetValueOrDefault();

						// week duty hours
						var weekHours = CalculateWeekWorkDuration(tempList, boundaryEntry, _logbookRuleManager.CurrentRule.MaxPeriodDays - 1, nextEntryTimeStamp); //8 days but max day is 7

						// The four checks below run in a fixed order, and each one that fires adds
						// its type to violationsHistory before the next check runs. The out time
						// is overwritten by every check, which is why each check is passed
						// entryStartTime.
						LogbookViolationType violation;

						// unsatisfied rest break
						if (_logbookViolationManager.CheckForUnsatisfiedRestViolation(_logbookRuleManager.CurrentRule, workDurationSinceLastRest, entryStartTime, nextEntryTimeStamp, violationsHistory, out time, out violation))
						{
							violationsHistory.Add(violation);
							// The violation entry is stamped with the time returned by the check
							// that raised it and is given nextEntryTimeStamp.
							tempList.Add(_logbookViolationManager.CreateViolationLogbookEntry(violation, time, nextEntryTimeStamp));
						}

						// driving limit
						if (_logbookViolationManager.CheckForDrivingLimitViolation(_logbookRuleManager.CurrentRule, workDaySinceLastRestEntries, drivingWindowLeft, drivingDurationSinceLastRest, entryStartTime, dueTime, violationsHistory, out time, out violation))
						{
							violationsHistory.Add(violation);
							tempList.Add(_logbookViolationManager.CreateViolationLogbookEntry(violation, time, nextEntryTimeStamp));
						}

						// go off duty before x in advance of driving window left
						if (_logbookViolationManager.CheckForDrivingWindowLimitViolation(_logbookRuleManager.CurrentRule, drivingWindowLeft, entryStartTime, drivingWindowDueTime, violationsHistory, nextEntryTimeStamp, out time, out violation))
						{
							violationsHistory.Add(violation);
							tempList.Add(_logbookViolationManager.CreateViolationLogbookEntry(violation, time, nextEntryTimeStamp));
						}

						// duty hours (US)
						if (_logbookViolationManager.CheckForDutyPeriodViolation(_logbookRuleManager.CurrentRule, weekHours, entryStartTime, nextEntryTimeStamp, violationsHistory, out time, out violation))
						{
							violationsHistory.Add(violation);
							tempList.Add(_logbookViolationManager.CreateViolationLogbookEntry(violation, time, nextEntryTimeStamp));
						}
					}
				}
			}

			return tempList;
		}
		/// <summary>
		/// Walks backwards from the newest entry and adds up the rest run that ends the list. Tags,
		/// vehicle changes, snapshots, duty-period changes, certifications and violations are
		/// skipped, and any other entry ends the run. Example: Work 08:00, Rest 12:00, FinishWork
		/// 12:30, and the last entry closing at 13:00 gives 3600 seconds with isOffOnly false. With
		/// includeOffOnly true, only FinishWork counts and the Rest entry ends the walk, giving
		/// 1800 seconds and true.
		/// </summary>
		public double CalculateLastConsecutiveRestDuration(IList<LogbookEntry> periodEntries, DateTime now, out bool isOffOnly, bool includeOffOnly = false)
		{
			double duration = 0;

			bool isOff = true;
			for (int i = periodEntries.Count - 1; i >= 0; i--)
			{
				LogbookEntry entry = periodEntries[i];

				var endTime = _logbookEntryManager.GetEntryEndTime(periodEntries, entry, now, true);

				if (!includeOffOnly && (entry.EventType.IsRest() || entry.EventType == LogbookEventType.FinishWork))
				{
					duration += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, endTime);
				}
				else if (includeOffOnly && entry.EventType == LogbookEventType.FinishWork)
				{
					duration += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, endTime);
				}
				else if (_commonFunctions.GetAttributeValue(entry.Attributes, "TAG").Equals("TRUE") || entry.EventType == LogbookEventType.ChangeVehicle || entry.EventType == LogbookEventType.Snapshot || entry.EventType == LogbookEventType.ChangeDutyPeriod || entry.EventType == LogbookEventType.SnapshotEmail || entry.EventType == LogbookEventType.Violation)
				{
					continue;
				}
				else if (entry.EventType == LogbookEventType.Certified)
				{
					continue;
				}
				else
				{
					break;
				}

				// Only reached for entries that were counted, since skipped entries continue and
				// others break. A counted Rest clears isOffOnly, which can only happen when
				// includeOffOnly is false.
				if (entry.EventType == LogbookEventType.Rest)
				{
					isOff = false;
				}
			}

			isOffOnly = isOff;
			return duration;
		}

		/// <summary>
		/// Adds up, for each Drive entry, the span from its start to the next entry in the same
		/// list. The fallbacks are nextEntry's timestamp, then the current time. The cast requires
		/// the runtime type to be List&lt;LogbookEntry&gt;; any other IList throws
		/// InvalidCastException.
		/// </summary>
		public double CalculateDrivingHours(IList<LogbookEntry> entries, LogbookEntry nextEntry, double deductDrivingSeconds = 0)
		{
			double duration = 0;
			TimeSpan cleanTimeDifference = TimeSpan.Zero;
			var driveEntries = ((List<LogbookEntry>)entries).FindAll(i => i.EventType == LogbookEventType.Drive);
			foreach (var driveEntry in driveEntries)
			{
				var nextEntryTime = _timeManager.CurrentDateTime;
				var nextEntryForTargetEntry = _commonFunctions.FindNextEntry(entries, driveEntry);
				if (nextEntryForTargetEntry != null)
					nextEntryTime = nextEntryForTargetEntry.EntryTimeStamp.GetValueOrDefault();
				else if (nextEntry != null)
					nextEntryTime = nextEntry.EntryTimeStamp.GetValueOrDefault();

				// Both ends go through CleanTime, so the difference is taken between values
				// normalised the same way.
				var cleanTimeCompareTo = _commonFunctions.CleanTime(nextEntryTime);
				cleanTimeDifference = cleanTimeCompareTo.Subtract(_commonFunctions.CleanTime(driveEntry.EntryTimeStamp.GetValueOrDefault()));
				duration += cleanTimeDifference.TotalSeconds;
			}

			// adding seconds before being capped by actual max driving time left
			return (duration + deductDrivingSeconds);
		}
		/// <summary>
		/// Sums work seconds inside a rolling window that starts at local midnight maxDays days
		/// before currentTime's local date. Entries are walked from newest to oldest, and the walk
		/// stops after the first one dated before the window. Example: maxDays 7 on day D gives a
		/// window from midnight of D-7. A work entry from 22:00 on D-8 to 02:00 on D-7 adds only 2
		/// hours, then the loop breaks.
		/// </summary>
		public double CalculateWeekWorkDuration(IList<LogbookEntry> entries, LogbookEntry nextEntry, int maxDays, DateTime currentTime)
		{
			double duration = 0;
			TimeSpan cleanTimeDifference = TimeSpan.Zero;

			var normalizedCurrentTime = _timeManager.ToLocalDateTime(currentTime);

			var referenceTime = new DateTime(normalizedCurrentTime.Year, normalizedCurrentTime.Month, normalizedCurrentTime.Day, 0, 0, 0);
			referenceTime = referenceTime.AddDays(-maxDays);
			// Tagged work entries are left out of the weekly total, as is every non-work entry.
			var workEntries = ((List<LogbookEntry>)entries).FindAll(i => i.EventType.IsWork() && !_commonFunctions.GetAttributeValueAsBool(i.Attributes, "TAG"));
			for (int i = workEntries.Count - 1; i >= 0; i--)
			{
				var workEntry = workEntries[i];

				var nextEntryTime = _timeManager.CurrentDateTime;
				var nextEntryForTargetEntry = _commonFunctions.FindNextEntry(entries, workEntry);
				if (nextEntryForTargetEntry != null)
					nextEntryTime = nextEntryForTargetEntry.EntryTimeStamp.GetValueOrDefault();
				else if (nextEntry != null)
					nextEntryTime = nextEntry.EntryTimeStamp.GetValueOrDefault();

				var entryDateTime = _timeManager.ToLocalDateTime(workEntry.EntryTimeStamp).GetValueOrDefault();
				var nextEntryDateTime = _timeManager.ToLocalDateTime(nextEntryTime);

				// if entry within last maxDays
				if (_commonFunctions.CompareDatePartOnly(referenceTime, entryDateTime) <= 0)
				{
					// Entry starts inside the window, so its whole span counts.
					cleanTimeDifference = _commonFunctions.CleanTime(nextEntryDateTime).Subtract(_commonFunctions.CleanTime(entryDateTime));
					duration += cleanTimeDifference.TotalSeconds;
				}
				else if (_commonFunctions.CompareDatePartOnly(referenceTime, nextEntryDateTime) <= 0)
				{
					// Entry starts before the window but ends inside it, so only the part after
					// the reference midnight counts.
					cleanTimeDifference = _commonFunctions.CleanTime(nextEntryDateTime).Subtract(referenceTime);
					duration += cleanTimeDifference.TotalSeconds;
				}

				if (_commonFunctions.CompareDatePartOnly(referenceTime, entryDateTime) > 0)
					break;
			}

			return duration;
		}
		/// <summary>
		/// Sums each entry's span up to its following entry, using the same fallbacks as
		/// CalculateDrivingHours. When includeInvalidRest is true, every entry counts, and the
		/// caller's list instance is used directly. Otherwise only work entries count. Either way
		/// the argument must be a List&lt;LogbookEntry&gt;.
		/// </summary>
		public double CalculateWorkHours(IList<LogbookEntry> entries, LogbookEntry nextEntry, bool includeInvalidRest = false)
		{
			double duration = 0;
			TimeSpan cleanTimeDifference = TimeSpan.Zero;

			var workEntries = new List<LogbookEntry>();
			if (includeInvalidRest)
			{
				workEntries = (List<LogbookEntry>)entries;
			}
			else
			{
				workEntries = ((List<LogbookEntry>)entries).FindAll(i => i.EventType.IsWork());
			}

			foreach (var workEntry in workEntries)
			{
				var nextEntryTime = _timeManager.CurrentDateTime;
				var nextEntryForTargetEntry = _commonFunctions.FindNextEntry(entries, workEntry);
				if (nextEntryForTargetEntry != null)
					nextEntryTime = nextEntryForTargetEntry.EntryTimeStamp.GetValueOrDefault();
				else if (nextEntry != null)
					nextEntryTime = nextEntry.EntryTimeStamp.GetValueOrDefault();

				var cleanTimeCompareTo = _commonFunctions.CleanTime(nextEntryTime);
				cleanTimeDifference = cleanTimeCompareTo.Subtract(_commonFunctions.CleanTime(workEntry.EntryTimeStamp.GetValueOrDefault()));
				duration += cleanTimeDifference.TotalSeconds;
			}

			return duration;
		}

		/// <summary>
		/// Finalisation must run first: if a period is still active afterwards, this throws instead
		/// of opening a second one.
		/// </summary>
		public void CreateWorkPeriod(DateTime startWorkTime)
		{	
			FinalizeExistingPeriod(startOwnTransaction: true);

			if (_logbookManager.GetActiveLogbookPeriodByDriverId(_driverManager.CurrentDriver.DepotId.GetValueOrDefault()) == null)
			{
				//create a new data
				_logbookEntryManager.CurrentPeriod = _logbookManager.SaveLogbookPeriod(startWorkTime, _driverManager.CurrentDriver.DepotId.GetValueOrDefault()) as LogbookPeriod;
				// Runs after CurrentPeriod is replaced, and before the driver's period list is
				// reloaded so that the list includes the new period.
				_logbookEntryManager.ResetPeriodData();
				_logbookEntryManager.CurrentDriverPeriods = _logbookManager.GetLogbookPeriodsIdByDriverId(_driverManager.CurrentDriver.DepotId.GetValueOrDefault());
			}
			else
			{
				throw new InvalidOperationException("An existing active period was not finalised properly.");
			}
		}
		/// <summary>
		/// Does nothing when the driver's depot has no active period. Otherwise it renders a
		/// PERIOD_END PDF snapshot over all the period's entries, then finalises the period with
		/// it. startOwnTransaction is passed straight to the logbook manager.
		/// </summary>
		public void FinalizeExistingPeriod(bool startOwnTransaction)
		{
			LogbookPeriod activeLogbookPeriod = _logbookManager.GetActiveLogbookPeriodByDriverId(_driverManager.CurrentDriver.DepotId.GetValueOrDefault()) as LogbookPeriod;
			if (activeLogbookPeriod != null)
			{
				var entries = LogbookEntryConverter.Convert(_logbookEntryManager.GetLogbookEntriesByPeriod(activeLogbookPeriod));
				var snapshotIdentifier = _commonFunctions.GetSnapshotIdentifier(Guid.NewGuid());
				var lastPeriodEntry = _logbookManager.GetLastWorkDayFinishWork(activeLogbookPeriod);
				// The snapshot ends at the end time of the period's last work-day FinishWork, or
				// at the current time if there is none.
				var finishWorkEntryTime = (lastPeriodEntry != null) ? _logbookEntryManager.GetEntryEndTime(lastPeriodEntry) : _timeManager.CurrentDateTime;
				var finalisePeriodSnapshot = Cirrious.CrossCore.Mvx.Resolve<IPdfGenerator>().Generate(snapshotIdentifier, LogbookSnapshotType.PERIOD_END, null, activeLogbookPeriod, entries, finishWorkEntryTime);
				_logbookManager.FinaliseLogbookPeriod(activeLogbookPeriod, finalisePeriodSnapshot, startOwnTransaction);
			}
		}
		public bool IsMinimumRestDurationForDayOrPeriodMet(LogbookEntry restEntry, out string message, DateTime currentTime)
		{
			message = string.Empty;
			return false;
		}
		/// <summary>
		/// Counts whole calendar days between midnight of the period's first start-work and
		/// midnight of currentTime, and only a count strictly above MaxPeriodDays is reported. With
		/// MaxPeriodDays 7 and a first start at 23:00 on day 1, day 8 gives 7 and false, while day
		/// 9 gives 8 and true. A missing FirstStartWork becomes DateTime.MinValue.
		/// </summary>
		public bool EntriesExceededMaxDays(LogbookRuleModel currentRule, LogbookPeriod currentPeriod, DateTime currentTime)
		{
			// verify if the period as of now is allowed by rule
			// i.e. if entries passed exceeded max days allowed
			var firstPeriodEntryTime = currentPeriod.FirstStartWork.GetValueOrDefault();

			//Always base the first entry to the start date of the day.
			var startPeriod = new DateTime(firstPeriodEntryTime.Year, firstPeriodEntryTime.Month, firstPeriodEntryTime.Day, 0, 0, 0);
			var endPeriod = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, 0, 0, 0);

			return endPeriod.Subtract(startPeriod).TotalDays > currentRule.MaxPeriodDays;
		}

		/// <summary>
		/// Rule values are in seconds, since the callers compare them with TotalSeconds. End-of-day
		/// and end-of-driving breaks share MinBreakAfterDay, and an unlisted type needs 0.
		/// </summary>
		public double GetMinimumRestRequired(LogbookRuleModel currentRule, LogbookBreakType breakType)
		{
			switch (breakType)
			{
				case LogbookBreakType.StandardOffDuty:

					return currentRule.MinBreak;

				case LogbookBreakType.EndOfDayOffDuty:
				case LogbookBreakType.EndOfDrivingOffDuty:

					return currentRule.MinBreakAfterDay;

				case LogbookBreakType.EndOfPeriodOffDuty:

					return currentRule.MinBreakAfterPeriod;

				default:

					return 0;
			}
		}

		/// <summary>
		/// These two overloads always test against the standard MinBreak; only the break-type
		/// overload uses the per-type threshold.
		/// </summary>
		public bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, double duration)
		{
			return duration >= currentRule.MinBreak;
		}
		public bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, TimeSpan duration)
		{
			return duration.TotalSeconds >= currentRule.MinBreak;
		}
		public bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, TimeSpan duration, LogbookBreakType breakType)
		{
			return duration.TotalSeconds >= GetMinimumRestRequired(currentRule, breakType);
		}
		/// <summary>
		/// Equality counts as reached. An unlisted type maps to 0, so any non-negative duration is
		/// reached for it.
		/// </summary>
		public bool HasMaxWorkAllowedReached(LogbookRuleModel currentRule, TimeSpan duration, LogbookBreakType breakType)
		{
			return duration.TotalSeconds >= GetMaximumWorkAllowed(currentRule, breakType);
		}
		/// <summary>
		/// The standard break maps to the work allowed before a minor break, not to a rest length.
		/// </summary>
		public double GetMaximumWorkAllowed(LogbookRuleModel currentRule, LogbookBreakType breakType)
		{
			switch (breakType)
			{
				case LogbookBreakType.EndOfDayOffDuty:

					return currentRule.MaxWorkDayDuration;

				case LogbookBreakType.EndOfDrivingOffDuty:

					return currentRule.MaxDrivingDuration;

				case LogbookBreakType.EndOfPeriodOffDuty:

					return currentRule.MaxWorkPeriodDuration;

				case LogbookBreakType.StandardOffDuty:

					return currentRule.DurationBeforeMinBreak;

				default:

					return 0;
			}
		}
		/// <summary>
		/// The standard break is formatted in minutes and the longer breaks in hours; an unlisted
		/// type yields an empty string.
		/// </summary>
		public string GetRequiredRestDurationText(LogbookRuleModel currentRule, LogbookBreakType breakType)
		{
			switch (breakType)
			{
				case LogbookBreakType.EndOfPeriodOffDuty:

					return _commonFunctions.FormatSecondsToHours(currentRule.MinBreakAfterPeriod);

				case LogbookBreakType.EndOfDayOffDuty:
				case LogbookBreakType.EndOfDrivingOffDuty:

					return _commonFunctions.FormatSecondsToHours(currentRule.MinBreakAfterDay);

				case LogbookBreakType.StandardOffDuty:

					return _commonFunctions.FormatSecondsToMinutes(currentRule.MinBreak);

				default:

					return string.Empty;
			}
		}

		/// <summary>
		/// 
		/// US sample:
		/// Sorted nearest due to farthest ->
		///			workPeriodSeconds = The next work period that can be started if rest is taken
		///			workDaySeconds = 1st time driving after FinishWork or the next work period that can be started
		///			drivingTimeSeconds = 1st time driving after FinishWork
		/// 		workDaySeconds < drivingTimeSeconds < workPeriod duration	
		/// 
		/// NZ sample (3rd state of last, now that off-duty-other is split into standard off-duty):
		/// Sorted nearest due to farthest ->
		///			workPeriodSeconds = The next work period that can be started if rest is taken
		///			workDaySeconds = 1st time driving after FinishWork or the next work period that can be started because of the one where the driver is currently working in now exceeded > 24
		/// 		workDaySeconds == workPeriodSeconds					
		/// </summary>
		public LogbookBreakType GetNearestBreakDue(LogbookRuleModel currentRule, LogbookEventType eventType, double durationBeforeBreak, double drivingTimeSeconds, double workDaySeconds, double workPeriodSeconds, TimeSpan workDayLimitDueTimeSpan)
		{
			// Remaining seconds before each limit, each clamped at zero. The work-day value comes
			// straight from the supplied due-time span rather than from a rule maximum.
			var workPeriodDueInSeconds = currentRule.MaxWorkPeriodDuration - workPeriodSeconds;
			var durationBeforeMinorBreakDueInSeconds = currentRule.DurationBeforeMinBreak - durationBeforeBreak;
			var drivingTimeDueInSeconds = currentRule.MaxDrivingDuration - drivingTimeSeconds;
			var workDayDueInSeconds = workDayLimitDueTimeSpan.TotalSeconds;
			if (workPeriodDueInSeconds < 0)
			{
				workPeriodDueInSeconds = 0;
			}
			if (durationBeforeMinorBreakDueInSeconds < 0)
			{
				durationBeforeMinorBreakDueInSeconds = 0;
			}
			if (drivingTimeDueInSeconds < 0)
			{
				drivingTimeDueInSeconds = 0;
			}
			if (workDayDueInSeconds < 0)
			{
				workDayDueInSeconds = 0;
			}
			// Work below on if state has to be sorted and returns alert, if work duration sorted before driving duration nearest will be always Rest
			Dictionary<LogbookBreakType, double> breakTypeSecondsDictionary = null;
			// The end-of-driving break is only a candidate while the current event is Drive.
			if (eventType == LogbookEventType.Drive)
			{
				breakTypeSecondsDictionary = new Dictionary<LogbookBreakType, double>{
				{ LogbookBreakType.EndOfPeriodOffDuty, workPeriodDueInSeconds },
				{ LogbookBreakType.EndOfDayOffDuty, workDayDueInSeconds },
				{ LogbookBreakType.EndOfDrivingOffDuty, drivingTimeDueInSeconds },
				{ LogbookBreakType.StandardOffDuty, durationBeforeMinorBreakDueInSeconds }
			};
			}
			else
			{
				breakTypeSecondsDictionary = new Dictionary<LogbookBreakType, double>{
				{ LogbookBreakType.EndOfPeriodOffDuty, workPeriodDueInSeconds },
				{ LogbookBreakType.EndOfDayOffDuty, workDayDueInSeconds },
				{ LogbookBreakType.StandardOffDuty, durationBeforeMinorBreakDueInSeconds }
			};
			}
			// Entries are sorted by remaining seconds, and the loop then picks the lowest enum key
			// among the entries tied at the smallest value. Example: period 0, day 0, driving 3600
			// and standard 0 form a tie group of three at 0. The break type with the lowest enum
			// value among them wins, and the loop stops at the driving entry.
			var breakTypeSecondsOrderedList = breakTypeSecondsDictionary.OrderBy(x => x.Value);
			var target = breakTypeSecondsOrderedList.ElementAt(0);
			for (int i = 0; i < breakTypeSecondsOrderedList.Count(); i++)
			{
				var kvP = breakTypeSecondsOrderedList.ElementAt(i);
				if (kvP.Key < target.Key)
					target = kvP; //get most important break

				if (i + 1 < breakTypeSecondsOrderedList.Count() && breakTypeSecondsOrderedList.ElementAt(i + 1).Value != target.Value)
					break; // up to first value found
			}
			return target.Key;
		}
		/// <summary>
		/// Limits are tested strictly and in a fixed order: period, then work day, then driving.
		/// Being exactly at MaxDrivingDuration still returns StandardOffDuty.
		/// </summary>
		public LogbookBreakType GetBreakTypeRequired(LogbookRuleModel currentRule, double drivingTimeSeconds, double workDaySeconds, double workPeriodSeconds, bool isWorkDayLimitExceeded)
		{
			if (workPeriodSeconds > currentRule.MaxWorkPeriodDuration)
				return LogbookBreakType.EndOfPeriodOffDuty;
			if (workDaySeconds > currentRule.MaxWorkDayDuration)
				return LogbookBreakType.EndOfDayOffDuty;
			if (drivingTimeSeconds > currentRule.MaxDrivingDuration)
				return LogbookBreakType.EndOfDrivingOffDuty;

			return LogbookBreakType.StandardOffDuty;
		}
		/// <summary>
		/// Adds the required rest to the last entry's end time; for a standard or unlisted break,
		/// currentTime is returned unchanged.
		/// </summary>
		public DateTime GetNextAllowedStartDate(LogbookRuleModel currentRule, LogbookEntry lastEntry, DateTime currentTime, LogbookBreakType breakType)
		{
			var lastEntryEndTime = _logbookEntryManager.GetEntryEndTime(lastEntry);
			if (breakType == LogbookBreakType.EndOfPeriodOffDuty)
			{
				return lastEntryEndTime.AddSeconds(currentRule.MinBreakAfterPeriod);
			}
			if (breakType == LogbookBreakType.EndOfDayOffDuty || breakType == LogbookBreakType.EndOfDrivingOffDuty)
			{
				return lastEntryEndTime.AddSeconds(currentRule.MinBreakAfterDay);
			}
			return currentTime;
		}
		/// <summary>
		/// The period rest is always used here, whatever break the driver last took.
		/// </summary>
		public DateTime GetEarliestManualStartDateForPreviousWork(LogbookRuleModel currentRule, DateTime finishWorkEntryTime)
		{
			return finishWorkEntryTime.AddSeconds(currentRule.MinBreakAfterPeriod);
		}

		public string GetActionMessageText(LogbookRuleModel currentRule, LogbookEventType eventType, LogbookBreakType breakType, DateTime dueTime)
		{
			var timeDue = GetRequiredRestDurationText(currentRule, breakType);
			// Formatted with the current culture in a 12-hour layout; the day and driving messages
			// below use only the date, not timeDue.
			var dateDue = dueTime.ToString("MM/dd hh:mm tt");
			var msg = string.Empty;

			// An unlisted break type leaves the message empty.
			switch (breakType)
			{
				case LogbookBreakType.StandardOffDuty:

					if (eventType == LogbookEventType.Drive)
					{
						msg = string.Format("You must take {0}\ncontinuous rest before\n{1}", timeDue, dateDue);
						break;
					}

					msg = string.Format("If driving, a {0} continuous\nrest is due before\n{1}", timeDue, dateDue);

					break;
				case LogbookBreakType.EndOfDrivingOffDuty:

					msg = "Driving Time Left";
					break;

				case LogbookBreakType.EndOfDayOffDuty:

					msg = string.Format("Your driving window closes\nat {0}", dateDue);
					break;

				case LogbookBreakType.EndOfPeriodOffDuty:

					msg = string.Format("Your {0} continuous\nrest must start before\n{1}", timeDue, dateDue);
					break;
			}

			return msg;
		}
		public string GetActionAlertText(LogbookRuleModel currentRule, LogbookBreakType breakType)
		{
			var timeDue = GetRequiredRestDurationText(currentRule, breakType);
			var msg = string.Empty;

			// Period and standard breaks share one text; an unlisted type returns an empty string.
			switch (breakType)
			{
				case LogbookBreakType.EndOfPeriodOffDuty:
				case LogbookBreakType.StandardOffDuty:

					msg = string.Format("{0} rest overdue", timeDue);
					break;

				case LogbookBreakType.EndOfDrivingOffDuty:

					msg = string.Format("Driving limit reached,\n{0} continuous rest due", timeDue);
					break;

				case LogbookBreakType.EndOfDayOffDuty:

					msg = string.Format("Driving window closed,\n{0} continuous rest due", timeDue);
					break;
			}

			return msg;
		}
		public string GetNextAllowedWorkMessage(LogbookRuleModel currentRule, LogbookEntry lastEntry, DateTime currentTime, LogbookBreakType breakType)
		{
			var msg = string.Empty;
			var dt = GetNextAllowedStartDate(currentRule, lastEntry, currentTime, breakType);

			// A start time at or before currentTime means work may begin now; the later time is
			// shown with an hour that has no leading zero.
			if (_commonFunctions.CompareDateTime(dt, currentTime) <= 0)
			{
				msg = "You can start work\nright now";
			}
			else
				msg = string.Format("You can start work at\n{0}", dt.ToString("MM/dd h:mm tt"));

			return msg;
		}
		/// <summary>
		/// "Ready" is kept whenever restPercent is 1 or more. Below that, the text depends on the
		/// break type, and any type not listed quotes the standard rest duration.
		/// </summary>
		public string GetRestModeActionText(LogbookRuleModel currentRule, LogbookBreakType breakType, double restPercent, double restDuration)
		{
			var msg = "Ready";

			if (restPercent < 1)
			{
				switch (breakType)
				{
					case LogbookBreakType.EndOfPeriodOffDuty:

						msg = "Time left to restart\nduty period";
						break;

					case LogbookBreakType.EndOfDayOffDuty:
					case LogbookBreakType.EndOfDrivingOffDuty:

						msg = "Time left to reset\ndriving time";
						break;

					default:

						msg = string.Format("Time left to satisfy\n{0} rest", GetRequiredRestDurationText(currentRule, LogbookBreakType.StandardOffDuty));
						break;
				}
			}

			return msg;
		}
	}
}
