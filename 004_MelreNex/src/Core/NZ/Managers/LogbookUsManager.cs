using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Converters;
using MelreNex.Core.Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MelreNex.Core.NZ.Managers {
    /// <summary>
    /// One instance subscribes to PendingEntriesPublishedToDatabaseMessage in its constructor, so
    /// every database publish of pending entries triggers a full recompute through
    /// InitWorkPeriodData.
    /// </summary>
    public class LogbookUsManager : ILogbookUsManager {
        private readonly IMvxMessenger _mvxMessenger;
        private readonly ILogbookManager _logbookManager;
        private readonly ITimeManager _timeManager;
        private readonly ICommonFunctions _commonFunctions;
        private readonly IVehicleManager _vehicleManager;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ILogbookNoteManager _logbookNoteManager;
        private readonly IDriverManager _driverManager;
        private readonly ILogbookRuleManager _logbookRuleManager;
        private readonly IAppSettingsManager _appSettingsManager;
        private readonly IAppCenterUtils _appCenterUtils;
        private readonly IDeviceModel _deviceModel;
        private readonly IAppConfigurationManager _appConfigurationManager;
        private readonly ILogger _logger;


        /// <summary>
        /// Durations here are in seconds and are set from outside as well as inside; CreateWorkDay
        /// zeroes DrivingDuration, TenHourEquivalenceDrivingDuration and
        /// TenHourEquivalenceWorkDuration, and InitWorkPeriodData recomputes the two equivalence
        /// values.
        /// </summary>
        public double DrivingDuration { get; set; }
        public double DutyPeriodDuration { get; set; }
        /// <summary>
        /// Added to the summed driving entries in GetDrivingDurationFromDayEntries, so a stale
        /// value here changes every driving total that method returns.
        /// </summary>
        public double TenHourEquivalenceDrivingDuration { get; set; }
        public double RequiredSleeperBerthDurationForCurrentDrivingWindow { get; set; }
        /// <summary>
        /// Read by GetDynamicMessage and compared with the rule's DurationBeforeMinBreak to decide
        /// whether a drive warning is shown; no method in this class assigns it.
        /// </summary>
        public double DurationAfterLastValidBreak { get; set; }
        /// <summary>
        /// Sum of on-duty, driving and rest seconds since the last MET_EQUIV end time, as built at
        /// the end of InitWorkPeriodData.
        /// </summary>
        public double TenHourEquivalenceWorkDuration { get; set; }
        /// <summary>
        /// Rest groups newest first, as GetLastConsecutiveRestDurationEntries returns them;
        /// replaced by InitWorkPeriodData and by non-simulated IsRestEquivelanceMet, cleared by
        /// CreateWorkDay, and read by GetDynamicMessage through IsRestEquivelance.
        /// </summary>
        public IList<LastConsecutiveRestDurationResult> LastConsecutiveRestDurationResults { get; set; }

        /// <summary>
        /// Held in a field because an MvvmCross subscription lasts only as long as its token is
        /// referenced.
        /// </summary>
        private MvxSubscriptionToken _pendingEntriesPublishedToDatabaseMessageToken;
        public LogbookUsManager(IMvxMessenger mvxMessenger,
                                ILogbookManager logbookManager,
                                ITimeManager timerManager,
                                ICommonFunctions commonFunctions,
                                IVehicleManager vehicleManager,
                                ILogbookEntryManager logbookEntryManager,
                                ILogbookNoteManager logbookNoteManager,
                                IDriverManager driverManager,
                                ILogbookRuleManager logbookRuleManager,
                                IAppSettingsManager appSettingsManager,
                                IAppConfigurationManager appConfigurationManager,
                                ILogger logger,
                                IAppCenterUtils insightUtils,
                                IDeviceModel deviceModel) {
            _mvxMessenger = mvxMessenger;
            _logbookManager = logbookManager;
            _timeManager = timerManager;
            _commonFunctions = commonFunctions;
            _vehicleManager = vehicleManager;
            _logbookEntryManager = logbookEntryManager;
            _logbookNoteManager = logbookNoteManager;
            _driverManager = driverManager;
            _logbookRuleManager = logbookRuleManager;
            _appSettingsManager = appSettingsManager;
            // The handler is delivered on the main thread; it relies on the driver, entry, rule
            // and logbook managers, which are all assigned before this line.
            _pendingEntriesPublishedToDatabaseMessageToken = _mvxMessenger.SubscribeOnMainThread<PendingEntriesPublishedToDatabaseMessage>(OnPendingEntriesPublishedToDatabaseMessage);
            _appConfigurationManager = appConfigurationManager;
            _logger = logger;
            _appCenterUtils = insightUtils;
            _deviceModel = deviceModel;
            // Starts as an empty list so IsRestEquivelance gets a non-null list before
            // InitWorkPeriodData has run; with fewer than two groups it simply returns false.
            LastConsecutiveRestDurationResults = new List<LastConsecutiveRestDurationResult>();
        }

        /// <summary>
        /// Recomputes period data first so that FindLast searches the refreshed PeriodEntryList;
        /// CurrentEntry becomes the newest state entry, or null when the list has none, and UI
        /// listeners are told afterwards.
        /// </summary>
        private void OnPendingEntriesPublishedToDatabaseMessage(PendingEntriesPublishedToDatabaseMessage obj) {
            InitWorkPeriodData();

            var currentEntry = _logbookEntryManager.PeriodEntryList.FindLast(t => t.EventType.IsState());
            _logbookEntryManager.CurrentEntry = currentEntry;

            _mvxMessenger.Publish(new EntriesHaveBeenUpdatedMessage(this, true));
        }

        /// <summary>
        /// The window starts at local midnight maxDays before currentDate; for example, 10th 15:30
        /// with maxDays 7 gives the 3rd at 00:00. The database result is copied into a new list.
        /// </summary>
        public List<LogbookEntry> GetLogbookCertifiedEntriesPriorToGivenDate(DateTime currentDate, int maxDays, bool ascending, List<string> driverPeriods) {
            var driverDate = currentDate.AddDays(-maxDays);
            var fromDate = new DateTime(driverDate.Year, driverDate.Month, driverDate.Day, 0, 0, 0);
            return new List<LogbookEntry>(GARROTODriverDatabase.GetLogbookCertifiedEntriesPeriodToGivenDate(fromDate, ascending, driverPeriods));
        }

        /// <summary>
        /// Saves a rule for the current driver's licence, reloads the active period and current
        /// rule, and starts a sync. Returns false and logs if any step throws, for example when
        /// CurrentDriver is null or DepotId has no value.
        /// </summary>
        public bool UpdateDutyPeriod(bool isFirstRun, double maxWorkPeriodDuration, int maxPeriodDays, LogbookRuleModel currentLogbookRuleModel) {
            try {
                // On first run the incoming model is ignored and replaced by fixed defaults, and
                // both maxWorkPeriodDuration and maxPeriodDays are overwritten from those defaults
                // so the saved rule stays consistent with them.
                if (isFirstRun) {
                    currentLogbookRuleModel = new LogbookRuleModel();
                    currentLogbookRuleModel.Country = "US";
                    currentLogbookRuleModel.MaxPeriodDays = 8;
                    currentLogbookRuleModel.MaxDrivingDuration = 39600;
                    currentLogbookRuleModel.MinBreak = 1800;
                    currentLogbookRuleModel.MinBreakAfterDay = 36000;
                    currentLogbookRuleModel.MinBreakAfterPeriod = 122400;
                    currentLogbookRuleModel.MaxWorkDayDuration = 50400;
                    currentLogbookRuleModel.MaxWorkPeriodDuration = 252000;
                    currentLogbookRuleModel.DurationBeforeMinBreak = 28800;
                    currentLogbookRuleModel.SplitSleeperBirthSbRequirmenet = 28800;
                    currentLogbookRuleModel.SplitSleeperBirthRestRequirmenet = 7200;
                    maxWorkPeriodDuration = currentLogbookRuleModel.MaxWorkPeriodDuration;
                    maxPeriodDays = currentLogbookRuleModel.MaxPeriodDays;
                }

                _logbookRuleManager.SaveLogbookEntryRule(currentLogbookRuleModel.Country, maxPeriodDays, currentLogbookRuleModel.MaxDrivingDuration, currentLogbookRuleModel.MaxWorkDayDuration, maxWorkPeriodDuration, currentLogbookRuleModel.DurationBeforeMinBreak, currentLogbookRuleModel.MinBreak, currentLogbookRuleModel.MinBreakAfterDay, currentLogbookRuleModel.MinBreakAfterPeriod, currentLogbookRuleModel.SplitSleeperBirthSbRequirmenet, currentLogbookRuleModel.SplitSleeperBirthRestRequirmenet, _driverManager.CurrentDriver.LicenseNo);
                // The rule is read back by the app's configured country code, not by the Country
                // value that was just saved.
                currentLogbookRuleModel = _logbookRuleManager.GetLogbookRuleByCountryAndDriver(_appConfigurationManager.CountryCode, _driverManager.CurrentDriver.LicenseNo);

                // DepotId.Value throws when the driver has no depot id; that exception lands in
                // the catch below and gives false.
                _logbookEntryManager.CurrentPeriod = _logbookManager.GetActiveLogbookPeriodByDriverId(_driverManager.CurrentDriver.DepotId.Value) as LogbookPeriod;
                var currentPeriodId = _logbookEntryManager.CurrentPeriod?.Id;

                _mvxMessenger.Publish(new StartSyncMessage(this));
                // CurrentRule is refreshed after StartSyncMessage is published, so sync listeners
                // that read CurrentRule straight away may still see the previous rule.
                _logbookRuleManager.CurrentRule = _logbookRuleManager.GetLogbookRuleByCountryAndDriver(_appConfigurationManager.CountryCode, _driverManager.CurrentDriver.LicenseNo);
                // Cleared only on the success path; if anything above throws, the prompt flag
                // keeps its earlier value.
                _logbookRuleManager.ShouldPromptForDutyPeriodChange = false;

                return true;
            } catch (Exception ex) {
                _logger.LogMessage("Error while executing ChangeDutyPeriodTask: " + ex.Message, LogLevel.Error, "ChangeDutyPeriodTask");
                return false;
            }
        }

        /// <summary>
        /// Returns an empty list when there is no current rule or driver. Otherwise it checks every
        /// day from the first state change up to the rolling window's first day; for example,
        /// MaxRollingPeriodDays 8 gives maxDays 7.
        /// </summary>
        public List<DateTime> GetUncertifiedDaysNotOnRollingView(DateTime currentDateTime) {

            if (_logbookRuleManager.CurrentRule != null && _driverManager.CurrentDriver != null) {
                var maxDays = _logbookRuleManager.CurrentRule.MaxRollingPeriodDays - 1;

                // Certified entries are fetched across all of the driver's periods by id, not only
                // the active period.
                var driverPeriods = new List<LogbookPeriod>(GARROTODriverDatabase.GetLogbookPeriodsByDriverId(_driverManager.CurrentDriver.DepotId)).Select(period => period.Id).ToList();
                var entries = GetLogbookCertifiedEntriesPriorToGivenDate(currentDateTime, maxDays, true, driverPeriods);

                return CheckForUncertifiedDaysInEntries(entries, currentDateTime, maxDays, driverPeriods);
            }

            return new List<DateTime>();
        }

        /// <summary>
        /// Limits are written only once per entry: if DRIVING_TIME_LEFT is already present the
        /// entry is returned unchanged and nothing is saved. A null entry is also returned as is.
        /// </summary>
        public LogbookEntry SetLimitsOnLogbookEntry(LogbookEntry entry, double dutyPeriod, double drivingWindowLeft, double drivingTimeLeft) {

            if (entry != null && !_commonFunctions.ContainsAttributeKey(entry.Attributes, "DRIVING_TIME_LEFT")) {
                // Each value is seconds formatted as "{0}h:{1}m"; a null result from the formatter
                // is stored as an empty string so the attribute key still exists.
                entry.Attributes = _commonFunctions.SetAttributeValue(entry.Attributes, "DRIVING_TIME_LEFT", _commonFunctions.FormatDurationToHoursMinutesFromSeconds(drivingTimeLeft, "{0}h:{1}m") ?? "");
                entry.Attributes = _commonFunctions.SetAttributeValue(entry.Attributes, "DUTY_TIME_LEFT", _commonFunctions.FormatDurationToHoursMinutesFromSeconds(dutyPeriod, "{0}h:{1}m") ?? "");
                entry.Attributes = _commonFunctions.SetAttributeValue(entry.Attributes, "DRIVING_WINDOW_LEFT", _commonFunctions.FormatDurationToHoursMinutesFromSeconds(drivingWindowLeft, "{0}h:{1}m") ?? "");
                // Marked PendingSync before saving so the changed attributes are picked up by
                // sync; the saved entry returned by the manager is handed back.
                entry.SyncStatus = SyncStatus.PendingSync;

                return _logbookEntryManager.SaveLogbookEntry(entry);
            }

            return entry;
        }

        /// <summary>
        /// Lists local dates from the driver's first state-change entry up to, but not including,
        /// the day maxDays before currentDateTime that IsDayAlreadyCertified does not find in
        /// entries.
        /// </summary>
        public List<DateTime> CheckForUncertifiedDaysInEntries(List<LogbookEntry> entries, DateTime currentDateTime, int maxDays, List<string> driverPeriods) {
            List<DateTime> result = new List<DateTime>();

            var driverDate = currentDateTime.AddDays(-maxDays).Date;

            var firstLogbookStateChangeEntry = _logbookManager.GetFirstLogbookStateChangeEntry(driverPeriods);

            if (firstLogbookStateChangeEntry != null) {

                var firstLogbookEntryDate = _timeManager.ToLocalDateTime(firstLogbookStateChangeEntry.EntryTimeStamp).GetValueOrDefault().Date;

                // For example, a first entry on the 1st and currentDateTime on the 20th with
                // maxDays 7 gives driverDate the 13th, so 12 days (1st to 12th) are checked. A
                // first entry on or after driverDate gives zero or fewer days and an empty result.
                var daysFromFirstEntryToDriverDay = (driverDate - firstLogbookEntryDate).Days;

                for (var x = 0; x < daysFromFirstEntryToDriverDay; x++) {
                    var day = firstLogbookEntryDate.AddDays(x).Date;

                    if (!_logbookEntryManager.IsDayAlreadyCertified(entries, day)) {
                        result.Add(day);
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Sums work seconds from local midnight maxDays before currentTime up to now. Entries are
        /// cast to List, so the argument must be a List&lt;LogbookEntry&gt; at runtime or an
        /// InvalidCastException is thrown.
        /// </summary>
        public double CalculateWeekWorkDuration(IList<LogbookEntry> entries, int maxDays, DateTime currentTime) {
            var weekWorkDurationSeconds = 0.0;

            var currentTimeSpan = TimeSpan.Zero;

            var currentTimeLocal = _timeManager.ToLocalDateTime(currentTime);

            var limitDateTime = new DateTime(currentTimeLocal.Year, currentTimeLocal.Month, currentTimeLocal.Day, 0, 0, 0);

            limitDateTime = limitDateTime.AddDays(-maxDays);

            // Only untagged state entries take part, so tagged entries and non-state events
            // neither add time nor split a work span.
            var filteredEntries = ((List<LogbookEntry>)entries).FindAll(i => (i.EventType.IsState() && !_commonFunctions.GetAttributeValueAsBool(i.Attributes, "TAG")));

            var lastEntry = filteredEntries.LastOrDefault();

            DateTime currentTimeCleansed;

            // When the newest filtered entry is work, the span from its start to the time
            // manager's current time (not the currentTime argument) is counted first.
            if (lastEntry != null && lastEntry.EventType.IsWork()) {
                currentTimeCleansed = _commonFunctions.CleanTime(_timeManager.CurrentDateTime);
                currentTimeSpan = currentTimeCleansed.Subtract(_commonFunctions.CleanTime(lastEntry.EntryTimeStamp.GetValueOrDefault()));
                weekWorkDurationSeconds += currentTimeSpan.TotalSeconds;
            }

            // Walks from the second newest entry backwards; lastEntry always holds the next-later
            // filtered entry, so each work entry's span ends where the following state entry
            // begins.
            for (int i = filteredEntries.Count - 2; i >= 0; --i) {
                var entry = filteredEntries[i];

                if (lastEntry != null && entry.EventType.IsWork()) {

                    var entryTime = _timeManager.ToLocalDateTime(entry.EntryTimeStamp).GetValueOrDefault();
                    var lastEntryTime = _timeManager.ToLocalDateTime(lastEntry.EntryTimeStamp.GetValueOrDefault());

                    // A work entry whose day is not before the limit day counts in full. One that
                    // starts before the limit but whose following entry falls on or after the
                    // limit day is clipped at limitDateTime. For example, a limit of the 3rd 00:00
                    // and work from the 2nd 22:00 to the 3rd 02:00 adds 7200 seconds.
                    if (_commonFunctions.CompareDatePartOnly(limitDateTime, entryTime) <= 0) {
                        currentTimeCleansed = _commonFunctions.CleanTime(lastEntryTime);
                        currentTimeSpan = currentTimeCleansed.Subtract(_commonFunctions.CleanTime(entryTime));
                        weekWorkDurationSeconds += currentTimeSpan.TotalSeconds;
                    } else if (_commonFunctions.CompareDatePartOnly(limitDateTime, lastEntryTime) <= 0) {
                        currentTimeCleansed = _commonFunctions.CleanTime(lastEntryTime);
                        currentTimeSpan = currentTimeCleansed.Subtract(limitDateTime);
                        weekWorkDurationSeconds += currentTimeSpan.TotalSeconds;
                    }

                    // Entries are in time order, so once a work entry starts before the limit day,
                    // nothing older can count and the walk stops.
                    if (_commonFunctions.CompareDatePartOnly(limitDateTime, entryTime) > 0) {
                        break;
                    }

                }

                // Updated for non-work entries too, so the next older work entry ends at whatever
                // state entry followed it.
                lastEntry = entry;
            }

            return weekWorkDurationSeconds;
        }

        /// <summary>
        /// Id 2 selects 7 days and 216000 seconds, any other positive id selects 8 days and 252000
        /// seconds, and zero or a negative id changes nothing.
        /// </summary>
        public void ToggleDutyPeriod(int dutyPeriodId) {
            if (dutyPeriodId > 0) {
                int days;
                double duration;

                if (dutyPeriodId == 2) {
                    days = 7;
                    duration = 216000;
                } else {
                    days = 8;
                    duration = 252000;
                }

                ChangeDutyPeriod(_logbookManager, days, duration);
            }
        }

        /// <summary>
        /// Fails only on a null or empty registration, and then sets proceed to false; on success
        /// proceed is left as the caller passed it.
        /// </summary>
        public ValidationResult ValidateVehicleRego(string regoText, ref bool proceed) {
            var validationResult = new ValidationResult { Success = true };

            if (string.IsNullOrEmpty(regoText)) {
                proceed = false;

                validationResult.Message = "To Drive you must have an associated vehicle"; ;
                validationResult.Success = false;
                return validationResult;
            }

            return validationResult;
        }

        /// <summary>
        /// Checks that an odometer text is present and, for an unknown registration, that it parses
        /// as a number. The VehicleModel built for an unknown vehicle is only used for the parse
        /// and is neither saved nor returned.
        /// </summary>
        public ValidationResult ValidateVehicleOdo(double currentOdo, string odoText, string regoText, LogbookEventType toEventType, ref bool proceed, ref bool distanceConfirmed) {
            var message = string.Empty;

            var validationResult = new ValidationResult { Success = true };

            if (string.IsNullOrEmpty(odoText)) {
                proceed = false;
                validationResult.Message = "Please enter your vehicle's distance reading";
                validationResult.Success = false;
                return validationResult;
            }

            // The as cast gives null both for an unknown registration and for a result that is not
            // a VehicleModel, and both are handled as an unknown vehicle.
            var enteredVehicle = _vehicleManager.GetVehicleByRegistration(regoText) as VehicleModel;

            if (enteredVehicle == null) {
                enteredVehicle = new VehicleModel();
                enteredVehicle.Registration = regoText;

                double newOdo;
                if (double.TryParse(odoText, out newOdo)) {
                    // Input is converted to kilometres by country code, matching how
                    // LastOdoReading is stored and later shown with
                    // ConvertKmForDisplayToUserLocale.
                    enteredVehicle.LastOdoReading = LocalisedDistance.ConvertToKmFromUserInput(_appConfigurationManager.CountryCode, newOdo);

                    _appCenterUtils.Report(new Exception("Logbook US Manager called in NZ APP: Line 347"), null, ReportSeverity.Error);
                } else {
                    proceed = false;
                    validationResult.Message = "This distance reading is invalid, please enter a number";
                    validationResult.Success = false;
                    return validationResult;
                }
            } else {
                _appCenterUtils.Report(new Exception("Logbook US Manager called in NZ APP: Line 364"), null, ReportSeverity.Error);
            }

            // A proceed value that the caller had already set to false still fails here, with an
            // empty message.
            if (!proceed) {
                validationResult.Message = message;
                validationResult.Success = false;
                return validationResult;
            }

            return validationResult;
        }

        /// <summary>
        /// Switches vehicles when there is no current registration or when the entered registration
        /// differs. For an unknown registration the odometer text must parse, otherwise the method
        /// returns without changing anything.
        /// </summary>
        public void ChangeVehicleIfRequired(DeviceLocation currentLocation, string odoText, string regoText, DateTime currentDateTime) {
            var currentVehicle = _vehicleManager.CurrentVehicle;
            var newVehicle = (_vehicleManager.GetVehicleByRegistration(regoText) as VehicleModel);

            // A known vehicle keeps its stored LastOdoReading; odoText is applied only when a new
            // VehicleModel is built for an unknown registration.
            if (newVehicle == null) {
                newVehicle = new VehicleModel();
                newVehicle.Registration = regoText;

                double newOdo;
                if (double.TryParse(odoText, out newOdo)) {
                    newVehicle.LastOdoReading = LocalisedDistance.ConvertToKmFromUserInput(_appConfigurationManager.CountryCode, newOdo);
                }else {
                    return;
                }
            }

            if (currentVehicle == null || string.IsNullOrEmpty(currentVehicle.Registration)) {
                ChangeVehicle(currentVehicle, newVehicle, currentLocation, currentDateTime);
                return;
            }


            // C# string != is an ordinal, case-sensitive comparison, so registrations that differ
            // only in letter case count as a vehicle change.
            if (currentVehicle.Registration != newVehicle.Registration) {
                ChangeVehicle(currentVehicle, newVehicle, currentLocation, currentDateTime);
            }

        }

        /// <summary>
        /// A null oldVehicle is treated like one with no registration. The vehicle id
        /// saved is that of _vehicleManager.CurrentVehicle after the odometer updates, not the
        /// newVehicle argument.
        /// </summary>
        public void ChangeVehicle(VehicleModel oldVehicle, VehicleModel newVehicle, DeviceLocation location, DateTime currentDateTime) {
            // The old vehicle's odometer is written first and the new one second, which matters
            // because the vehicle id saved next is read from CurrentVehicle after these updates;
            // CurrentVehicle must be non-null at that point.
            if (oldVehicle != null && !string.IsNullOrEmpty(oldVehicle.Registration)) {
                _vehicleManager.UpdateVehicleOdo(oldVehicle.Registration, oldVehicle.LastOdoReading);
            }

            _vehicleManager.UpdateVehicleOdo(newVehicle.Registration, newVehicle.LastOdoReading);

            _appSettingsManager.SaveVehicleId(_vehicleManager.CurrentVehicle.DepotId);


            // Without an active period only the odometers and saved vehicle id change; no entry,
            // note, list update or UI message is produced.
            if (_logbookEntryManager.CurrentPeriod != null) {
                // The VehicleChange entry records the new vehicle's odometer in kilometres and its
                // registration, and is queued for upload as an automatic entry.
                var entry = _logbookManager.SaveLogbookEntry(_logbookEntryManager.CurrentPeriod, LogbookEventType.VehicleChange, LogbookEntryType.Automatic, LogbookEntryDepotStatus.PendingUpload, currentDateTime, newVehicle.LastOdoReading, newVehicle.Registration, string.Empty, null, RevisionType.Unchanged, OdometerReadingSourceEnum.Blank);

                if (location != null) {
                    // The entry returned by the location update replaces the saved one, so the
                    // note and the in-memory list below use that updated entry.
                    entry = _logbookManager.UpdateLogbookEntryLocation(entry.Id, location, LabelUtil.ManualLocationTextPrefix);
                }

                var newMessage = string.Empty;

                var distanceUnit = LocalisedDistance.GetDistanceUnit(_appConfigurationManager.CountryCode);

                // Text takes the form "Vehicle changed to REG (odometer unit)" when there was no
                // previous registration, and otherwise names both vehicles with their odometers in
                // the locale's unit.
                if (oldVehicle == null || string.IsNullOrEmpty(oldVehicle.Registration)) {
                    newMessage = string.Format("Vehicle changed to {0} ({1})", newVehicle.Registration, (_commonFunctions.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(_appConfigurationManager.CountryCode, newVehicle.LastOdoReading, 2)) + " " + distanceUnit));
                } else {
                    newMessage = string.Format("Vehicle changed from {0} ({1}) to {2} ({3})", oldVehicle.Registration, (_commonFunctions.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(_appConfigurationManager.CountryCode, oldVehicle.LastOdoReading, 2)) + " " + distanceUnit), newVehicle.Registration, (_commonFunctions.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(_appConfigurationManager.CountryCode, newVehicle.LastOdoReading, 2)) + " " + distanceUnit));
                }

                _logbookNoteManager.SaveLogbookEntryNote(entry.Id, newMessage, LogbookNoteType.Automatic);

                // Appended to PeriodEntryList by hand so in-memory calculations see the change
                // without reloading the period.
                _logbookEntryManager.PeriodEntryList.Add(entry);

                //Now send message to UI that there has been a change in the vehicle
                var vehicleHasBeenChangedMessage = new VehicleHasBeenUpdatedMessage(this);
                vehicleHasBeenChangedMessage.NewVehicle = newVehicle;
                _mvxMessenger.Publish(vehicleHasBeenChangedMessage);
            }
        }

        /// <summary>
        /// Copies every field of the current rule except period days and work period duration,
        /// saves it for the driver's licence, reloads it by country code, refreshes the driver's
        /// period ids and active period, and makes the reloaded rule current. CurrentRule and
        /// CurrentDriver must both be non-null.
        /// </summary>
        public LogbookRuleModel ChangeDutyPeriod(ILogbookManager logbookManager, int periodDays, double periodDuration) {

            var currentRule = this._logbookRuleManager.CurrentRule;

            _logbookRuleManager.SaveLogbookEntryRule(currentRule.Country, periodDays, currentRule.MaxDrivingDuration,
                currentRule.MaxWorkDayDuration, periodDuration, currentRule.DurationBeforeMinBreak, currentRule.MinBreak, currentRule.MinBreakAfterDay, currentRule.MinBreakAfterPeriod, currentRule.SplitSleeperBirthSbRequirmenet, currentRule.SplitSleeperBirthRestRequirmenet, this._driverManager.CurrentDriver.LicenseNo);

            var rule = this._logbookRuleManager.GetLogbookRuleByCountryAndDriver(this._appConfigurationManager.CountryCode, this._driverManager.CurrentDriver.LicenseNo);

            // A driver without a depot id is looked up with id 0, unlike UpdateDutyPeriod, which
            // reads DepotId.Value.
            _logbookEntryManager.CurrentDriverPeriods = logbookManager.GetLogbookPeriodsIdByDriverId(this._driverManager.CurrentDriver.DepotId ?? 0);

            _logbookEntryManager.CurrentPeriod = logbookManager.GetActiveLogbookPeriodByDriverId(_driverManager.CurrentDriver.DepotId ?? 0) as LogbookPeriod;
            var currentPeriodId = _logbookEntryManager.CurrentPeriod?.Id;

            this._logbookRuleManager.CurrentRule = rule;
            return rule;
        }

        /// <summary>
        /// With a MinBreak of 1800, a duration of 1800 seconds returns true and 1799 returns false.
        /// </summary>
        public bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, double duration) {
            //Minimum duration doesn't have to be exceeded, it just has to be met
            return duration >= currentRule.MinBreak;
        }

        /// <summary>
        /// Same comparison as the double overload, using the TimeSpan's total seconds, so
        /// fractional seconds count.
        /// </summary>
        public bool HasMinimumRequiredBreakDurationMet(LogbookRuleModel currentRule, TimeSpan duration) {
            //Minimum duration doesn't have to be exceeded, it just has to be met
            return duration.TotalSeconds >= currentRule.MinBreak;
        }

        /// <summary>
        /// True when GetLastValidLogbookEntry finds nothing in the current DayEntries or when the
        /// entry it returns is FinishWork.
        /// </summary>
        public bool LastEntryIsNullOrFinishWork() {
            var dayEntries = _logbookEntryManager.DayEntries;
            var lastEntry = _logbookManager.GetLastValidLogbookEntry(dayEntries, true);

            return lastEntry == null || (lastEntry != null && lastEntry.EventType == LogbookEventType.FinishWork);
        }

        /// <summary>
        /// Adds a certification entry for the given day, notes it with the driver's name and asks
        /// for a snapshot of that day's entries. Nothing happens when the day is already certified,
        /// there is no active period, or certifyDateTime is null. Any exception is reported and
        /// logged, not rethrown.
        /// </summary>
        public void CertifyLogbookEntries(DateTime? certifyDateTime, bool isAlreadyCertified, byte[] signature = null, bool isOldDateBeingCertified = false) {
            try {
                // One identifier is stored as the certification entry's attributes and also sent
                // in the snapshot message, which links the snapshot to the entry.
                var snapshotIdentifier = _commonFunctions.GetSnapshotIdentifier(Guid.NewGuid());
                // Computed before the null check on certifyDateTime, but used only inside the
                // branch where the date is non-null.
                DateTime certifiedToBeDateToUtc = _timeManager.ToUniversalTime(certifyDateTime.GetValueOrDefault());

                _logbookEntryManager.CurrentDriverPeriods = _logbookManager.GetLogbookPeriodsIdByDriverId(this._driverManager.CurrentDriver.DepotId ?? 0);
                var currentPeriod = _logbookManager.GetActiveLogbookPeriodByDriverId(_driverManager.CurrentDriver.DepotId ?? 0) as LogbookPeriod;

                if (currentPeriod != null && certifyDateTime != null) {
                    var currentPeriodId = currentPeriod.Id;

                    if (!isAlreadyCertified) {
                        // Every state entry across all of the driver's periods is converted before
                        // filtering, so days that fall in older periods can be certified too.
                        var entries = LogbookEntryConverter.Convert(_logbookEntryManager.GetAllStateLogbookEntriesForDriver(_logbookEntryManager.CurrentDriverPeriods), true, _commonFunctions, _timeManager);
                        var dayEntries = _logbookManager.GetFilteredDayEntriesForDaySnapShot(entries, certifyDateTime.Value);

                        var lastDayEntry = dayEntries.LastOrDefault();

                        // The certification is filed under the period of the day's last entry when
                        // there is one, so certifying an earlier day lands in that day's period
                        // instead of the active one.
                        if (lastDayEntry != null) {
                            currentPeriodId = lastDayEntry.PeriodId;
                        }

                        LogbookEntry certificationEntry = new LogbookEntry {
                            EventType = LogbookEventType.User,
                            EntryTimeStamp = _timeManager.ToUniversalTime(DateUtil.EndOfDay(certifyDateTime.Value)),
                            Period = currentPeriodId,
                            EntryType = LogbookEntryType.Automatic,
                            SyncStatus = SyncStatus.PendingSync,
                            Attributes = snapshotIdentifier,
                            Order = LogbookEventType.User.GetEventOrderHintUs(),
                            DriverSignature = signature,
                            TimeStamp = _timeManager.CurrentDateTime,
                            Device = _deviceModel.DeviceID
                        };

                        var saveCertificationEntry = _logbookEntryManager.SaveLogbookEntry(certificationEntry);

                        // Only certifications that belong to the active period go into the
                        // in-memory PeriodEntryList, which holds only that period's entries.
                        if (currentPeriodId == currentPeriod.Id) {
                            _logbookEntryManager.PeriodEntryList.Add(saveCertificationEntry);
                        }

                        // The certification itself is added to the day entries so the snapshot
                        // contains it.
                        dayEntries.Add(LogbookEntryConverter.Convert(certificationEntry, _timeManager.CurrentDateTime));

                        String description = $"I {_driverManager.CurrentDriver.Name}, certify that the information contained thereon is true and correct";

                        _logbookNoteManager.SaveLogbookEntryNote(saveCertificationEntry.Id, description, LogbookNoteType.Automatic);

                        var takeSnapshotMessage = new TakeSnapshotMessage(this, snapshotIdentifier, certifiedToBeDateToUtc, dayEntries, null, "System", signature);
                        this._mvxMessenger.Publish(takeSnapshotMessage);
                    }
                }
            }
            catch (Exception e) {

                var reportData = new Dictionary<string, string>();
                reportData.Add("stacktrace", e.StackTrace);

                _appCenterUtils.Report(new Exception("Error while executing CertifyLogbookEntries: " + e.Message), reportData);

                _logger.LogMessage("Error while executing CertifyLogbookEntries: " + e.Message, LogLevel.Error, "CertifyLogbookEntries");
            }
        }

        /// <summary>
        /// Shared by the message builders so every hours-and-minutes value uses the same
        /// "{0}h:{1}m" pattern.
        /// </summary>
        public string GetDurationAsHoursMinutes(double seconds) {
            return _commonFunctions.FormatDurationToHoursMinutesFromSeconds(seconds, "{0}h:{1}m");
        }

        /// <summary>
        /// Picks the status text and icons for a change from fromEventType to toEventType. With no
        /// current entry it returns the new-duty-period message. Moves to driving, to rest or
        /// FinishWork, or to on-duty from a rest state are handed to GetDynamicRestOffMessage,
        /// which replaces infographicsToSetup. Any other target type returns an empty string and an
        /// empty list.
        /// </summary>
        public string GetDynamicMessage(LogbookRuleModel currentRule, double drivingWindowRemaining, double drivingTimeRemaining, double dutyTime,
            LogbookEventType toEventType, LogbookEventType fromEventType, bool isNewPeriod, bool isNewDay, double restDuration, bool isOffOnly, out IList<LogbookInfographicModel> infographicsToSetup) {

            string restMessage = "";

            infographicsToSetup = new List<LogbookInfographicModel>();

            if (_logbookEntryManager.CurrentEntry == null) {
                restMessage = LabelUtil.StartNewDutyPeriodMessage;
                infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DutyResetIcon }));
                return restMessage;
            }

            // Driving is limited by whichever runs out first; for example, 3600 seconds of window
            // and 5400 of driving time shows 3600 as the time remaining.
            var smallerDurationOfTheTwo = Math.Min(drivingWindowRemaining, drivingTimeRemaining);

            if (toEventType == LogbookEventType.Driving) {
                if (fromEventType.IsRest() || (fromEventType == LogbookEventType.FinishWork)) {


                    LogbookEntry entry;
                    DateTime? endTime;
                    // Only the boolean is used here; the end time and entry it returns are
                    // discarded.
                    var metEquivalence = IsRestEquivelance(this.LastConsecutiveRestDurationResults, out endTime, out entry);

                    var isMetMinimumRequiredRest = HasMinimumRequiredBreakDurationMet(currentRule, restDuration);

                    restMessage = GetDynamicRestOffMessage(currentRule, restDuration, drivingTimeRemaining, drivingWindowRemaining, isMetMinimumRequiredRest, metEquivalence, isOffOnly, DurationAfterLastValidBreak, dutyTime, toEventType, fromEventType, isNewPeriod, isNewDay, out infographicsToSetup);
                } else {
                    // Driving is flagged when either limit is used up, or when time since the last
                    // valid break has reached DurationBeforeMinBreak and the current rest is
                    // shorter than MinBreak. Both warnings show drivingWindowRemaining as the
                    // on-duty figure.
                    if (drivingWindowRemaining <= 0 || drivingTimeRemaining <= 0) {
                        restMessage = string.Format("You have been on duty for {0}. WARNING: Driving will result in a violation.", GetDurationAsHoursMinutes(drivingWindowRemaining));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DrivingWindowStandardIcon, Value = GetDurationAsHoursMinutes(drivingWindowRemaining) }));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DrivingWindowWarningIcon }));
                    } else if (DurationAfterLastValidBreak >= currentRule.DurationBeforeMinBreak && restDuration < currentRule.MinBreak) {

                        restMessage = string.Format("You have been on duty for {0}. WARNING: Driving will result in a violation.", GetDurationAsHoursMinutes(drivingWindowRemaining));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DrivingWindowStandardIcon, Value = GetDurationAsHoursMinutes(drivingWindowRemaining) }));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DrivingWindowWarningIcon }));
                    } else {
                        restMessage = string.Format("You have been on duty for {0}. You have {1} of driving time remaining.", GetDurationAsHoursMinutes(drivingWindowRemaining), GetDurationAsHoursMinutes(smallerDurationOfTheTwo));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DrivingWindowStandardIcon, Value = GetDurationAsHoursMinutes(drivingWindowRemaining) }));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.TimeRemainingIcon, Value = GetDurationAsHoursMinutes(smallerDurationOfTheTwo) }));
                    }
                }
            } else if (toEventType.IsRest() || toEventType == LogbookEventType.FinishWork) {
                if (fromEventType.IsRest() || (fromEventType == LogbookEventType.FinishWork)) {

                    LogbookEntry entry;
                    DateTime? endTime;
                    var metEquivalence = IsRestEquivelance(this.LastConsecutiveRestDurationResults, out endTime, out entry);

                    var isMetMinimumRequiredRest = HasMinimumRequiredBreakDurationMet(currentRule, restDuration);

                    restMessage = GetDynamicRestOffMessage(currentRule, restDuration, drivingTimeRemaining, drivingWindowRemaining, isMetMinimumRequiredRest, metEquivalence, isOffOnly, DurationAfterLastValidBreak, dutyTime, toEventType, fromEventType, isNewPeriod, isNewDay, out infographicsToSetup);
                } else {

                    // Moving from a work state into rest: remaining time is shown first and a
                    // recommended rest is appended.
                    var smallerDurationOfTheTwo2 = Math.Min(drivingWindowRemaining, drivingTimeRemaining);

                    restMessage = string.Format("You have been on duty for {0}. You have {1} driving time remaining.", GetDurationAsHoursMinutes(drivingWindowRemaining), GetDurationAsHoursMinutes(smallerDurationOfTheTwo2));

                    infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DrivingWindowStandardIcon, Value = GetDurationAsHoursMinutes(drivingWindowRemaining) }));
                    infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.TimeRemainingIcon, Value = GetDurationAsHoursMinutes(smallerDurationOfTheTwo2) }));

                    // If any of window, driving time or duty time is at most 1800 seconds, the
                    // longer MinBreakAfterDay rest is recommended in hours; otherwise the MinBreak
                    // rest is recommended in minutes. For example, window 7200, driving 1500 and
                    // duty 9000 selects MinBreakAfterDay.
                    if (drivingWindowRemaining <= 1800 || drivingTimeRemaining <= 1800 || dutyTime <= 1800) {
                        restMessage = string.Format("{0} Recommended rest: at least {1} hrs", restMessage, _commonFunctions.FormatSecondsToHours(currentRule.MinBreakAfterDay));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.GenericRestIcon, Value = string.Format("{0} hrs", _commonFunctions.FormatSecondsToHours(currentRule.MinBreakAfterDay)) }));

                    } else {
                        restMessage = string.Format("{0} Recommended rest: at least {1} min.", restMessage, _commonFunctions.FormatSecondsToMinutes(currentRule.MinBreak));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.GenericRestIcon, Value = string.Format("{0} min", _commonFunctions.FormatSecondsToMinutes(currentRule.MinBreak)) }));
                    }
                }
            } else if (toEventType == LogbookEventType.OnDuty || toEventType == LogbookEventType.OnDutyNotDriving) {

                if (fromEventType == LogbookEventType.Driving) {
                    // The third branch is reached only when the break threshold has not been
                    // reached and drivingWindowRemaining is zero or less; it shows the same text
                    // as the first, formatted in hours and minutes.
                    if (DurationAfterLastValidBreak >= currentRule.DurationBeforeMinBreak) {
                        restMessage = string.Format("You have been on duty for {0}. You have {1} driving time remaining. To drive, sufficient rest is required.", GetDurationAsHoursMinutes(DurationAfterLastValidBreak), _commonFunctions.FormatDuration(smallerDurationOfTheTwo));

                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DrivingWindowStandardIcon, Value = GetDurationAsHoursMinutes(DurationAfterLastValidBreak) }));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.TimeRemainingIcon, Value = _commonFunctions.FormatDurationToHoursMinutesFromSeconds(smallerDurationOfTheTwo, "{0}h:{1}m") }));
                    } else if (DurationAfterLastValidBreak < currentRule.DurationBeforeMinBreak && drivingWindowRemaining > 0) {
                        restMessage = string.Format("You have been on duty for {0}. You have {1} of driving time remaining.", GetDurationAsHoursMinutes(DurationAfterLastValidBreak), _commonFunctions.FormatDurationToHoursMinutesFromSeconds(smallerDurationOfTheTwo, "{0}h:{1}m"));

                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DrivingWindowStandardIcon, Value = GetDurationAsHoursMinutes(DurationAfterLastValidBreak) }));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.TimeRemainingIcon, Value = _commonFunctions.FormatDurationToHoursMinutesFromSeconds(smallerDurationOfTheTwo, "{0}h:{1}m") }));
                    } else {
                        restMessage = string.Format("You have been on duty for {0}. You have {1} driving time remaining. To drive, sufficient rest is required.", GetDurationAsHoursMinutes(DurationAfterLastValidBreak), _commonFunctions.FormatDurationToHoursMinutesFromSeconds(smallerDurationOfTheTwo, "{0}h:{1}m"));

                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DrivingWindowStandardIcon, Value = GetDurationAsHoursMinutes(DurationAfterLastValidBreak) }));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.TimeRemainingIcon, Value = _commonFunctions.FormatDurationToHoursMinutesFromSeconds(smallerDurationOfTheTwo, "{0}h:{1}m") }));
                    }
                } else {
                    LogbookEntry entry;
                    DateTime? endTime;
                    var metEquivalence = IsRestEquivelance(this.LastConsecutiveRestDurationResults, out endTime, out entry);

                    var isMetMinimumRequiredRest = HasMinimumRequiredBreakDurationMet(currentRule, restDuration);

                    restMessage = GetDynamicRestOffMessage(currentRule, restDuration, drivingTimeRemaining, drivingWindowRemaining, isMetMinimumRequiredRest, metEquivalence, isOffOnly, DurationAfterLastValidBreak, dutyTime, toEventType, fromEventType, isNewPeriod, isNewDay, out infographicsToSetup);
                }
            }

            return restMessage;
        }

        /// <summary>
        /// Builds rest-related text in two stages. A new period or a day-length rest sets the text
        /// first. Then, unless isNewDay is set, the split-sleeper or rest-length branches overwrite
        /// the text while still appending icons, so the list can hold icons from both stages. For
        /// example, isNewPeriod with split-sleeper equivalence met gives split-sleeper text with
        /// both the forty-hour and split-sleeper icons.
        /// </summary>
        public string GetDynamicRestOffMessage(LogbookRuleModel rule, double restDuration, double drivingDuration, double drivingWindowLeft, bool isMinBreakDurationMet, bool isEquivalenceMet, bool isOffOnly, double durationAfterLastValidBreak, double dutyTimeLeft, LogbookEventType toEventType, LogbookEventType fromEventType, bool isNewPeriod, bool isNewDay, out IList<LogbookInfographicModel> infographicsToSetup) {

            var restDurationFormatted = GetDurationAsHoursMinutes(restDuration);

            // Uses the smaller of window and driving time; for example, a window of 3000 and
            // driving of 5000 formats 3000 seconds.
            var drivingTimeLeftFormatted = GetDurationAsHoursMinutes((drivingWindowLeft <= drivingDuration) ? drivingWindowLeft : drivingDuration);

            // This default text is kept only when no branch below replaces it.
            var msg = string.Format(LabelUtil.RestTimeDurationMessage, restDurationFormatted);

            infographicsToSetup = new List<LogbookInfographicModel>();

            if (isNewPeriod) {
                msg = string.Format("You have rested for {0}. {1}hr restart is satisfied.", restDurationFormatted, _commonFunctions.FormatSecondsToHours(rule.MinBreakAfterPeriod));

                infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.RestIcon, Value = restDurationFormatted }));
                infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.FortyHourIcon, Label = _commonFunctions.FormatSecondsToHours(rule.MinBreakAfterPeriod) }));

                if (toEventType.IsWork()) {
                    msg += (" You will start a new Duty period.");
                    infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DutyResetIcon }));
                }

            } else if (restDuration >= rule.MinBreakAfterDay | isNewDay) {
                msg = string.Format("You have rested for {0}. {1}hr rest is satisfied.", restDurationFormatted, _commonFunctions.FormatSecondsToHours(rule.MinBreakAfterDay));

                infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.RestIcon, Value = restDurationFormatted }));
                infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.TenHourIcon, Label = string.Format("{0} hr", _commonFunctions.FormatSecondsToHours(rule.MinBreakAfterDay)) }));

                if (toEventType.IsWork()) {
                    // The violation warning needs both the driving window and duty time left to be
                    // at most 60 seconds; otherwise the reset message is used.
                    if (toEventType == LogbookEventType.Driving && drivingWindowLeft <= 60 && dutyTimeLeft <= 60) {
                        msg += (" WARNING: Driving will result in a violation.");
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DrivingWindowWarningIcon }));
                    } else {
                        msg += (" You have reset your Driving Limits.");
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.ResetDrivingLimitIcon }));
                    }
                }
            }
            // Runs after either branch above whenever isNewDay is false, so an isNewPeriod message
            // is replaced here too.
            if (!isNewDay) {
                if (isEquivalenceMet) {
                    msg = string.Format("You have rested for {0}. Split-sleeper rest is satisfied.", restDurationFormatted);

                    infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.RestIcon, Value = restDurationFormatted }));
                    infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.SplitSleeperIcon }));

                    if (toEventType.IsWork()) {
                        msg += (" You will reset your Driving Limits.");
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.ResetDrivingLimitIcon }));
                    }

                } else if (drivingWindowLeft > 60 && drivingDuration > 60) { //60 Seconds to account for flooring duration seconds e.g  1.9 seconds will be 1 after flooring)

                    // Rest is placed in one of four bands: under MinBreak, MinBreak up to
                    // MinBreakAfterDay, MinBreakAfterDay up to MinBreakAfterPeriod, and at or
                    // above MinBreakAfterPeriod, the last giving only the plain rested text. For
                    // example, with MinBreak 1800 and MinBreakAfterDay 36000, a rest of 7200
                    // seconds reports the MinBreak rest as satisfied.
                    if (restDuration < rule.MinBreak) {
                        msg = string.Format("You have rested for {0}.", restDurationFormatted);

                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.RestIcon, Value = restDurationFormatted }));

                    } else if (restDuration >= rule.MinBreak && restDuration < rule.MinBreakAfterDay) {
                        msg = string.Format("You have rested for {0}. {1} min rest is satisfied.", restDurationFormatted, _commonFunctions.FormatSecondsToMinutes(rule.MinBreak));

                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.RestIcon, Value = restDurationFormatted }));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.TenHourIcon, Label = string.Format("{0} min", _commonFunctions.FormatSecondsToMinutes(rule.MinBreak)) }));
                    } else if (restDuration >= rule.MinBreakAfterDay && restDuration < rule.MinBreakAfterPeriod) {
                        msg = string.Format("You have rested for {0}. {1}hr rest is satisfied.", restDurationFormatted, _commonFunctions.FormatSecondsToHours(rule.MinBreakAfterDay));

                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.RestIcon, Value = restDurationFormatted }));
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.TenHourIcon, Label = string.Format("{0} hr", _commonFunctions.FormatSecondsToHours(rule.MinBreakAfterDay)) }));
                    } else {
                        msg = string.Format("You have rested for {0}.", restDurationFormatted);

                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.RestIcon, Value = restDurationFormatted }));
                    }

                    // Driving time remaining is appended only when moving to a state that is
                    // neither rest nor FinishWork.
                    if (!toEventType.IsRest() && toEventType != LogbookEventType.FinishWork) {
                        msg += string.Format(" You have {0} driving time remaining.", drivingTimeLeftFormatted);
                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.TimeRemainingIcon, Value = drivingTimeLeftFormatted }));
                    }
                } else if (drivingWindowLeft <= 60 || drivingDuration <= 60) {
                    if (restDuration < rule.MinBreakAfterDay) {
                        msg = string.Format("You have rested for {0}.", restDurationFormatted);

                        infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.RestIcon, Value = restDurationFormatted }));

                        if (!toEventType.IsRest() && toEventType != LogbookEventType.FinishWork) {
                            msg += string.Format(" You have {0} driving time remaining.", drivingTimeLeftFormatted);
                            infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.TimeRemainingIcon, Value = drivingTimeLeftFormatted }));
                        }

                        if (toEventType == LogbookEventType.Driving) {
                            msg += (" WARNING: Driving will result in a violation.");
                            infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.DrivingWindowWarningIcon }));
                        } else {
                            // A move from one rest state to another drops every earlier icon,
                            // keeps only the rest icon, and returns the plain rested text without
                            // the rest-required sentence.
                            if (fromEventType.IsRest() || fromEventType == LogbookEventType.FinishWork) {
                                if (toEventType.IsRest() || toEventType == LogbookEventType.FinishWork) {

                                    msg = string.Format("You have rested for {0}.", restDurationFormatted);
                                    infographicsToSetup = new List<LogbookInfographicModel>();
                                    infographicsToSetup.Add((new LogbookInfographicModel { Type = LogbookInfographicEnum.RestIcon, Value = restDurationFormatted }));

                                    return msg;
                                }
                            }

                            msg += string.Format(" To drive, sufficient rest is required.");
                        }
                    }
                }
            }

            return msg;
        }

        /// <summary>
        /// Rebuilds the driver's period ids and active period, then the start of the work day, the
        /// work-day break due time, rest groups and equivalence durations. If the driver has no
        /// active period it returns early and the derived properties keep their earlier values.
        /// </summary>
        public void InitWorkPeriodData() {
            _logbookEntryManager.CurrentDriverPeriods = _logbookManager.GetLogbookPeriodsIdByDriverId(this._driverManager.CurrentDriver.DepotId ?? 0);
            _logbookEntryManager.CurrentPeriod = _logbookManager.GetActiveLogbookPeriodByDriverId(_driverManager.CurrentDriver.DepotId ?? 0) as LogbookPeriod;

            if (_logbookEntryManager.CurrentPeriod == null) {
                return;
            }

            // The entry manager is updated before PeriodEntryList is read, so every calculation
            // below uses the refreshed list.
            _logbookEntryManager.Update(false);

            _logbookEntryManager.LastStartWorkDayEntry = GetStartWorkDayLogbookEntry(_logbookEntryManager.PeriodEntryList, _timeManager.CurrentDateTime);
            // CurrentRule must be set here; the due time is counted from the start-of-work-day
            // entry, or from now when none is found.
            _logbookRuleManager.WorkDayLimitDueTime = _logbookEntryManager.LastStartWorkDayEntry != null ? GetWorkDayBreakDueTime(_logbookRuleManager.CurrentRule.MinBreakAfterDay, _logbookEntryManager.LastStartWorkDayEntry.EntryTimeStamp.GetValueOrDefault()) : GetWorkDayBreakDueTime(_logbookRuleManager.CurrentRule.MinBreakAfterDay, _timeManager.CurrentDateTime);

            var entries = _logbookEntryManager.PeriodEntryList;

            // Must be computed before GetTenHourEquivalenceRestDuration below, which takes these
            // groups as input.
            LastConsecutiveRestDurationResults = GetLastConsecutiveRestDurationEntries(entries);

            // Null when a start-of-work-day entry is reached before any MET_EQUIV entry; both
            // equivalence durations are then 0.
            var lastValidEquivalenceTimeStamp = GetLastValidEquivalenceDateTime(_logbookEntryManager.PeriodEntryList, _timeManager.CurrentDateTime);
            TenHourEquivalenceDrivingDuration = GetDriveOrWorkDurationBetweenNowAndGivenDate(_logbookEntryManager.PeriodEntryList, lastValidEquivalenceTimeStamp, _timeManager.CurrentDateTime, true, true);

            var tenHourEquivalenceWorkDuration = GetDriveOrWorkDurationBetweenNowAndGivenDate(_logbookEntryManager.PeriodEntryList, lastValidEquivalenceTimeStamp, _timeManager.CurrentDateTime, false, true);

            var tenHourEquivalenceRestDuration = _logbookManager.GetTenHourEquivalenceRestDuration(LastConsecutiveRestDurationResults, lastValidEquivalenceTimeStamp);

            // For example, 3600 on-duty seconds, 7200 driving seconds and 1800 rest seconds give
            // 12600.
            TenHourEquivalenceWorkDuration = tenHourEquivalenceWorkDuration + TenHourEquivalenceDrivingDuration + tenHourEquivalenceRestDuration;
        }

        /// <summary>
        /// Groups consecutive untagged rest and FinishWork entries, walking from newest to oldest;
        /// an untagged non-rest state entry closes the open group. The walk stops at a MET_EQUIV
        /// entry or a start-of-work-day entry, so results are newest first. With simulate, end
        /// times come from the list and now instead of the entry manager's stored end times.
        /// </summary>
        public IList<LastConsecutiveRestDurationResult> GetLastConsecutiveRestDurationEntries(IList<LogbookEntry> entries, bool simulate = false, DateTime? now = null) {
            double durationSeconds = 0;
            var lastConsecutiveRestDurations = new List<LastConsecutiveRestDurationResult>();
            var index = entries.Count - 1;
            bool isFirstEntry = true;

            var groupedResult = new LastConsecutiveRestDurationResult();

            double continuousSleeperDurationSeconds = 0;
            bool metEquivalenceStartWorkDay = false;

            while (index >= 0) {
                var i = index--;

                var entry = entries[i];
                // Non-state events are skipped entirely, apart from Unidentified entries, which
                // can close a group and stop the walk.
                if (entry.EventType.IsState() || entry.EventType == LogbookEventType.Unidentified) {

                    var timeStamp = simulate ? _logbookEntryManager.GetEntryEndTime(entries, entry, now, false) : _logbookEntryManager.GetEntryEndTime(entry);

                    // Once an entry with MET_EQUIV_STARTWORKDAY is seen, this and every older
                    // group is marked as inside the equivalence window, until a MET_EQUIV entry
                    // closing a group clears the flag.
                    if (_commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV_STARTWORKDAY")) {
                        metEquivalenceStartWorkDay = true;
                    }

                    groupedResult.IsInsideEquivalenceWindow = metEquivalenceStartWorkDay;

                    var isRestEntryAdded = false;

                    if (entry.EventType.IsRest() || entry.EventType == LogbookEventType.FinishWork) {
                        // TAG is compared with the exact string "TRUE", while MET_EQUIV is read as
                        // a boolean; a rest entry with either set is not added and is handled like
                        // a non-rest entry below.
                        if (!_commonFunctions.GetAttributeValue(entry.Attributes, "TAG").Equals("TRUE") && !_commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV")) {
                            groupedResult.Entries.Add(entry);
                            durationSeconds += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, timeStamp);

                            // continuousSleeperDurationSeconds is the length of a single SB entry;
                            // a non-SB rest entry zeroes it and clears IsSleeperOnly for the
                            // group.
                            if (entry.EventType != LogbookEventType.SB) {
                                groupedResult.IsSleeperOnly = false;
                                continuousSleeperDurationSeconds = 0;
                            } else {
                                continuousSleeperDurationSeconds = _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, timeStamp);
                            }

                            // An SB entry lasting at least 28800 and under 35999 seconds marks the
                            // group. For example, 30000 seconds qualifies and 36000 does not.
                            // Because the walk goes backwards, an older qualifying SB entry in the
                            // same group overwrites the sleeper fields.
                            if (continuousSleeperDurationSeconds >= 28800 && continuousSleeperDurationSeconds < 35999) {
                                groupedResult.ContainsRequiredSleeperBerth = true;
                                groupedResult.ContinuousSleeperDuration = continuousSleeperDurationSeconds;

                                groupedResult.SleeperEndtimeEntryModel = entry;
                                groupedResult.RequiredSleeperEndTime = timeStamp;
                            }

                            // StartTime and EndTime both come from the newest entry of the group,
                            // the first one met on the backward walk.
                            if (isFirstEntry) {
                                groupedResult.EndTime = timeStamp;
                                groupedResult.StartTime = entry.EntryTimeStamp;
                                groupedResult.EndtimeEntryModel = entry;

                                isFirstEntry = false;
                            }

                            isRestEntryAdded = true;
                        }
                    }

                    // A tagged non-rest entry neither closes the group nor adds to it, but it can
                    // still stop the walk through the check below.
                    if (!isRestEntryAdded) {
                        if (groupedResult.Entries.Count > 0 && !_commonFunctions.GetAttributeValue(entry.Attributes, "TAG").Equals("TRUE")) {

                            groupedResult.Duration = durationSeconds;
                            double restDurationAfterTaggedEquivalenceEntry;
                            groupedResult.RestDurationAfterRequiredSleeper = _logbookEntryManager.GetRestDurationAfterRequiredSleeperBerth(groupedResult, out restDurationAfterTaggedEquivalenceEntry, entries, simulate);

                            // When the entry closing the group carries MET_EQUIV, the whole
                            // group's duration counts as rest after the tagged equivalence entry.
                            if (_commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV")) {
                                groupedResult.RestDurationAfterTaggedEquivalenceEntry = durationSeconds;
                                groupedResult.HasMetEquivalence = true;
                                metEquivalenceStartWorkDay = false;
                            } else {
                                groupedResult.RestDurationAfterTaggedEquivalenceEntry = restDurationAfterTaggedEquivalenceEntry;
                            }

                            lastConsecutiveRestDurations.Add(groupedResult);
                            groupedResult = new LastConsecutiveRestDurationResult();
                            durationSeconds = 0;
                            isFirstEntry = true;
                        }

                        // now falls back to the time manager's current time when no time is
                        // passed.
                        if (_commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV") || _logbookEntryManager.IsStartWorkDayLogbookEntry(entries, entry, now.GetValueOrDefault(_timeManager.CurrentDateTime))) {
                            break;
                        }
                    }

                    // Closes the open group once the oldest entry is reached, so a rest stretch at
                    // the start of the list is still reported.
                    if (i <= 0 && groupedResult.Entries.Count > 0) {
                        groupedResult.Duration = durationSeconds;
                        double restDurationAfterTaggedEquivalenceEntry;
                        groupedResult.RestDurationAfterRequiredSleeper = _logbookEntryManager.GetRestDurationAfterRequiredSleeperBerth(groupedResult, out restDurationAfterTaggedEquivalenceEntry, entries, simulate);

                        groupedResult.RestDurationAfterTaggedEquivalenceEntry = restDurationAfterTaggedEquivalenceEntry;

                        lastConsecutiveRestDurations.Add(groupedResult);
                    }
                }
            }

            return lastConsecutiveRestDurations;

        }

        /// <summary>
        /// Adds seconds from the entry's start to its end time when the entry starts at or after
        /// the cleaned startDateTime. work=true counts only Driving entries and work=false counts
        /// only OnDuty and OnDutyNotDriving. startDateTime must be non-null.
        /// </summary>
        public double GetDuration(DateTime? startDateTime, bool work, LogbookEntry entry, double duration, IList<LogbookEntry> entries = null) {
            var dateTo = _timeManager.CurrentDateTime;

            // Passing the list makes the end time come from the next entry in that list; otherwise
            // the entry manager supplies the stored end time.
            if (entries != null) {
                dateTo = _logbookEntryManager.GetEntryEndTime(entries, entry, null, true);
            } else {
                dateTo = _logbookEntryManager.GetEntryEndTime(entry);
            }
            if (work && entry.EventType == LogbookEventType.Driving) {
                if (entry.EntryTimeStamp >= _commonFunctions.CleanTime(startDateTime.Value)) {
                    duration += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, dateTo);
                }
            } else if (!work) {
                if (entry.EventType == LogbookEventType.OnDuty || entry.EventType == LogbookEventType.OnDutyNotDriving) {
                    if (entry.EntryTimeStamp >= _commonFunctions.CleanTime(startDateTime.Value)) {
                        duration += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, dateTo);
                    }
                }
            }

            return duration;
        }

        /// <summary>
        /// Sums driving or on-duty seconds walking back from the newest entry. A null startDateTime
        /// gives 0. The walk stops at a start-of-work-day entry, which is counted first, or at the
        /// first entry before startDateTime.
        /// </summary>
        public double GetDriveOrWorkDurationBetweenNowAndGivenDate(IList<LogbookEntry> entries, DateTime? startDateTime, DateTime now, bool work = true, bool isRestart = false, bool simulate = false) {

            double duration = 0;

            if (!startDateTime.HasValue) {
                return duration;
            }

            var foundEquivalenceBeforeStartWorkDay = false;

            for (int i = entries.Count - 1; i >= 0; --i) {
                var entry = entries[i];

                // In restart mode, counting starts only with entries older than the
                // MET_EQUIV_STARTWORKDAY entry; that entry itself is not counted, because the flag
                // is set after the GetDuration call. A start-of-work-day entry met before that
                // flag returns the total so far.
                if (isRestart) {

                    if (foundEquivalenceBeforeStartWorkDay) {
                        if (simulate) {
                            duration = GetDuration(startDateTime, work, entry, duration, entries);
                        } else {
                            duration = GetDuration(startDateTime, work, entry, duration);
                        }
                    }

                    if (_commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV_STARTWORKDAY")) {
                        foundEquivalenceBeforeStartWorkDay = true;
                    } else if (_logbookEntryManager.IsStartWorkDayLogbookEntry(entries, entry, now)) {
                        return duration;
                    }
                } else {
                    if (simulate) {
                        duration = GetDuration(startDateTime, work, entry, duration, entries);
                    } else {
                        duration = GetDuration(startDateTime, work, entry, duration);
                    }
                }

                // Also stops non-restart sums once the start-of-work-day entry has been counted.
                if (_logbookEntryManager.IsStartWorkDayLogbookEntry(entries, entry, now)) {
                    return duration;
                }

                if (entry.EntryTimeStamp < _commonFunctions.CleanTime(startDateTime.Value)) {
                    return duration;
                }

            }

            return duration;
        }

        /// <summary>
        /// Finds the first work entry after the most recent rest stretch of at least
        /// MinBreakAfterDay. Walking backwards, each work entry becomes the candidate and resets
        /// the rest total, and rest and FinishWork entries add their length up to the next later
        /// state entry, or up to now for the newest entry. For example, rest at 20:00 followed by
        /// work at 06:00, with MinBreakAfterDay 36000, adds exactly 36000 and returns the 06:00
        /// entry.
        /// </summary>
        public LogbookEntry GetStartWorkDayLogbookEntry(IList<LogbookEntry> entries, DateTime now) {
            LogbookEntry result = null;
            double workDayDuration = 0;
            LogbookEntry startWorkEntry = null;
            LogbookEntry previousEntryInADay = null;

            for (var i = (entries.Count - 1); i >= 0; i--) {

                LogbookEntry entry = entries[i];

                var dateTimeNow = now;


                // The rest total is reset only by work entries, so several consecutive rest
                // entries add together.
                if (entry.EventType.IsWork()) {
                    startWorkEntry = entry;
                    result = startWorkEntry;
                    workDayDuration = 0;
                }

                if (previousEntryInADay != null) {
                    dateTimeNow = previousEntryInADay.EntryTimeStamp.GetValueOrDefault(now);
                }

                if (entry.EventType.IsRestOrFinishWork()) {
                    workDayDuration += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, dateTimeNow);
                } else {
                    // Tagged work entries and non-state entries are skipped before
                    // previousEntryInADay is set, so they never act as a rest entry's end.
                    if (_commonFunctions.GetAttributeValue(entry.Attributes, "TAG").Equals("TRUE") || entry.EventType.IsState() == false) {
                        continue;
                    }
                }

                if (workDayDuration >= _logbookRuleManager.CurrentRule.MinBreakAfterDay) {
                    return result;
                }

                if (entry.EventType.IsState() && !_commonFunctions.GetAttributeValue(entry.Attributes, "TAG").Equals("TRUE")) {
                    previousEntryInADay = entry;
                }

                // A MET_EQUIV_STARTWORKDAY entry ends the search at once and returns the current
                // candidate, which is null when no work entry has been seen yet.
                if (_commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV_STARTWORKDAY")) {
                    return startWorkEntry;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the end time of the newest MET_EQUIV entry, or null when a start-of-work-day
        /// entry comes first. The MET_EQUIV check runs first, so an entry with both properties
        /// returns its end time. isDbLookup chooses the stored end time over the next entry in the
        /// list.
        /// </summary>
        public DateTime? GetLastValidEquivalenceDateTime(IList<LogbookEntry> entries, DateTime now, bool isDbLookup = true) {
            DateTime? result = null;


            for (var i = (entries.Count - 1); i >= 0; i--) {

                LogbookEntry entry = entries[i];

                if (_commonFunctions.GetAttributeValueAsBool(entry.Attributes, "MET_EQUIV")) {
                    result = isDbLookup ? _logbookEntryManager.GetEntryEndTime(entry) : _logbookEntryManager.GetEntryEndTime(entries, entry, default(DateTime?), true);
                    return result;
                }

                if (_logbookEntryManager.IsStartWorkDayLogbookEntry(entries, entry, now)) {
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds, saves and tracks a new entry: it becomes LastValidEntry, is appended to
        /// PeriodEntryList and triggers a sync. CurrentPeriod must be set, and CurrentVehicle too
        /// when an odometer is given.
        /// </summary>
        public LogbookEntry CreateNewEntry(LogbookEventType eventType, DateTime entryStartTime, LogbookEntryType logbookEntryType, DeviceLocation currentLocation, double? enteredOdo, string attributes, RevisionType revisionType = RevisionType.Unchanged, bool isDepotOdometerValue = false) {
            // Any manual entry is recorded as Edited, whatever revisionType was passed.
            if (logbookEntryType == LogbookEntryType.Manual) {
                revisionType = RevisionType.Edited;
            }

            var entry = CreateDefaultEntry();

            entry.EventType = eventType;
            entry.EntryType = logbookEntryType;
            entry.EntryTimeStamp = entryStartTime;
            entry.Odo = enteredOdo;
            // The vehicle id and registration are recorded only when an odometer reading was
            // entered; otherwise both stay null.
            entry.Vehicle = enteredOdo == null ? null : GetCurrentVehicleDepotId().ToString();
            entry.VehicleRego = enteredOdo == null ? null : GetCurrentVehicleRego();

            entry.Attributes = attributes;
            entry.RevisionType = revisionType;
            entry.OdometerReadingSource = GetOdoReadingSource(enteredOdo, isDepotOdometerValue);

            entry = _logbookManager.SaveAndUpdateLogbookEntry(entry, currentLocation);

            _logbookEntryManager.LastValidEntry = entry;

            _logbookEntryManager.PeriodEntryList.Add(entry);

            _mvxMessenger.Publish(new StartSyncMessage(this));

            return entry;
        }

        private long GetCurrentVehicleDepotId() {
            return _vehicleManager.CurrentVehicle.DepotId;
        }

        private string GetCurrentVehicleRego() {
            return _vehicleManager.CurrentVehicle.Registration;
        }

        /// <summary>
        /// Same fields as CreateNewEntry but saved with no location and no forced Edited revision
        /// for manual entries; it is not added to PeriodEntryList, not set as LastValidEntry, and
        /// sends no sync message.
        /// </summary>
        public LogbookEntry CreateEntryWithoutPublish(LogbookEventType eventType, DateTime entryDateTime, LogbookEntryType logbookEntryType, double? enteredOdo, string attributes, RevisionType revisionType = RevisionType.Unchanged, bool isDepotOdometerValue = false) {
            var entry = CreateDefaultEntry();

            entry.EventType = eventType;
            entry.EntryType = logbookEntryType;
            entry.EntryTimeStamp = entryDateTime;
            entry.Odo = enteredOdo;
            entry.Vehicle = enteredOdo == null ? null : GetCurrentVehicleDepotId().ToString();
            entry.VehicleRego = enteredOdo == null ? null : GetCurrentVehicleRego();

            entry.Attributes = attributes;
            entry.RevisionType = revisionType;
            entry.OdometerReadingSource = GetOdoReadingSource(enteredOdo, isDepotOdometerValue);

            entry = _logbookManager.SaveAndUpdateLogbookEntry(entry, null);

            return entry;
        }

        /// <summary>
        /// No reading gives Blank; a reading taken from the depot system gives
        /// ManuallyObtainedFromSystem; any other reading gives ManuallyEnteredByDriver.
        /// </summary>
        private OdometerReadingSourceEnum GetOdoReadingSource(double? enteredOdo, bool isDepotOdometerValue = false) {
            return enteredOdo == null ? OdometerReadingSourceEnum.Blank : isDepotOdometerValue ? OdometerReadingSourceEnum.ManuallyObtainedFromSystem : OdometerReadingSourceEnum.ManuallyEnteredByDriver;
        }

        /// <summary>
        /// Needs CurrentPeriod to be non-null; every entry created here belongs to the active
        /// period and is queued for upload.
        /// </summary>
        private LogbookEntry CreateDefaultEntry() {
            var entry = _logbookManager.CreateDefaultEntry();

            entry.Period = _logbookEntryManager.CurrentPeriod.Id;
            entry.DepotStatus = LogbookEntryDepotStatus.PendingUpload;
            return entry;
        }

        /// <summary>
        /// Walks forward from index 0, collecting work entries until consecutive rest reaches
        /// MinBreak; the walk ends with the entry that reached it. With includeInvalidRest, shorter
        /// rest entries are held back and added only when a later work entry follows them.
        /// </summary>
        public IList<LogbookEntry> GetWorkDayLogbookEntriesAfterLastValidRest(IList<LogbookEntry> entries, bool includeInvalidRest = false) {
            IList<LogbookEntry> workDayEntries = new List<LogbookEntry>();

            LogbookEntry entry = null;
            var index = 0;
            var lastValidRestFound = false;

            double restDurationSeconds = 0;

            var invalidRestList = new List<LogbookEntry>();

            while (index < entries.Count && !lastValidRestFound) {
                entry = entries[index++];

                //Skip equivalence entry, we need the actual driving/work entry that was tagged by said equivalence
                if (entry.EventType == LogbookEventType.OnDuty && _commonFunctions.GetAttributeValue(entry.Attributes, "TAG").Equals("TRUE")) {
                    continue;
                }

                // For example, with MinBreak 1800, work W1, rest R1 of 600 seconds, work W2 and
                // rest R2 of 2000 seconds: W1 is added, R1 is held, W2 resets the total and
                // releases R1 before W2, and R2 ends the walk, giving W1, R1, W2 (or W1, W2
                // without includeInvalidRest).
                if (entry.EventType.IsState()) {
                    if (entry.EventType.IsRest() || entry.EventType == LogbookEventType.FinishWork) {
                        var entryEndTime = _logbookEntryManager.GetEntryEndTime(entries, entry, _timeManager.CurrentDateTime, true);
                        restDurationSeconds += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, entryEndTime);
                    } else {
                        restDurationSeconds = 0;

                        foreach (var invalidRest in invalidRestList) {
                            workDayEntries.Add(invalidRest);
                        }

                        invalidRestList.Clear();
                    }

                    if (restDurationSeconds >= _logbookRuleManager.CurrentRule.MinBreak) {
                        lastValidRestFound = true;                           
                    }else if (includeInvalidRest) {
                        if (entry.EventType.IsRest() || entry.EventType == LogbookEventType.FinishWork) {
                            invalidRestList.Add(entry);
                        }
                    }

                    if (entry.EventType.IsWork()) {
                        workDayEntries.Add(entry);
                    }
                }
            }

            return workDayEntries;
        }

        /// <summary>
        /// Uses end times taken from the list itself instead of stored end times.
        /// </summary>
        public double GetDrivingDuration(List<LogbookEntry> entries) {
            return GetDrivingDurationFromDayEntries(entries, false);
        }


        /// <summary>
        /// Get duration of each driving entry using the next state entry's timestamp or the current time.
        /// </summary>
        /// <returns></returns>
        public double GetDrivingDurationFromDayEntries(IList<LogbookEntry> dayEntries, bool checkDatabase = true) {
            double totalDrivingDuration = 0;

            var currentTimeSpan = TimeSpan.Zero;

            foreach (var entry in ((List<LogbookEntry>)dayEntries).FindAll(i => (i.EventType == LogbookEventType.Driving))) {

                var entryEndTime = checkDatabase ? _logbookEntryManager.GetEntryEndTime(entry) : _logbookEntryManager.GetEntryEndTime(dayEntries, entry, null, true);
                var entryEndTimeCleansed = _commonFunctions.CleanTime(entryEndTime);
                var entryTimeCleansed = _commonFunctions.CleanTime(entry.EntryTimeStamp.GetValueOrDefault());

                currentTimeSpan = entryEndTimeCleansed.Subtract(entryTimeCleansed);

                totalDrivingDuration += currentTimeSpan.TotalSeconds;
            }



            return totalDrivingDuration + this.TenHourEquivalenceDrivingDuration;
        }

        /// <summary>
        /// One day is taken off MaxPeriodDays because the window starts at midnight of the oldest
        /// day; for example, 8 puts the limit at local midnight seven days before now.
        /// </summary>
        public double GetDutyPeriodDuration(List<LogbookEntry> entries, DateTime now) {
            return CalculateWeekWorkDuration(entries, this._logbookRuleManager.CurrentRule.MaxPeriodDays - 1, now);
        }

        /// <summary>
        /// Results are newest first, so the backward loop returns the ContinuousSleeperDuration of
        /// the oldest group with a qualifying sleeper entry. The property is set to 0 only when no
        /// group qualifies; when one does, it is not changed.
        /// </summary>
        public double GetRequiredSleeperBerthDurationForDrivingWindow(IList<LogbookEntry> entries, DateTime now, bool simulate = false) {
            var results = GetLastConsecutiveRestDurationEntries(entries, simulate, now);

            for (int i = results.Count - 1; i >= 0; i--) {
                var result = results[i];
                if (result.ContainsRequiredSleeperBerth) {
                    return result.ContinuousSleeperDuration;
                }
            }

            RequiredSleeperBerthDurationForCurrentDrivingWindow = 0;
            return 0;
        }

        /// <summary>
        /// Compares the newest rest group with each older group in turn. If the newest contains the
        /// required sleeper, the first older group with combination rest met gives its end time.
        /// Otherwise, an older group with the sleeper pairs with a newest group that has
        /// combination rest met, and gives the sleeper end time. At least two groups are needed.
        /// </summary>
        public bool IsRestEquivelance(IList<LastConsecutiveRestDurationResult> previousEntries, out DateTime? endTime, out LogbookEntry entry) {

            if (previousEntries != null && previousEntries.Count > 1) {
                var latestRestResults = previousEntries[0];

                for (int i = 1; i < previousEntries.Count; i++) {
                    var olderRestResults = previousEntries[i];

                    if (latestRestResults.IsRequiredSleeperBerth || latestRestResults.ContainsRequiredSleeperBerth) {
                        if (olderRestResults.IsCombinationRestMet) {
                            endTime = olderRestResults.EndTime;
                            entry = olderRestResults.EndtimeEntryModel;

                            return true;
                        }
                    } else if (olderRestResults.IsRequiredSleeperBerth || olderRestResults.ContainsRequiredSleeperBerth) {
                        if (latestRestResults.IsCombinationRestMet) {
                            endTime = olderRestResults.RequiredSleeperEndTime;
                            entry = olderRestResults.SleeperEndtimeEntryModel;
                            return true;
                        }
                    }

                }
            }

            endTime = new DateTime?();
            entry = null;
            return false;
        }

        /// <summary>
        /// Certification entries are written with event type User, so the newest User entry in the
        /// list gives the last certified day in local time; null if there is none.
        /// </summary>
        public DateTime? GetMostRecentDayCertified(List<LogbookEntry> entries) {
            DateTime? result = null;

            for (int i = entries.Count - 1; i >= 0; --i) {
                var entry = entries[i];
                if (entry.EventType == LogbookEventType.User) {
                    result = _timeManager.ToLocalDateTime(entry.EntryTimeStamp);
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Calculates the last consecutive rest duration.
        /// </summary>
        public double CalculateLastConsecutiveRestDuration(IList<LogbookEntry> entries, out bool isOffOnly, bool includeOffOnly = false, bool getEntryEndTimeFromDb = true, DateTime? currentDateTime = null) {
            double durationSeconds = 0;

            var isSleeperOnly = true;

            var index = entries.Count - 1;

            while (index >= 0) {
                var entry = entries[index--];

                var endTime = _timeManager.CurrentDateTime;
                if (currentDateTime != null) {
                    endTime = currentDateTime.Value;
                }

                // Either the stored end time, bounded by currentDateTime when given, or the next
                // entry in the list; the newest entry with no next entry ends at currentDateTime
                // or the current time.
                if (getEntryEndTimeFromDb) {
                    endTime = _logbookEntryManager.GetEntryEndTime(entry, currentDateTime);
                } else {
                    var nextEntry = _commonFunctions.FindNextEntry(entries, entry, false, true);

                    if (nextEntry != null) {
                        endTime = nextEntry.EntryTimeStamp.GetValueOrDefault();
                    }
                }

                // In includeOffOnly mode an SB or other rest entry is not counted, so it falls to
                // the else branch and ends the walk.
                if (!includeOffOnly && (entry.EventType.IsRest() || entry.EventType == LogbookEventType.FinishWork)) {
                    durationSeconds += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, endTime);
                } else if (includeOffOnly && entry.EventType == LogbookEventType.FinishWork) {
                    durationSeconds += _commonFunctions.GetDurationInSeconds(entry.EntryTimeStamp, endTime);
                } else {
                    if (_commonFunctions.GetAttributeValue(entry.Attributes, "TAG").Equals("TRUE")
                        || entry.EventType == LogbookEventType.VehicleChange
                        || entry.EventType == LogbookEventType.CertifyDay
                        || entry.EventType == LogbookEventType.Ferry
                        || entry.EventType == LogbookEventType.NotYetDecided
                        || entry.EventType == LogbookEventType.Login
                        || entry.EventType == LogbookEventType.User
                        ) {
                        continue; //Keep looping
                    }

                    break;
                }

                if (entry.EventType == LogbookEventType.SB) {
                    isSleeperOnly = false;
                }
            }

            isOffOnly = isSleeperOnly;

            return durationSeconds;
        }

        /// <summary>
        /// Rebuilds the rest groups and checks equivalence. Unless simulate is set, the groups
        /// replace LastConsecutiveRestDurationResults. With commit, a match stores MET_EQUIV=TRUE
        /// on the matched entry through the logbook manager, which later stops rest grouping and
        /// equivalence lookups at that entry.
        /// </summary>
        public bool IsRestEquivelanceMet(IList<LogbookEntry> entries, out DateTime? equivDateTime, out LogbookEntry entryToTag, bool commit = true, bool simulate = false, DateTime? now = null) {


            var results = GetLastConsecutiveRestDurationEntries(entries, simulate, now);

            if (!simulate) {
                LastConsecutiveRestDurationResults = results;
            }

            LogbookEntry entry;
            var metEquivalence = IsRestEquivelance(results, out equivDateTime, out entry);

            if (commit) {
                if (metEquivalence && entry != null) {
                    var attributes = _commonFunctions.SetAttributeValue(entry.Attributes, "MET_EQUIV", "TRUE");
                    _logbookManager.UpdateLogbookEntryAttributes(entry.Id, attributes);
                }
            }

            entryToTag = entry;
            return metEquivalence;
        }

        /// <summary>
        /// Starts a new work day from the given entry. If the period has no entries yet,
        /// FirstStartWork is recorded on the period and saved. The due time is reset, the day's
        /// driving and equivalence totals and rest groups are cleared, and NewWorkDayMessage is
        /// published. The entry passed in is returned.
        /// </summary>
        public LogbookEntry CreateWorkDay(DateTime startWorkTime, String message, LogbookEntry entry, bool isTenHourEquivalenceReset = false) {
            if (_logbookEntryManager.PeriodEntryList.Count == 0) {
                _logbookEntryManager.CurrentPeriod.FirstStartWork = startWorkTime;
                _logbookManager.UpdateLogbookPeriod(_logbookEntryManager.CurrentPeriod, true);
            }

            _logbookEntryManager.LastStartWorkDayEntry = entry;
            _logbookRuleManager.WorkDayLimitDueTime = GetWorkDayBreakDueTime(_logbookRuleManager.CurrentRule.MinBreakAfterDay, startWorkTime);

            this.DrivingDuration = 0;
            this.TenHourEquivalenceDrivingDuration = 0;
            this.TenHourEquivalenceWorkDuration = 0;
            LastConsecutiveRestDurationResults = new List<LastConsecutiveRestDurationResult>();

            _mvxMessenger.Publish(new NewWorkDayMessage(this));

            return entry;
        }

        /// <summary>
        /// Due time is the cleaned start plus 24 hours minus the required break; for example, a
        /// 06:00 start with 36000 seconds gives 20:00 the same day.
        /// </summary>
        public DateTime GetWorkDayBreakDueTime(double minWorkDayBreak, DateTime startTime) {
            DateTime cleanedStartTime = _commonFunctions.CleanTime(startTime);

            cleanedStartTime = cleanedStartTime.AddHours(24);

            return cleanedStartTime.AddSeconds(-minWorkDayBreak);
        }

    }
}
