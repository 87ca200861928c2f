using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    /// <summary>
    /// Contract for the hours-of-service calculations: work day, driving window, rest equivalence,
    /// duty period and certification. Durations are passed and held as doubles alongside DateTime
    /// values, so callers must keep to the unit the implementation uses for each one.
    /// </summary>
    public interface ILogbookUsManager
    {
        /// <summary>
        /// List of all valid consecutive rest durations calculated for current driving window. Each index contains the earliest entry to be counted as the heaviest
        /// qualifier from that index.
        /// </summary>
        IList<LastConsecutiveRestDurationResult> LastConsecutiveRestDurationResults { get; set; }

        /// <summary>
        /// Gets the latest log entry where a new work day was started.  For regular logbook users this is "Go On Duty" event.
        /// For regular/less logbook users this is the starter event.  For older ones it might be ON or D events.
        /// </summary>
        /// <returns>The latest logbook entry of a new work day being started.</returns>
        LogbookEntry GetStartWorkDayLogbookEntry(IList<LogbookEntry> entries, DateTime now);

        /// <summary>
        /// Duration of driving and other time counted as working time while driving and between non qualifying breaks from the start of the 10 hour equivalence.
        /// </summary>
        double TenHourEquivalenceWorkDuration { get; set; }

        /// <summary>
        /// Property for driving duration
        /// </summary>
        double DrivingDuration { get; set; }

        /// <summary>
        /// Gets duration or work duration of the user.
        /// </summary>
        /// <param name="startDateTime">Used to choose which start time to use.  If null, we will use the driver's current work day.  If a datetime, we will use the seek around method to find the work day given.</param>
        /// <param name="work">If true we count D and ON events, if false only D.</param>
        /// <param name="duration">Current drive duration</param>
        double GetDuration(DateTime? startDateTime, bool work, LogbookEntry entry, double duration, IList<LogbookEntry> entries = null);

        /// <summary>
        /// Returns a list of rest entries ordered by the list index (reset duration) asc. Each index contains the earliest entry to be counted as the heaviest
        /// qualifier from that index
        /// </summary>
        IList<LastConsecutiveRestDurationResult> GetLastConsecutiveRestDurationEntries(IList<LogbookEntry> entries, bool simulate = false, DateTime? now = null);

        /// <summary>
        /// Retrieves the driving time from the database.
        /// </summary>
        /// <param name="startDateTime">The date time given to use be the start date.</param>
        /// <param name="now">The date time for the current time.</param>
        /// <param name="work">Flag to check if we are looking for work time.</param>
        /// <param name="isRestart">Flag to check if this is the first run.  This calculates the comulative work time up to the point of truth.</param>
        /// <returns>The duration of time spent driving from the given start time to the specified now time.</returns>
        double GetDriveOrWorkDurationBetweenNowAndGivenDate(IList<LogbookEntry> entries, DateTime? startDateTime, DateTime now, bool work = true, bool isRestart = false, bool simulate = false);

        /// <summary>
        /// Property for duty period duration
        /// </summary>
        double DutyPeriodDuration { get; set; }

        /// <summary>
        /// Get the last driving time from the database.
        /// </summary>
        double TenHourEquivalenceDrivingDuration { get; set; }

        /// <summary>
        /// Gets the required sleeper berth duration for current driving window.  Needed these since GetRequiredSleeperBerthDurationForDrivingWindow
        /// calls IsRestOrSplitEquivalenceMet which returns a positive bool if either equivalence is met.  OnDuty doesn't qualify as the split equiv and
        /// Off and Sb don't qualify as the rest equivalence reaching above 15 minutes.
        /// </summary>
        double RequiredSleeperBerthDurationForCurrentDrivingWindow { get; set; }

        /// <summary>
        /// Retrieves the max day from the given list of entries that has been certified.
        /// </summary>
        /// <param name="entries">Entire list of entries to be searched for valid certified entries.</param>
        /// <returns>Nullable DateTime containing the latest date.</returns>
        DateTime? GetMostRecentDayCertified(List<LogbookEntry> entries);

        /// <summary>
        /// Saves a set of Off Duty entries where required to allow uncertified entries to be covered.
        /// </summary>
        /// <param name="certifyDateTime">date to certify entries up to.</param>
        /// <param name="isAlreadyCertified">Flag to check if these entries are already certified and we just need to add the driver certify.</param>
        /// <param name="signature">Logs the signed signature on certifying entries.</param>
        void CertifyLogbookEntries(DateTime? certifyDateTime, bool isAlreadyCertified, byte[] signature = null, bool isOldDateBeingCertified = false);

        /// <summary>
        /// Sets limits on the given entry to the duty period and driving window/timer limits
        /// </summary>
        LogbookEntry SetLimitsOnLogbookEntry(LogbookEntry entry, double dutyPeriod, double drivingWindowLeft, double drivingTimeLeft);

        /// <summary>
        /// Updates the duty period and checks if this is a new duty period.  If we are a new period the return is True, else is False.
        /// </summary>
        /// <param name="maxWorkPeriodDuration">max duration allowed for this period</param>
        /// <param name="maxPeriodDays">max duration allowed for this period</param>
        bool UpdateDutyPeriod(bool isFirstRun, double maxWorkPeriodDuration, int maxPeriodDays, LogbookRuleModel currentLogbookRuleModel);

        /// <summary>
        /// get the message dictionary for the current state
        /// </summary>
        string GetDynamicMessage(LogbookRuleModel currentRule, double drivingWindowRemaining, double drivingTimeRemaining, double dutyTime, LogbookEventType toEventType, LogbookEventType fromEventType, bool isNewPeriod, bool isNewDay, double restDuration, bool isOffOnly, out IList<LogbookInfographicModel> infographicsToSetup);

        /// <summary>
        /// Checks if the last entry is null or end work entry (OFF)
        /// </summary>
        bool LastEntryIsNullOrFinishWork();

        /// <summary>
        /// rest duration of an offBreak event entry
        /// </summary>
        double DurationAfterLastValidBreak { get; set; }

        /// <summary>
        /// Gets all the certified entries from all due to start periods covering the maxentries for a given date
        /// </summary>
        List<LogbookEntry> GetLogbookCertifiedEntriesPriorToGivenDate(DateTime currentDate, int maxDays, bool ascending, List<string> driverPeriods);

        /// <summary>
        /// Gets a list of all the uncertified days that are being shown on the rolling view - the past 15 days prior to 28 days ago.
        /// </summary>
        List<DateTime> GetUncertifiedDaysNotOnRollingView(DateTime currentDateTime);

        /// <summary>
        /// Detects the days that have not been certified within the given entries.
        /// </summary>
        List<DateTime> CheckForUncertifiedDaysInEntries(List<LogbookEntry> entries, DateTime currentDateTime, int maxDays, List<string> driverPeriods);

        /// <summary>
        /// Gets the required time that a rest period has to be taken by on the current work day.
        /// It is calcuated as the minBreakDuration being added to the start time of the current work day.
        /// </summary>
        DateTime GetWorkDayBreakDueTime(double minWorkDayBreak, DateTime startTime);

        /// <summary>
        /// Returns a list of all the log entries from the start of the current work day or from after the last valid rest
        /// if one has occured on the current work day.
        /// </summary>
        /// <param name="includeInvalidRest"> Includes rest entries that are not long enough </param>
        /// <returns>A list of filtered logbook entries.</returns>
        IList<LogbookEntry> GetWorkDayLogbookEntriesAfterLastValidRest(IList<LogbookEntry> entries, bool includeInvalidRest = false);

        /// <summary>
        /// Calculates the drive time with a Dictionary of passed Entries instead of a List or LogbookEntries
        /// </summary>
        double GetDrivingDurationFromDayEntries(IList<LogbookEntry> dayEntries, bool checkDatabase = true);

        /// <summary>
        /// Sums up the driving and on duty logbook entries for the last number of given days to calculate their toatl work duration
        /// Supplementry Information to ninety hour requirements
        /// </summary>
        double CalculateWeekWorkDuration(IList<LogbookEntry> entries, int maxDays, DateTime currentTime);

        /// <summary>
        /// Returns the Dynamic Rest message
        /// </summary>
        string GetDynamicRestOffMessage(LogbookRuleModel rule, double restDuration, double drivingDuration, double drivingWindowLeft, bool isMinBreakDurationMet, bool isEquivalenceMet, bool isOffOnly, double durationAfterLastValidBreak, double dutyTimeLeft, LogbookEventType toEventType, LogbookEventType fromEventType, bool isNewPeriod, bool isNewDay, out IList<LogbookInfographicModel> infographicsToSetup);
        /// <summary>
        /// Switches the driver's duty period to the one with the given id. The DutyPeriod enum
        /// shows 1 and 2 as the defined ids, and other values are not named by it.
        /// </summary>
        void ToggleDutyPeriod(int dutyPeriodId);

        /// <summary>
        /// Validates the current vehicles rego against the new logogin rego
        /// </summary>
        /// <param name="regoText">Current Logbook page's rego, provided by the user</param>
        /// <param name="proceed"> flag to poceed to the next page</param>
        /// <returns>validation result</returns>
        ValidationResult ValidateVehicleRego(string regoText, ref bool proceed);

        /// <summary>
        /// Validates the given odo against current odo
        /// </summary>
        ValidationResult ValidateVehicleOdo(double currentOdo, string odoText, string regoText, LogbookEventType toEventType, ref bool proceed, ref bool distanceConfirmed);

        /// <summary>
        /// Changes the current vehicleIf the given rego is not the current vehicle and the device is not moving
        /// </summary>
        void ChangeVehicleIfRequired(Driver.Core.Location.DeviceLocation currentLocation, string odoText, string regoText, DateTime currentDateTime);

        /// <summary>
        /// Changes the current logbook rule model's duration if the given parameter are valid and differ from the existings
        /// </summary>
        /// <param name="periodDays">duty period as number of days</param>
        /// <param name="periodDuration">duration duty period duration</param>
        LogbookRuleModel ChangeDutyPeriod(ILogbookManager logbookManager, int periodDays, double periodDuration);

        /// <summary>
        /// Checks whether the given duration met the minimum break duration of the given current logbook rule
        /// </summary>
        bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, double duration);

        /// <summary>
        /// TimeSpan overload of the equivalent method
        /// </summary>
        bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, TimeSpan duration);

        /// <summary>
        /// Ceates a new entry with the given data and opens the entry added infopage
        /// </summary>
        LogbookEntry CreateNewEntry(LogbookEventType eventType, DateTime entryStartTime, LogbookEntryType logbookEntryType, Driver.Core.Location.DeviceLocation currentLocation, double? enteredOdo, string attributes, RevisionType revisionType = RevisionType.None, bool isDepotOdometerValue = false);

        /// <summary>
        /// Overload to CreateNewEntry method which ignores all the location properties of the entry
        /// </summary>
        LogbookEntry CreateEntryWithoutPublish(LogbookEventType eventType, DateTime entryDateTime, LogbookEntryType logbookEntryType, double? enteredOdo, string attributes, RevisionType revisionType = RevisionType.None, bool isDepotOdometerValue = false);

        /// <summary>
        /// Starts a new work day in the logbook
        /// </summary>
        /// <param name="triggeringEntry">Entry that cause work day to start, needs to be saved first.</param>
        /// <param name="isTenHourEquivalenceReset">Boolean to determine whether or not this can reset the 10 hour equivalence duration</param>
        LogbookEntry CreateWorkDay(DateTime startWorkTime, string message, LogbookEntry triggeringEntry, bool isTenHourEquivalenceReset = false);

        /// <summary>
        /// Checks if the rest equivalence has been met for the current driving window for 28 or 67 hour rules based on data from the LastConsecutiveRestDurationEntries stored for the current driving window.
        /// </summary>
        /// <param name="entry">The entry that will end off the driving window which the equivalence will meet</param>
        bool IsRestEquivelance(IList<LastConsecutiveRestDurationResult> previousEntries, out DateTime? endTime, out LogbookEntry entry);

        /// <summary>
        /// Set up the necessary data to start the work period
        /// </summary>
        void InitWorkPeriodData();

        /// <summary>
        /// Gets the date time from the end of the last valid equivalence between now and specified dateTime.
        /// </summary>
        /// <param name="isDbLookup">Does a DB Lookup to cross reference valid break for rest equiv for simulation.</param>
        DateTime? GetLastValidEquivalenceDateTime(IList<LogbookEntry> entries, DateTime now, bool isDbLookup = true);

        /// <summary>
        /// Check restit equivalence for driving window to determine if any rest entries send backwards through the log to meet the
        /// </summary>
        bool IsRestEquivelanceMet(IList<LogbookEntry> entries, out DateTime? equivDateTime, out LogbookEntry entryToTag, bool commit = true, bool simulate = false, DateTime? now = null);

        /// <summary>
        /// Calculates the last consecutive rest duration from the list of entries
        /// </summary>
        /// <param name="isOffOnly">returns if the break entries are all off type </param>
        /// <param name="includeOffOnly">Should we include off only duration</param>
        /// <param name="getEntryEndTimeFromDb">Indicates if duration from entries should be calculatd from DB for the first entry of List. Should be true
        /// if we want to keep the unsaved entries wheire DB lookup will skip the entry in the list.</param>
        double CalculateLastConsecutiveRestDuration(IList<LogbookEntry> entries, out bool isOffOnly, bool includeOffOnly = false, bool getEntryEndTimeFromDb = true, DateTime? currentDateTime = null);

        /// <summary>
        /// Returns how much sleeper berth duration required for the current drive.
        /// </summary>
        double GetRequiredSleeperBerthDurationForDrivingWindow(IList<LogbookEntry> entries, DateTime now, bool simulate = false);

        /// <summary>
        /// Calulates driving duration based on the logbook entries provided
        /// </summary>
        double GetDrivingDuration(List<LogbookEntry> entries);

        /// <summary>
        /// Returns duty period duration from given entries
        /// </summary>
        double GetDutyPeriodDuration(List<LogbookEntry> entries, DateTime now);
    }
}
