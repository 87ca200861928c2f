/*
 * Tracks the driver's current logbook status and turns each requested status change into new
 * logbook entries, attributes, notes and work-day records. ExecuteStateChangeBackgroundTask is the
 * entry point. It measures the last rest, picks a Start/Stop task method from the from/to event
 * types, then refreshes the entry manager and publishes a state-updated message between
 * background-task started and complete messages. The task methods create entries that replace
 * _logbookEntryManager.CurrentEntry and set CurrentStatus; StartRestTask, StopRestTask and
 * StartWorkTask also set IsResting. A messenger subscription brings CurrentStatus back in line
 * with the current entry when entries change elsewhere.
 */
using System;
using MelreNex.Core.NZ.Managers;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Logging;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.RuleExecuter;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using Cirrious.MvvmCross.Plugins.Messenger;
using System.Linq;
using Driver.Core;
using Driver.Core.Location;
using static MelreNex.Core.Shared.Managers.LogbookManager;
using System.Diagnostics;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// Holds the in-memory driver status (CurrentStatus, IsResting), while the entries themselves
    /// live in the logbook entry manager. Every task method reads or replaces
    /// _logbookEntryManager.CurrentEntry, so they rely on it pointing at the latest entry of the
    /// period.
    /// </summary>
    public class LogbookStateManager : ILogbookStateManager
    {
        /// <summary>
        /// Holding the token in a field keeps the EntriesHaveBeenUpdatedMessage subscription tied
        /// to this instance; the token is assigned only in the constructor.
        /// </summary>
        private MvxSubscriptionToken _entriesHaveBeenUpdatedMessageToken;
        private readonly IMvxMessenger _mvxMessenger;
        private readonly ILogbookManager _logbookManager;
        private readonly ITimeManager _timeManager;
        private readonly IVehicleManager _vehicleManager;
        private readonly ILogbookUsManager _logbookUsManager;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ILogbookNoteManager _logbookNoteManager;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ILogbookRuleManager _logbookRuleManager;
        private readonly IRuleExecuterStrategy _ruleExecuterStrategy;
        private readonly ILogger _logger;
        private readonly ITimerHolder _timerHolder;
        private readonly ILogbookViolationManager _logbookViolationManager;

        /// <summary>
        /// Set true by StartRestTask and false by StopRestTask. StartWorkTask sets it to whether
        /// the target event type is Rest; ForceUpdate and the other task methods leave it
        /// unchanged.
        /// </summary>
        public bool IsResting { get; set; }

        /// <summary>
        /// Can briefly differ from the type of the current entry. For example, StartWorkTask called
        /// with Other stores Other while the entry it creates is WorkPeriodOff. The entries-updated
        /// handler resets it to the current entry's type.
        /// </summary>
        public LogbookEventType CurrentStatus { get; set; }

        /// <summary>
        /// Dependencies are stored before the subscription is made, so the handler can already use
        /// _logbookEntryManager if a message arrives straight after subscribing.
        /// </summary>
        public LogbookStateManager(IMvxMessenger mvxMessenger,
            ILogbookManager logbookManager,
            ITimeManager timerManager,
            IVehicleManager vehicleManager,
            ILogbookUsManager elsManager,
            ICommonFunctions commonFunctions,
            ILogbookNoteManager logbookNoteManager,
            ILogbookEntryManager logbookEntryManager,
            ILogbookRuleManager logbookRuleManager,
            IRuleExecuterStrategy ruleExecuterStrategy,
            ILogger logger,
            ITimerHolder timerHolder,
            ILogbookViolationManager logbookViolationManager)
        {
            _mvxMessenger = mvxMessenger;
            _logbookManager = logbookManager;
            _timeManager = timerManager;
            _vehicleManager = vehicleManager;
            _logbookUsManager = elsManager;
            _commonFunctions = commonFunctions;
            _logbookNoteManager = logbookNoteManager;
            _logbookEntryManager = logbookEntryManager;
            _logbookRuleManager = logbookRuleManager;
            _ruleExecuterStrategy = ruleExecuterStrategy;
            _logger = logger;
            _timerHolder = timerHolder;
            _logbookViolationManager = logbookViolationManager;

            // SubscribeOnMainThread delivers the handler on the main thread, whatever thread
            // published the message.
            _entriesHaveBeenUpdatedMessageToken = _mvxMessenger.SubscribeOnMainThread<EntriesHaveBeenUpdatedMessage>(OnEntriesHaveBeenUpdatedMessage);
        }

        /// <summary>
        /// Does nothing when there is no current entry or when the status already matches it. This
        /// avoids publishing a state-updated message when nothing changed.
        /// </summary>
        private void OnEntriesHaveBeenUpdatedMessage(EntriesHaveBeenUpdatedMessage obj)
        {
            if (_logbookEntryManager.CurrentEntry != null && (this.CurrentStatus != _logbookEntryManager.CurrentEntry.EventType))
            {
                ForceUpdate(_logbookEntryManager.CurrentEntry.EventType);
            }
        }

        /// <summary>
        /// Sets the status directly, with no entry created. The message omits the third argument
        /// that ExecuteStateChangeBackgroundTask passes as true, so subscribers can tell the two
        /// sources apart.
        /// </summary>
        public void ForceUpdate(LogbookEventType eventType)
        {
            this.CurrentStatus = eventType;
            _mvxMessenger.Publish(new StateHasBeenUpdatedMessage(this, CurrentStatus));
        }

        /// <summary>
        /// Returns true when restDuration satisfies the current rule's minimum break, as judged by
        /// the US logbook manager.
        /// </summary>
        private bool ValidateRestDuration(double restDuration)
        {
            return _logbookUsManager.HasMinimumRequiredBreakDurationMet(_logbookRuleManager.CurrentRule, restDuration);
        }

        /// <summary>
        /// Runs one status change from start to end. It publishes the start message, times the
        /// work, and versions violations for manual back-entries. It then derives restDuration and
        /// insufficientBreak, dispatches to a single task method, and finally updates the entry
        /// manager and publishes the state and completion messages. A from/to pair that matches no
        /// branch, such as WorkPeriodOff to WorkPeriodOff, creates no entry but still gets the
        /// update and both messages.
        /// </summary>
        public void ExecuteStateChangeBackgroundTask(LogbookEventType fromEventType, LogbookEventType toEventType, DeviceLocation currentLocation, 
            bool isNewDay, bool isNewPeriod, double? odometerValue, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Driver)
        {
            _mvxMessenger.Publish(new BackgroundTaskStartedMessage(this));
            var perf = _timerHolder.TimerStart(TimerTypeEnum.DriverStateTime);
            // Only a Manual entry made while a current entry exists versions the violations dated
            // after entryDateTime. The returned count is logged at Debug level.
            if(_logbookEntryManager.CurrentEntry != null && logbookEntryType == LogbookEntryType.Manual)
            {
                _logger.LogMessage($"Current entry is Manual --> about to invalidate violations", LogLevel.Debug);
                var invalidateCount = _logbookViolationManager.InvalidateAndVersionViolationsAfterDateTime(entryDateTime);
                _logger.LogMessage($"Version {invalidateCount} violations", LogLevel.Debug);
            }
            // Measures the last consecutive rest up to entryDateTime from the period entry list.
            // It is computed on every call because StartWorkTask always receives it, even when the
            // break check below is skipped.
            var restDuration = _logbookUsManager.CalculateLastConsecutiveRestDuration(_logbookEntryManager.PeriodEntryList, out var logbookEntryFound, false, true, entryDateTime);
            var insufficientBreak = false;
            // The break check applies only when leaving a rest state (per IsRest()) or Personal.
            // From Drive or Other, insufficientBreak stays false.
            if (fromEventType.IsRest() || fromEventType == LogbookEventType.Personal)
            {
                // The value stored as "insufficientBreak" is the negation of
                // HasMinimumRequiredBreakDurationMet, so it is true when the minimum break was
                // not met. StopRestTask receives its negation as both validRest and minimumRequiredBreakMet.
                insufficientBreak = !ValidateRestDuration(restDuration);
            }
            // When there is no last entry, or the last one finished work, StartWorkTask runs for
            // every target type. The caller's isNewPeriod and isNewDay are passed through and
            // restart is false; this branch wins over all the target-based branches below.
            if (_logbookUsManager.LastEntryIsNullOrFinishWork())
            {
                StartWorkTask(fromEventType, toEventType, isNewPeriod, isNewDay, null, false, insufficientBreak, restDuration, currentLocation, odometerValue, logbookEntryAdditionalDetails, entryDateTime, isDepotOdometerValue, logbookEntryType);
            }
            else if (toEventType == LogbookEventType.Drive)
            {
                // Rest to Drive goes through StopRestTask with drive set to true, so the rest is
                // evaluated before the Drive entry is created. Any other source starts driving
                // directly.
                if (fromEventType == LogbookEventType.Rest)
                {
                    StopRestTask(fromEventType, toEventType, !insufficientBreak, !insufficientBreak, currentLocation, odometerValue, true, logbookEntryAdditionalDetails, entryDateTime, isDepotOdometerValue, logbookEntryType);
                }
                else
                {
                    StartDriveTask(fromEventType, toEventType, currentLocation, odometerValue, logbookEntryAdditionalDetails, entryDateTime, isDepotOdometerValue, logbookEntryType);
                }
            }
            else if (toEventType == LogbookEventType.WorkPeriodOff || toEventType == LogbookEventType.Other)
            {
                // Both Other and WorkPeriodOff targets end in a WorkPeriodOff entry. StopDriveTask
                // and StopRestTask (drive false) always create that type, and StartWorkTask with
                // Other falls to its WorkPeriodOff branch.
                if (fromEventType == LogbookEventType.Drive)
                {
                    StopDriveTask(fromEventType, toEventType, currentLocation, odometerValue, logbookEntryAdditionalDetails, entryDateTime, isDepotOdometerValue, logbookEntryType);
                }
                else if (fromEventType == LogbookEventType.Rest)
                {
                    StopRestTask(fromEventType, toEventType, !insufficientBreak, !insufficientBreak, currentLocation, odometerValue, false, logbookEntryAdditionalDetails, entryDateTime, isDepotOdometerValue, logbookEntryType);
                }
                else if (fromEventType == LogbookEventType.Personal)
                {
                    // The target is forced to Other, so StartWorkTask creates a WorkPeriodOff
                    // entry and sets CurrentStatus to Other.
                    StartWorkTask(fromEventType, LogbookEventType.Other, isNewPeriod, isNewDay, null, false, insufficientBreak, restDuration, currentLocation, odometerValue, logbookEntryAdditionalDetails, entryDateTime, isDepotOdometerValue, logbookEntryType);
                }
            }
            else if (toEventType == LogbookEventType.Rest)
            {
                if (fromEventType == LogbookEventType.Drive)
                {
                    // Only a stop from Drive passes the odometer reading; from other states the
                    // Rest entry is created with no reading.
                    StartRestTask(fromEventType, toEventType, false, currentLocation, odometerValue, logbookEntryAdditionalDetails, entryDateTime, isDepotOdometerValue, logbookEntryType);
                }
                else
                {
                    StartRestTask(fromEventType, toEventType, false, currentLocation, null, logbookEntryAdditionalDetails, entryDateTime, isDepotOdometerValue, logbookEntryType);
                }
            }
            else if (toEventType == LogbookEventType.Personal)
            {
                if (fromEventType == LogbookEventType.Drive)
                {
                    // Leaving Drive for Personal records the odometer, and StopWorkTask then adds
                    // a STOP_DRIVING attribute. From other states the reading is dropped. Notes
                    // are always null here, so no normal note is saved.
                    StopWorkTask(fromEventType, toEventType, null, currentLocation, odometerValue, logbookEntryAdditionalDetails, entryDateTime, isDepotOdometerValue, logbookEntryType);
                }
                else
                {
                    StopWorkTask(fromEventType, toEventType, null, currentLocation, null, logbookEntryAdditionalDetails, entryDateTime, isDepotOdometerValue, logbookEntryType);
                }
            }
            _timerHolder.TimerStop(perf, "ExecuteStateChangeBackgroundTask completed =");
            // Refreshes the entry manager after the task method has changed CurrentEntry. This
            // comes before the messages, so subscribers see updated entries.
            _logbookEntryManager.Update();
            // The true flag marks this as the result of a completed state change, unlike
            // ForceUpdate's message.
            _mvxMessenger.Publish(new StateHasBeenUpdatedMessage(this, CurrentStatus, true));
            _mvxMessenger.Publish(new BackgroundTaskCompleteMessage(this));
        }


        public void StartDriveTask(LogbookEventType fromEventType, LogbookEventType toEventType, DeviceLocation location, double? enteredOdo, 
            LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Driver)
        {
            // Publishes a started message of its own. The dispatcher's completion message is the
            // only one published in this class.
            _mvxMessenger.Publish(new BackgroundTaskStartedMessage(this));
            // The vehicle odometer is updated only when a reading was entered and Drive is the
            // source or target. From the dispatcher the target is always Drive, so any entered
            // reading is applied.
            if (enteredOdo != null)
            {
                if (toEventType == LogbookEventType.Drive || fromEventType == LogbookEventType.Drive)
                {
                    _vehicleManager.UpdateVehicleOdo(_vehicleManager.CurrentVehicle.Registration, (double)enteredOdo);
                }
            }
            // The entry is always Drive, whatever toEventType says. Additional details are
            // attached afterwards because they need the created entry.
            _logbookEntryManager.CurrentEntry = _logbookUsManager.CreateNewEntry(LogbookEventType.Drive, entryDateTime, logbookEntryType, location, enteredOdo, null, RevisionType.Created, isDepotOdometerValue);
            _logbookNoteManager.UpdateAdditionalDetailsForEvent(_logbookEntryManager.CurrentEntry, logbookEntryAdditionalDetails);
            CurrentStatus = LogbookEventType.Drive;
        }

        /// <summary>
        /// Ends driving by creating a WorkPeriodOff entry for both Other and WorkPeriodOff targets.
        /// </summary>
        public void StopDriveTask(LogbookEventType fromEventType, LogbookEventType toEventType, DeviceLocation location, double? currentOdoReading, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Driver)
        {
            string attributes = null;
            if (currentOdoReading != null)
            {
                if (toEventType == LogbookEventType.Drive || fromEventType == LogbookEventType.Drive)
                {
                    _vehicleManager.UpdateVehicleOdo(_vehicleManager.CurrentVehicle.Registration, (double) currentOdoReading);
                    // STOP_DRIVING is set only together with an odometer update, so a stop with no
                    // reading leaves attributes null.
                    attributes = _commonFunctions.SetAttributeValue("", "STOP_DRIVING", "TRUE");
                }
            }
            _logbookEntryManager.CurrentEntry = _logbookUsManager.CreateNewEntry(LogbookEventType.WorkPeriodOff, entryDateTime, logbookEntryType, location, currentOdoReading, attributes, RevisionType.Created, isDepotOdometerValue);
            _logbookNoteManager.UpdateAdditionalDetailsForEvent(_logbookEntryManager.CurrentEntry, logbookEntryAdditionalDetails);
            CurrentStatus = LogbookEventType.WorkPeriodOff;
        }

        /// <summary>
        /// Closes a rest period. It marks a valid rest, then decides between a new work period, a
        /// day reset or a split-sleeper equivalence. It then creates the next entry (Drive or
        /// WorkPeriodOff) and, when a reset was met, records a work day and the ten-hour
        /// equivalence durations. validRest and minimumRequiredBreakMet both come from the
        /// dispatcher's break check; only validRest is read.
        /// </summary>
        public void StopRestTask(LogbookEventType fromEventType, LogbookEventType toEventType, bool validRest, bool minimumRequiredBreakMet, DeviceLocation location, double? enteredOdo, bool drive, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Driver)
        {
            var isNewWorkDay = false;
            var metRestPeriods = false;
            var metEquivelance = false;
            if (validRest)
            {
                // Marks the rest entry being closed, not the new one. The attribute is set in
                // memory and also persisted by entry Id.
                _logbookEntryManager.CurrentEntry.Attributes = _commonFunctions.SetAttributeValue(_logbookEntryManager.CurrentEntry.Attributes, "REST_STATUS", "VALID");
                _logbookManager.UpdateLogbookEntryAttributes(_logbookEntryManager.CurrentEntry.Id, _logbookEntryManager.CurrentEntry.Attributes);
                
            }

            LogbookEventType driveState;
            var eLiteNotes = string.Empty;
            DateTime? restStart = null;
            LogbookEntry driveEntry;

            if (validRest)
            {
                // Both calls write this out variable, so the check below sees the value from the
                // second, day-based call.
                bool periodEntryFound;
                var restDurationPeriod = _logbookUsManager.CalculateLastConsecutiveRestDuration(
                    _logbookEntryManager.PeriodEntryList, out periodEntryFound, true, true, entryDateTime);

                var restDurationDay = _logbookUsManager.CalculateLastConsecutiveRestDuration(
                    _logbookEntryManager.PeriodEntryList, out periodEntryFound, false, true, entryDateTime);

                // A new work period needs the period rest to reach MinBreakAfterPeriod. Example:
                // with MinBreakAfterPeriod 6, a period rest of 7 and periodEntryFound true starts
                // a new work day and period.
                if (periodEntryFound &&
                    restDurationPeriod >= _logbookRuleManager.CurrentRule.MinBreakAfterPeriod)
                {
                    isNewWorkDay = true;
                    metRestPeriods = true;
                    eLiteNotes = "34 Hour Restart Satisfied";
                }
                else if (restDurationDay >= _logbookRuleManager.CurrentRule.MinBreakAfterDay &&
                    restDurationPeriod < _logbookRuleManager.CurrentRule.MinBreakAfterPeriod)
                {
                    metRestPeriods = true;
                    eLiteNotes = "Driving time has been reset.";
                }
            }

            //Split-Sleeper
            var restEquivelanceMet = _logbookUsManager.IsRestEquivelanceMet(_logbookEntryManager.PeriodEntryList, out restStart,out driveEntry, true,  false, entryDateTime);
            if (!metRestPeriods && restEquivelanceMet)
            {
                metRestPeriods = true;
                metEquivelance = true;
                // Split-sleeper is only a fallback when no rest period was met. Its note is saved
                // on the rest entry that is still current at this point.
                _logbookNoteManager.SaveLogbookEntryNote(_logbookEntryManager.CurrentEntry.Id,
                    "Split-Sleeper Satisfied.", LogbookNoteType.RuleLogbookNote);
            }

            if (metRestPeriods || isNewWorkDay)
            {
                if (isNewWorkDay)
                {
                    // isNewWorkDay is set only together with metRestPeriods. A new work period is
                    // created at entryDateTime before its data is initialised, and both happen
                    // before the next entry is created.
                    _ruleExecuterStrategy.CreateWorkPeriod(entryDateTime);
                    _logbookUsManager.InitWorkPeriodData();
                }
            }

            //Set attributes for new rest logbook entry + work day flag
            string attributes = null;
            // An equivalence reset is tagged MET_EQUIV_STARTWORKDAY and any other reset
            // STARTWORKDAY; with no reset, attributes stay null.
            if (metRestPeriods)
            {
                if (metEquivelance)
                {
                    attributes = _commonFunctions.SetAttributeValue("", "MET_EQUIV_STARTWORKDAY", "TRUE");
                }
                else
                {
                    attributes = _commonFunctions.SetAttributeValue("", "STARTWORKDAY", "TRUE");
                }

            }
            //Create new logbook entry with attributes (drive or other)
            if (drive)
            {
                if (enteredOdo != null)
                {
                    if (toEventType == LogbookEventType.Drive ||
                        fromEventType == LogbookEventType.Drive)
                    {
                        _vehicleManager.UpdateVehicleOdo(_vehicleManager.CurrentVehicle.Registration, (double) enteredOdo);
                        // Adds STOP_DRIVING to any start-work-day attribute already set, only when
                        // an odometer reading is recorded.
                        attributes = _commonFunctions.SetAttributeValue(attributes, "STOP_DRIVING", "TRUE");
                    }
                }
                // Despite its name, driveState becomes WorkPeriodOff in the non-drive branch and
                // is what CurrentStatus ends as.
                driveState = LogbookEventType.Drive;
                _logbookEntryManager.CurrentEntry = _logbookUsManager.CreateNewEntry(driveState, entryDateTime, logbookEntryType, location, enteredOdo, attributes, RevisionType.Created, isDepotOdometerValue);
                _logbookNoteManager.UpdateAdditionalDetailsForEvent(_logbookEntryManager.CurrentEntry, logbookEntryAdditionalDetails);
                if (isNewWorkDay)
                {
                    // The rule note goes on the new entry only for a new work period. For a day
                    // reset, eLiteNotes reaches CreateWorkDay alone; for a split-sleeper it stays
                    // empty.
                    _logbookNoteManager.SaveLogbookEntryNote(_logbookEntryManager.CurrentEntry.Id, eLiteNotes, LogbookNoteType.RuleLogbookNote);
                }
            }
            else
            {
                driveState = LogbookEventType.WorkPeriodOff;
                // Leaving rest for anything but Drive records no odometer and passes false for the
                // depot flag.
                _logbookEntryManager.CurrentEntry = _logbookUsManager.CreateNewEntry(driveState, entryDateTime, logbookEntryType, location, null, attributes, RevisionType.Created, false);
                _logbookNoteManager.UpdateAdditionalDetailsForEvent(_logbookEntryManager.CurrentEntry, logbookEntryAdditionalDetails);
                if (isNewWorkDay)
                {
                    _logbookNoteManager.SaveLogbookEntryNote(_logbookEntryManager.CurrentEntry.Id, eLiteNotes, LogbookNoteType.RuleLogbookNote);
                }
            }

            //Create Daily Work & ELS
            if (metRestPeriods)
            {
                // The work day is tied to the entry just created. The consecutive-rest results are
                // then cached on the US manager before the equivalence rest time is read from
                // them.
                _logbookUsManager.CreateWorkDay(entryDateTime, eLiteNotes, _logbookEntryManager.CurrentEntry, metEquivelance);
                _logbookUsManager.LastConsecutiveRestDurationResults = _logbookUsManager.GetLastConsecutiveRestDurationEntries(_logbookEntryManager.PeriodEntryList, false,
                    entryDateTime);

                // Drive and other durations are measured from restStart to the time manager's
                // current time, not to entryDateTime.
                var cumDriveDuration = _logbookUsManager.GetDriveOrWorkDurationBetweenNowAndGivenDate(_logbookEntryManager.PeriodEntryList, restStart,
                    _timeManager.CurrentDateTime, true, false, false);
                var cumOtherDuration = _logbookUsManager.GetDriveOrWorkDurationBetweenNowAndGivenDate(_logbookEntryManager.PeriodEntryList, restStart,
                    _timeManager.CurrentDateTime, false, false, false);

                var totalRestEquivalenceTime = _logbookManager.GetTenHourEquivalenceRestDuration(_logbookUsManager.LastConsecutiveRestDurationResults, restStart);
                _logbookUsManager.TenHourEquivalenceDrivingDuration = cumDriveDuration;
                // Work duration is the sum of the three parts. Example: drive 2, other 1 and rest
                // equivalence 3 store a driving duration of 2 and a work duration of 6.
                _logbookUsManager.TenHourEquivalenceWorkDuration = cumDriveDuration + cumOtherDuration + totalRestEquivalenceTime;
            }
            CurrentStatus = driveState;
            IsResting = false;
        }

        /// <summary>
        /// Switches to Personal. It builds the entry without the usual publish path, applies
        /// location, attributes and notes through follow-up updates, then finalises the current
        /// work day's entries.
        /// </summary>
        public void StopWorkTask(LogbookEventType fromEventType, LogbookEventType toEventType, string notes, DeviceLocation location, double? enteredOdo, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Driver)
        {
            string attributes = null;
            if (enteredOdo != null)
            {
                if (toEventType == LogbookEventType.Drive || fromEventType == LogbookEventType.Drive)
                {
                    _vehicleManager.UpdateVehicleOdo(_vehicleManager.CurrentVehicle.Registration, (double)enteredOdo);
                    attributes = _commonFunctions.SetAttributeValue("", "STOP_DRIVING", "TRUE");
                }
            }
            // The attributes argument is empty at creation and STOP_DRIVING is applied later. The
            // depot flag is kept only when the reading is neither null nor zero.
            _logbookEntryManager.CurrentEntry = _logbookUsManager.CreateEntryWithoutPublish(LogbookEventType.Personal, entryDateTime, logbookEntryType, enteredOdo, "", RevisionType.Created, (enteredOdo != null && enteredOdo != 0) ? isDepotOdometerValue : false);
            _logbookNoteManager.UpdateAdditionalDetailsForEvent(_logbookEntryManager.CurrentEntry, logbookEntryAdditionalDetails);
            // The entry is added here by hand so the work-day lookup below can include it. The
            // list keeps this instance even though the updates below replace CurrentEntry with
            // what the logbook manager returns.
            _logbookEntryManager.PeriodEntryList.Add(_logbookEntryManager.CurrentEntry);

            if (location != null)
            {
                // The location is stored with the manual-location text prefix.
                _logbookEntryManager.CurrentEntry = _logbookManager.UpdateLogbookEntryLocation(_logbookEntryManager.CurrentEntry.Id, location, LabelUtil.ManualLocationTextPrefix);
            }

            if (attributes != null)
            {
                _logbookEntryManager.CurrentEntry = _logbookManager.UpdateLogbookEntryAttributes(_logbookEntryManager.CurrentEntry.Id, attributes);
            }

            // The note is saved only when it has visible text; null or whitespace saves nothing.
            if (!String.IsNullOrWhiteSpace(notes))
            {
                _logbookNoteManager.SaveLogbookEntryNote(_logbookEntryManager.CurrentEntry.Id, notes, LogbookNoteType.Normal);
            }

            // Collects the work-day entries from the period list as of the current time and
            // finalises them.
            var workDayEntries = _logbookEntryManager.GetWorkDayLogbookEntriesFromPeriodEntries(_logbookEntryManager.PeriodEntryList, _timeManager.CurrentDateTime);
            _logbookManager.FinaliseLogbookEntries(workDayEntries, true);
            CurrentStatus = LogbookEventType.Personal;

        }

        /// <summary>
        /// Starts work after no entry or a finished one, or after Personal via the dispatcher. It
        /// applies new-period, new-day and split-sleeper resets, then validates the break and
        /// creates the next entry. restart true skips entry creation and only restores status.
        /// </summary>
        public void StartWorkTask(LogbookEventType fromEventType, LogbookEventType toEventType, bool newPeriod, bool newDay, string message, bool restart, bool insufficientBreak, double restDuration, DeviceLocation location, double? enteredOdo, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Driver)
        {
            var metEquivelance = false;
            DateTime? restStart = null;

            // A new period creates a work period and replaces any incoming message with the rule
            // note. newDay alone only sets its note and does not make a new work period.
            if (newPeriod)
            {
                _ruleExecuterStrategy.CreateWorkPeriod(entryDateTime);
                _logbookUsManager.InitWorkPeriodData();
                message = "34 Hour Restart Satisfied";
            }
            else if (newDay)
            {
                message = "Driving time has been reset.";
            }

            LogbookEntry driveEntry;

            //Split-Sleeper
            if (!newDay && _logbookUsManager.IsRestEquivelanceMet(_logbookEntryManager.PeriodEntryList, out restStart, out driveEntry, true, false,entryDateTime))
            {
                newDay = true;
                metEquivelance = true;
            }

            // Compares the last rest with MinBreak. A long enough rest marks the entry that is
            // current before any new one is created. A shorter rest forces insufficientBreak true,
            // even if the dispatcher left it false.
            if (restDuration >= _logbookRuleManager.CurrentRule.MinBreak)
            {
                var attributes = _commonFunctions.SetAttributeValue(_logbookEntryManager.CurrentEntry.Attributes, "REST_STATUS", "VALID");
                _logbookManager.UpdateLogbookEntryAttributes(_logbookEntryManager.CurrentEntry.Id, attributes);
            }
            else
            {
                insufficientBreak = true;
            }

            if (!restart)
            {
                string attributes = null;
                if (newDay)
                {
                    if (metEquivelance)
                    {
                        attributes = _commonFunctions.SetAttributeValue("", "MET_EQUIV_STARTWORKDAY", "TRUE");
                    }
                    else
                    {
                        attributes = _commonFunctions.SetAttributeValue("", "STARTWORKDAY", "TRUE");
                    }
                }

                // Rest targets get a Rest entry without odometer, and Drive targets a Drive entry
                // with odometer. Every other target, such as Other, Personal or WorkPeriodOff,
                // gets a WorkPeriodOff entry in the else branch.
                if (toEventType == LogbookEventType.Drive || toEventType == LogbookEventType.Rest)
                {
                    if (toEventType == LogbookEventType.Rest)
                    {
                        _logbookEntryManager.CurrentEntry = _logbookUsManager.CreateNewEntry(toEventType, entryDateTime, logbookEntryType, location, null, attributes, RevisionType.Created, false);
                        _logbookNoteManager.UpdateAdditionalDetailsForEvent(_logbookEntryManager.CurrentEntry, logbookEntryAdditionalDetails);
                    }
                    else if (toEventType == LogbookEventType.Drive)
                    {
                        if (enteredOdo != null)
                        {
                            // Inside the Drive branch toEventType is Drive, so any entered reading
                            // updates the vehicle odometer.
                            if (toEventType == LogbookEventType.Drive ||
                                fromEventType == LogbookEventType.Drive)
                            {
                                _vehicleManager.UpdateVehicleOdo(_vehicleManager.CurrentVehicle.Registration, (double)enteredOdo);
                            }
                        }

                        _logbookEntryManager.CurrentEntry = _logbookUsManager.CreateNewEntry(toEventType, entryDateTime, logbookEntryType, location, enteredOdo, attributes, RevisionType.Created, isDepotOdometerValue);
                        _logbookNoteManager.UpdateAdditionalDetailsForEvent(_logbookEntryManager.CurrentEntry, logbookEntryAdditionalDetails);
                        // The rule note is saved only when a message exists and does not contain
                        // "rest duration" in any letter case.
                        if (!(message == null || message.ToLower().Contains("rest duration")))
                        {
                            _logbookNoteManager.SaveLogbookEntryNote(_logbookEntryManager.CurrentEntry.Id, message, LogbookNoteType.RuleLogbookNote);
                        }
                    }
                }
                else
                {
                    _logbookEntryManager.CurrentEntry = _logbookUsManager.CreateNewEntry(LogbookEventType.WorkPeriodOff, entryDateTime, logbookEntryType, location, null, attributes, RevisionType.Created, false);
                    _logbookNoteManager.UpdateAdditionalDetailsForEvent(_logbookEntryManager.CurrentEntry, logbookEntryAdditionalDetails);
                }

                //Create Daily Work & ELS
                if (newDay)
                {
                    // Caches the consecutive-rest results, then measures drive and other time from
                    // restStart to now. It passes metEquivelance to the equivalence rest
                    // calculation, which StopRestTask does not.
                    _logbookUsManager.LastConsecutiveRestDurationResults = _logbookUsManager.GetLastConsecutiveRestDurationEntries(_logbookEntryManager.PeriodEntryList, false, entryDateTime);
                    var cumDriveDuration = _logbookUsManager.GetDriveOrWorkDurationBetweenNowAndGivenDate(_logbookEntryManager.PeriodEntryList, restStart,
                        _timeManager.CurrentDateTime, true, false, false);
                    var cumOtherDuration = _logbookUsManager.GetDriveOrWorkDurationBetweenNowAndGivenDate(_logbookEntryManager.PeriodEntryList, restStart,
                        _timeManager.CurrentDateTime, false, false, false);
                    var totalRestEquivalenceTime = _logbookManager.GetTenHourEquivalenceRestDuration(_logbookUsManager.LastConsecutiveRestDurationResults, restStart, metEquivelance);

                    // The work day is recorded against the entry just created, before the
                    // equivalence durations are stored.
                    _logbookUsManager.CreateWorkDay(entryDateTime, message, _logbookEntryManager.CurrentEntry, metEquivelance);
                    _logbookUsManager.TenHourEquivalenceDrivingDuration = cumDriveDuration;
                    _logbookUsManager.TenHourEquivalenceWorkDuration = cumDriveDuration + cumOtherDuration + totalRestEquivalenceTime;
                }

                // The new entry is marked VALID only when the dispatcher's break check and the
                // MinBreak check both passed. It is then synced into the period entry list.
                if (!insufficientBreak)
                {
                    attributes = _commonFunctions.SetAttributeValue(_logbookEntryManager.CurrentEntry.Attributes, "REST_STATUS", "VALID");
                    _logbookManager.UpdateLogbookEntryAttributes(_logbookEntryManager.CurrentEntry.Id, attributes);

                    _logbookEntryManager.UpdateInPeriodEntries(_logbookEntryManager.CurrentEntry);
                }

            }

            // On restart no entry is created, so status comes from the existing current entry when
            // there is one, otherwise from toEventType.
            if (restart && _logbookEntryManager.CurrentEntry != null)
            {
                CurrentStatus = _logbookEntryManager.CurrentEntry.EventType;
            }
            else
            {
                CurrentStatus = toEventType;
            }
            // IsResting follows the target even on restart.
            IsResting = toEventType == LogbookEventType.Rest;
        }

        /// <summary>
        /// Begins a rest. With restart false it creates a Rest entry, recording the odometer and
        /// STOP_DRIVING when a reading was entered and Drive is involved. With restart true it only
        /// sets the status flags.
        /// </summary>
        public void StartRestTask(LogbookEventType fromEventType, LogbookEventType toEventType, bool restart, DeviceLocation location, double? enteredOdo, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Driver)
        {
            if (!restart)
            {
                string attributes = null;

                if (enteredOdo != null)
                {
                    if (toEventType == LogbookEventType.Drive ||
                        fromEventType == LogbookEventType.Drive)
                    {
                        _vehicleManager.UpdateVehicleOdo(_vehicleManager.CurrentVehicle.Registration, (double)enteredOdo);
                        attributes = _commonFunctions.SetAttributeValue("", "STOP_DRIVING", "TRUE");
                    }
                }

                // The odometer reading and the depot flag are stored on the entry whenever given,
                // even when the vehicle odometer was not updated.
                _logbookEntryManager.CurrentEntry = _logbookUsManager.CreateNewEntry(LogbookEventType.Rest, entryDateTime, logbookEntryType, location, enteredOdo, attributes, RevisionType.Created, isDepotOdometerValue);
                _logbookNoteManager.UpdateAdditionalDetailsForEvent(_logbookEntryManager.CurrentEntry, logbookEntryAdditionalDetails);
            }

            // Status and IsResting are set on both paths, so a restart restores resting state
            // without adding an entry.
            CurrentStatus = LogbookEventType.Rest;
            IsResting = true;
        }
    }
}
