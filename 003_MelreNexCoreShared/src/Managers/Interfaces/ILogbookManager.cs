using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Http;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Enums;
using Driver.Core.Location;
using MelreNex.Core.Shared.Repository;
using static MelreNex.Core.Shared.Managers.LogbookManager;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
	public interface ILogbookManager
	{
		/// <summary>
		/// Returns period ids only. GetActiveLogbookPeriodByDriverId returns the one active period.
		/// </summary>
		IList<string> GetLogbookPeriodsIdByDriverId(long driverId);

		ILogbookPeriod GetActiveLogbookPeriodByDriverId(long driverId);

		List<LogbookEntry> GetRemovedLogbookEntries(bool ascending);

		IEnumerable<ILogbookPeriod> GetLogbookPeriods();

		/// <summary>
		/// Counts the logbook violations for a set of entries
		/// </summary>
		/// <param name="entries">The entries to evaluate</param>
		int CountLogbookViolations(IList<LogbookEntry> entries);

		/// <summary>
		/// Works on a single period, whereas GetRemovedLogbookEntries works across all periods.
		/// </summary>
		List<LogbookEntry> GetRemovedLogbookEntriesForPeriod(LogbookPeriod period, bool ascending = true);

		/// <summary>
		/// Gets the logbook period, creating one if it doesn't exist for the driver for the given start date.
		/// </summary>
		/// <param name="startDate">The start date.</param>
		/// <param name="driverId">The driver identifier.</param>
		/// <returns></returns>
		ILogbookPeriod GetLogbookPeriod(DateTime startDate, long driverId);

		/// <summary>
		/// The View variants take wrapped entries and a single day, while CalculateWorkHours and
		/// CalculateDrivingHours take raw entries.
		/// </summary>
		double CalculateWorkHoursForView(IList<LogbookEntryWrapper> entries, DateTime currentDay, bool includeInvalidRest = false);

		double CalculateDrivingHoursForView(IList<LogbookEntryWrapper> entries, DateTime currentDay);

		/// <summary>
		/// Saves the logbook period.
		/// </summary>
		/// <param name="startDate">The start date.</param>
		/// <param name="driverId">The driver identifier.</param>
		/// <returns></returns>
		ILogbookPeriod SaveLogbookPeriod(DateTime startDate, long driverId);

		/// <summary>
		/// Takes period ids, the same shape as CurrentDriverPeriods on the entry manager.
		/// </summary>
		LogbookEntry GetFirstLogbookStateChangeEntry(List<string> driverPeriods);

		/// <summary>
		/// Updates the period.
		/// </summary>
		/// <param name="period">The period.</param>
		/// <param name="updateSyncStatus">if set to <c>true</c> [update synchronize status].</param>
		/// <returns></returns>
		ILogbookPeriod UpdateLogbookPeriod(LogbookPeriod period, bool updateSyncStatus = true);

		/// <summary>
		/// Returns a DateTime rather than a nullable one, so the implementation must decide what a
		/// period with no work returns.
		/// </summary>
		DateTime GetDateTimeOfFirstWorkInLogbookPeriod(LogbookPeriod period);

		/// <summary>
		/// Setting includeStartWorkDay pulls in the work day's start entry even when it falls
		/// before startDate. checkEndTime, which defaults to false, makes the range test also look
		/// at entry end times.
		/// </summary>
		IList<LogbookEntryWrapper> GetLogbookEntriesByPeriodAndDateRange(LogbookPeriod period, DateTime startDate, DateTime endDate, bool ascending, bool includeStartWorkDay, bool checkEndTime = false);
		
		/// <summary>
		/// The overload taking a period loads the entries itself. The one taking a list filters
		/// only what it is given.
		/// </summary>
		IList<LogbookEntry> GetWorkDayLogbookEntries(LogbookPeriod period);

		IList<LogbookEntry> GetWorkDayLogbookEntriesFromPeriodEntries(IList<LogbookEntry> entries);

		/// <summary>
		/// Returns the driving time left in the window and reports the adjusted work day due time
		/// through newWorkDayLimitDuetime. The equivalence and sleeper berth durations default to
		/// 0, meaning neither is counted. syncToDrivingTimeLeft defaults to true.
		/// </summary>
		double GetDrivingWindowLeft(LogbookRuleModel rule, DateTime currentTime, double drivingTimeLeft,
                                    DateTime workDayLimitDueTime, out DateTime newWorkDayLimitDuetime,
                                    double tenHourEquivalenceduration = 0, double sleeperBerthDuration = 0,
                                    bool syncToDrivingTimeLeft = true);

		/// <summary>
		/// The snapshot filter cuts entries at endDateTime, the day snapshot filter works on a
		/// single day's date, and the view filter uses an explicit start and end with optional
		/// conversion to local time.
		/// </summary>
		List<LogbookEntryWrapper> GetFilteredDayEntriesForSnapShot(List<LogbookEntryWrapper> entriesToFilter, DateTime endDateTime);

		List<LogbookEntryWrapper> GetFilteredDayEntriesForViewByDate(DateTime date, long? driverDepodId);

		/// <summary>
		/// toLocalTime defaults to true, so results are returned in local time unless the caller
		/// opts out.
		/// </summary>
		List<LogbookEntryWrapper> GetFilteredDayEntriesForView(List<LogbookEntryWrapper> entriesToFilter, DateTime dayListStartDate, DateTime dayListEndDate, bool toLocalTime = true);

		/// <summary>
		/// Accepts any IList and returns a List, so callers get a separate list.
		/// </summary>
		List<LogbookEntryWrapper> GetFilteredEntriesForTimeLines(IList<LogbookEntryWrapper> entries);

		/// <summary>
		/// Used for the ten-hour equivalence calculation and pairs with
		/// GetTenHourEquivalenceRestDuration.
		/// </summary>
		LogbookEntry GetLastStartWorkDayEntryForEquivalence(IList<LogbookEntry> entries);

		/// <summary>
		/// Sums rest from the consecutive rest results from startDateTime onward, and startDateTime
		/// may be null. Setting isTenHourEquivalenceReset changes how the equivalence is counted.
		/// </summary>
		double GetTenHourEquivalenceRestDuration(IList<LastConsecutiveRestDurationResult> lastConsecutiveRestDurationEntries,
                                                 DateTime? startDateTime, bool isTenHourEquivalenceReset = false);

		/// <summary>
		/// With includeInvalidRest set to false, the default, rest flagged invalid is left out when
		/// finding the last valid rest. This matches the same flag on CalculateWorkHours.
		/// </summary>
		IList<LogbookEntry> GetWorkDayLogbookEntriesAfterLastValidRest(IList<LogbookEntry> entries, bool includeInvalidRest = false);

		/// <summary>
		/// GetLastWorkDayFinishWork and GetLastWorkDayStartWork search a whole period.
		/// GetFirstWorkDayStartWork searches only the list passed in.
		/// </summary>
		LogbookEntry GetLastWorkDayFinishWork(LogbookPeriod period);

		/// <summary>
		/// Needs the finish work entry already found, for example by GetLastWorkDayFinishWork, as
		/// the anchor for the search.
		/// </summary>
		LogbookEntry GetLastRestEntryBeforeFinishWork(LogbookPeriod period, IList<LogbookEntry> entries, LogbookEntry finishWorkEntry);

		LogbookEntry GetLastWorkDayStartWork(LogbookPeriod period);

		LogbookEntry GetFirstWorkDayStartWork(IList<LogbookEntry> entries);

		/// <summary>
		/// DeleteLogbookEntriesAll takes no scope and removes every entry.
		/// </summary>
		void DeleteLogbookEntry(LogbookEntry elog);

		void DeleteLogbookEntriesAll();

		/// <summary>
		/// Saves the logbook event with the given fields (endTime and endOdo calculated from next entry)
		/// </summary>
		/// <param name="period">The logbook period</param>
		/// <param name="eventType">Type of the event.</param>
		/// <param name="startTime">The start time.</param>
		/// <returns></returns>
		LogbookEntry SaveLogbookLoginLogoutEntry(LogbookPeriod period, LogbookEventType eventType,
                                                 DateTime? startTime);

		/// <summary>
		/// Saves the logbook entry with the given fields (calculates endTime and endOdo)
		/// </summary>
		/// <param name="entry">The entry.</param>
		/// <returns></returns>
		LogbookEntry SaveLogbookEntry(LogbookEntry entry);

		/// <summary>
		/// Creates the default entry
		/// </summary>
		/// <returns></returns>
		LogbookEntry CreateDefaultEntry();


		/// <summary>
		/// Saves the logbook event with the given fields (endTime and endOdo calculated from next entry)
		/// </summary>
		/// <param name="period">The logbook period</param>
		/// <param name="eventType">Type of the event.</param>
		/// <param name="entryType">Type of the entry.</param>
		/// <param name="depotStatus">Is the entry at depot.</param>
		/// <param name="startTime">The start time.</param>
		/// <param name="odo">The odo.</param>
		/// <param name="rego">The rego.</param>
		/// <param name="detailText">The detail text.</param>
		/// <returns></returns>
		LogbookEntry SaveLogbookEntry(LogbookPeriod period, LogbookEventType eventType, LogbookEntryType entryType,
                                      LogbookEntryDepotStatus depotStatus, DateTime? startTime, double? odo,
                                      string rego, string detailText, DeviceLocation location = null,
                                      RevisionType revisionType = RevisionType.None,
                                      OdometerReadingSourceEnum odometerReadingSource = OdometerReadingSourceEnum.Not_Provided);


        /// <summary>
        /// The location is optional and may be null.
        /// </summary>
        LogbookEntry SaveAndUpdateLogbookEntry(LogbookEntry entry, DeviceLocation location = null);

        /// <summary>
        /// Runs inside the transaction scope the caller passes in, so that these manual entries and
        /// their notes commit together with the caller's other work.
        /// </summary>
        void CreateManualEntriesForPreviousWorkDays(InTransaction extraTransactionScope, long driverId, List<LogbookEntry> manualWorkEntries, ILogbookNoteManager notesMgr);

		/// <summary>
		/// Updates the logbook entry.
		/// </summary>
		/// <param name="entry">The entry.</param>
		/// <returns></returns>
		LogbookEntry UpdateLogbookEntry(LogbookEntry entry);

		/// <summary>
		/// Saves the manual logbook entry.
		/// </summary>
		/// <param name="period">The period.</param>
		/// <param name="eventType">Type of the event.</param>
		/// <param name="depotStatus">Is the Entry depot status.</param>
		/// <param name="startTime">The start time.</param>
		/// <param name="odo">The odo.</param>
		/// <param name="rego">The rego.</param>
		/// <param name="locationText">The location text.</param>
		/// <param name="detailText">The detail text.</param>
		/// <param name="odometerReadingSource">odometer reading source</param>
		/// <returns></returns>
		LogbookEntry SaveManualLogbookEntry(LogbookPeriod period, LogbookEventType eventType,
											LogbookEntryDepotStatus depotStatus, DateTime? startTime, 
											double? odo, string rego, string locationText,
											string detailText,
											OdometerReadingSourceEnum odometerReadingSource);

		/// <summary>
		/// Finalises the logbook entries.
		/// </summary>
		/// <param name="entries">The entries.</param>
		void FinaliseLogbookEntries(IList<LogbookEntry> entries, bool startOwnTransaction);

		/// <summary>
		/// Finalises the logbook period.
		/// </summary>
		/// <param name="period">The period.</param>
		/// <param name="snapshotModel">The snapshot model.</param>
		void FinaliseLogbookPeriod(LogbookPeriod period, LogbookSnapshotModel snapshotModel, bool startOwnTransaction);

		/// <summary>
		/// Closes the old logbook period.
		/// </summary>
		/// <param name="period">The period.</param>
		/// <param name="endTime">The end time.</param>
		void CloseOldLogbookPeriod(LogbookPeriod period, DateTime? endTime);


		/// <summary>
		/// Purges the completed and dormant anon logbook period data.
		/// </summary>
		void PurgeCompletedLogbookPeriodData();

		/// <summary>
		/// Purges the completed and dormant anon logbook period data by date.
		/// </summary>
		/// <param name="lastDate">The last date.</param>
		void PurgeCompletedLogbookPeriodDataByDate(DateTime lastDate);

		/// <summary>
		/// Gets the last closed logbook period.
		/// </summary>
		/// <returns></returns>
		LogbookPeriod GetLastClosedLogbookPeriod();

		/// <summary>
		/// Updates the logbook entry attributes.
		/// </summary>
		/// <param name="entryId">The entry identifier.</param>
		/// <param name="attributes">The attributes.</param>
		/// <returns></returns>
		LogbookEntry UpdateLogbookEntryAttributes(string entryId, string attributes);

		/// <summary>
		/// Updates the logbook entry <see cref="LogbookEntry.EndTime"/> and <see cref="LogbookEntry.EndOdo"/> fields.
		/// </summary>
		/// <param name="entryId">The entry identifier.</param>
		/// <param name="endTime">The end time.</param>
		/// <param name="endOdo">The end odo.</param>
		/// <returns></returns>
		LogbookEntry UpdateLogbookEntryEndTimeAndEndOdo(string entryId, DateTime endTime, double? endOdo = null, EventHandler<UpdateEntryEventArgs> onUpdateEntryEvent = null);

		/// <summary>
		/// Updates the logbook entry <see cref="LogbookEntry.EndTime"/> field.
		/// </summary>
		/// <param name="entryId">The entry identifier.</param>
		/// <param name="endTime">The end time.</param>
		/// <returns></returns>
		LogbookEntry UpdateLogbookEntryEndTime(string entryId, DateTime endTime, EventHandler<UpdateEntryEventArgs> onUpdateEntryEvent = null);

		/// <summary>
		/// Updates the logbook entry end time manually. set manual attribute and recalculates the following entries end time
		/// </summary>
		/// <param name="entryId">The entry identifier.</param>
		/// <param name="endTime">The end time.</param>
		/// <returns></returns>
		LogbookEntry UpdateLogbookEntryManualEndTime(string entryId, DateTime endTime);

		/// <summary>
		/// Updates the logbook entry to synchronized status.
		/// </summary>
		/// <param name="entryId">The entry identifier.</param>
		/// <returns></returns>
		LogbookEntry UpdateLogbookEntryStatusUpdated(string entryId, EventHandler<UpdateEntryEventArgs> onUpdateEntryEvent = null);

		/// <summary>
		/// The location prefix defaults to an empty string, so no prefix is added unless one is
		/// given. The update event handler is optional.
		/// </summary>
		LogbookEntry UpdateLogbookEntryLocation(string entryId, DeviceLocation deviceLocation, string manualLocationPrefix = "", EventHandler<UpdateEntryEventArgs> onUpdateEntryEvent = null);

		/// <summary>
		/// deductDrivingSeconds is taken off the driving total, and 0 means nothing is deducted.
		/// Setting checkDatabase to false limits the calculation to the entries passed in.
		/// </summary>
		double CalculateDrivingHours(IList<LogbookEntry> entries, double deductDrivingSeconds = 0, bool checkDatabase = true);

		/// <summary>
		/// Returns a distance, not a duration, unlike the other Calculate methods.
		/// </summary>
		double CalculatedTotalDistanceTravelled(IList<LogbookEntry> entries);

		double CalculateWorkHours(IList<LogbookEntry> entries, bool includeInvalidRest = false);

		double CalculateRestHours(IList<LogbookEntry> entries);

		LogbookEntry GetLastWorkEntry(IList<LogbookEntry> entries);
		
		/// <summary>
		/// Setting includeFinishWork lets a finish work entry count as the last valid entry.
		/// </summary>
		LogbookEntry GetLastValidLogbookEntry(IList<LogbookEntry> entries, bool includeFinishWork);

		/// <summary>
		/// Works from a period's entries and a process date. GetPreviousDayLogbookEntry instead
		/// takes a period and a UTC date.
		/// </summary>
		LogbookEntry GetPreviousDayLastValidLogbookEntry(List<LogbookEntry> periodEntries, DateTime processDate);

		LogbookEntry GetPreviousDayLogbookEntry(LogbookPeriod period, DateTime processDateUtc);

		/// <summary>
		/// The upper limit takes the next entry and a local summary time. The lower limit needs
		/// only the previous entry. Both return a TimeSpan, not an absolute time.
		/// </summary>
		TimeSpan CalculateEntryUpperLimit(LogbookEntry entry, LogbookEntry nextEntry, DateTime summaryTimeLocal);

		TimeSpan CalculateEntryLowerLimit(LogbookEntry entry, LogbookEntry previousEntry);

		/// <summary>
		/// Checks the driver login.
		/// </summary>
		/// <param name="driverId">The driver identifier.</param>
		/// <returns></returns>
		WebServiceResultDataModel<LogbookSessionInfo> CheckDriverLogin(long driverId);

		/// <summary>
		/// Returns only a status and no data, unlike the remote period and entry lookups.
		/// </summary>
		WebServiceResultStatus SendSnapshotRequest(string orgCommonId, long driverId, string requestedBy, string email,
                                                   string snapshotId, DateTime snapshotTime);

		/// <summary>
		/// Gets the remote active logbook period.
		/// </summary>
		/// <param name="driverId">The driver identifier.</param>
		/// <returns></returns>
		WebServiceResultDataModel<LogbookPeriod> GetRemoteActiveLogbookPeriod(long driverId);

		/// <summary>
		/// Gets the remote logbook entries for period.
		/// </summary>
		/// <param name="period">The period.</param>
		/// <returns></returns>
		WebServiceResultDataSetModel<LogbookEntry> GetRemoteLogbookEntriesForPeriod(LogbookPeriod period);

		/// <summary>
		/// Gets the remote logbook violations for period.
		/// </summary>
		/// <param name="period">The period.</param>
		/// <returns></returns>
		WebServiceResultDataSetModel<LogbookEntry> GetRemoteLogbookViolationsForPeriod(LogbookPeriod period);

        List<LogbookEntryWrapper> GetFilteredDayEntriesForDaySnapShot(List<LogbookEntryWrapper> entriesToFilter,
                                                                      DateTime dayDateTime);
    }
}
