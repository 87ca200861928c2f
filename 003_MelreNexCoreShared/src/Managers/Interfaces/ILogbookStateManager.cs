/*
 * Declares the manager that records changes of logbook state: a settable current status and
 * resting flag, a forced update, and start and stop tasks for driving, resting and work. Every
 * task takes the event type changed from and to, a DeviceLocation, an optional odometer reading,
 * additional details, the entry time and a depot-odometer flag. The entry type defaults to Auto,
 * so manual entries must pass it explicitly. ExecuteStateChangeBackgroundTask takes new-day and
 * new-period flags for the same change.
 */
using System;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Enums;
using Driver.Core.Location;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface ILogbookStateManager
    {
        LogbookEventType CurrentStatus { get; set; }
        void ForceUpdate(LogbookEventType eventType);

        bool IsResting { get; set; }

        /// <summary>
        /// The odometer is a nullable double, so a call can carry no reading at all.
        /// </summary>
        void StartDriveTask(LogbookEventType fromEventType, LogbookEventType toEventType, DeviceLocation location, double? enteredOdo, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Auto);
        void StopDriveTask(LogbookEventType fromEventType, LogbookEventType toEventType, DeviceLocation location, double? enteredOdo, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Auto);
        void StartRestTask(LogbookEventType fromEventType, LogbookEventType toEventType, bool restart, DeviceLocation location, double? enteredOdo, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Auto);
        /// <summary>
        /// Adds validRest, minimumRequiredBreakMet and drive flags to the common parameters.
        /// </summary>
        void StopRestTask(LogbookEventType fromEventType, LogbookEventType toEventType, bool validRest, bool minimumRequiredBreakMet, DeviceLocation location, double? enteredOdo, bool drive, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Auto);
        void StopWorkTask(LogbookEventType fromEventType, LogbookEventType toEventType, string notes, DeviceLocation location, double? enteredOdo, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Auto);
        /// <summary>
        /// The longest task signature: it also takes new-period and new-day flags, a message,
        /// restart and insufficient-break flags and the rest duration.
        /// </summary>
        void StartWorkTask(LogbookEventType fromEventType, LogbookEventType toEventType, bool newPeriod, bool newDay, string message, bool restart, bool insufficientBreak, double restDuration, DeviceLocation location, double? enteredOdo, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Auto);

        void ExecuteStateChangeBackgroundTask(LogbookEventType fromEventType, LogbookEventType toEventType, DeviceLocation currentLocation, bool isNewDay, bool isNewPeriod, double? odometerValue,
            LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.Auto);
    }
}
