/*
 * Applies the New Zealand logbook rules. It decides when overwork or a too-short break has
 * happened and records each case as a violation entry with a note. The check methods only compare
 * durations in seconds against the current LogbookRuleModel. The Add and Stop methods save entries
 * through ILogbookViolationNzManager and attach notes through ILogbookNoteManager. They also
 * change the shared LogbookDriverState (period entries, current and last violation, counter, flag)
 * and start the events push job. Several of the checks always report no violation.
 */
using Cirrious.CrossCore;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.JobScheduler;
using MelreNex.Droid.NZ.Models;
using System;
using System.Collections.Generic;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public class LogbookViolationBehaviorNZ : LogbookViolationBehavior
    {
        /// <summary>
        /// Used to read the localized note texts and to start the push job.
        /// </summary>
        private Android.Content.Context context;
        /// <summary>
        /// Shared state that every Add and Stop method changes. The one-argument constructor copies
        /// the reference from Main.Current.DriverState when the object is built.
        /// </summary>
        private LogbookDriverState driverState;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ILogbookViolationNzManager _logbookViolationNzManager;

        /// <summary>
        /// Takes the driver state from Main.Current. The services are resolved from the Mvx
        /// container.
        /// </summary>
        public LogbookViolationBehaviorNZ(Android.Content.Context context) : this(context, Main.Current.DriverState)
        {
            _logbookViolationNzManager = Mvx.Resolve<ILogbookViolationNzManager>();
        }

        public LogbookViolationBehaviorNZ(Android.Content.Context context, LogbookDriverState driverState)
        {
            this.context = context;
            this.driverState = driverState;
            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _logbookViolationNzManager = Mvx.Resolve<ILogbookViolationNzManager>();
        }

        /// <summary>
        /// Takes both services as arguments, so no container lookup happens.
        /// </summary>
        public LogbookViolationBehaviorNZ(Android.Content.Context context, LogbookDriverState driverState, ICommonFunctions commonFunctions, ILogbookViolationNzManager logbookViolationNzManager)
        {
            this.context = context;
            this.driverState = driverState;
            this._commonFunctions = commonFunctions;
            this._logbookViolationNzManager = logbookViolationNzManager;
        }

        #region Implementation

        public LogbookEntry AddOverworkViolation(DateTime violationTime, LogbookViolationType violationType)
        {
            // Saves the entry first so that it has an Id for the note below. The saved entry
            // becomes CurrentViolation, which the rest of the method reads.
            driverState.CurrentViolation = _logbookViolationNzManager.SaveLogbookViolation(
                driverState.CurrentPeriod,
                LogbookEventType.ManualEntry,
                LogbookEntryType.Violation,
                LogbookEntryDepotStatus.Normal,
                violationTime,
                "OVERWORK");

            string defaultNote = string.Empty;

            // Only these four types get a default note. Any other type leaves the note empty, and
            // then no note is saved.
            switch (violationType)
            {
                case LogbookViolationType.DurationBeforeMin:
                    // The note shows the rule's allowed work time before a break, formatted as a
                    // duration.
                    string formatedBreakDuration = _commonFunctions.FormatDuration(driverState.CurrentRule.DurationBeforeMinBreak);
                    defaultNote = string.Format(context.GetString(Resource.String.com_nztaDefaultNoteDurationBeforeMin), formatedBreakDuration);
                    break;
                case LogbookViolationType.MaxDay:
                    defaultNote = context.GetString(Resource.String.com_nztaDefaultNoteDurationMaxDay);
                    break;
                case LogbookViolationType.MaxPeriod:
                    defaultNote = context.GetString(Resource.String.com_nztaDefaultNoteDurationMaxPeriod);
                    break;
                case LogbookViolationType.DepotLimit:
                    defaultNote = context.GetString(Resource.String.com_nztaDefaultNoteDepotLimit);
                    break;
            }

            if (!string.IsNullOrEmpty(defaultNote))
                Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentViolation.Id, defaultNote, LogbookNoteType.Violation);
            // After the entry is added, the active flag is raised and the counter goes up.
            // StopOverworkViolation clears the flag again.
            driverState.PeriodEntryList.Add(driverState.CurrentViolation);
            driverState.IsOverworkViolationActive = true;
            driverState.ViolationCount++;

            // Every Add method ends by starting the events push job with this context.
            EventsPushJobSchduler.RunJob(context);

            return driverState.CurrentViolation;
        }

        public LogbookEntry AddWorkDayLimitViolation(DateTime violationTime)
        {
            LogbookEntry unsatisfiedRestViolation = _logbookViolationNzManager.SaveLogbookViolation(
                driverState.CurrentPeriod,
                LogbookEventType.ManualEntry,
                LogbookEntryType.Violation,
                LogbookEntryDepotStatus.Normal,
                violationTime,
                "INSUFFICIENT_CONTINUOUS_REST");

            // MinBreakAfterDay is in seconds and is shown as hours. The same text fills the first
            // two placeholders of the message.
            string minBreakHours = _commonFunctions.FormatSecondsToHours(driverState.CurrentRule.MinBreakAfterDay);

            // The third placeholder is WorkDayLimitDueTime, converted to local time and formatted
            // with Main.NOTE_DATETIME_FORMAT.
            Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(
                unsatisfiedRestViolation.Id,
                string.Format(
                    context.GetString(Resource.String.com_nztaDefaultWorkDayLimitBreakMessage),
                    minBreakHours,
                    minBreakHours,
                    Mvx.Resolve<ITimeManager>().ToLocalDateTime(driverState.WorkDayLimitDueTime, null).ToString(Main.NOTE_DATETIME_FORMAT)),
                LogbookNoteType.Violation
            );

            // This entry is not kept as CurrentViolation and no flag is set. Only the list and the
            // counter change.
            driverState.PeriodEntryList.Add(unsatisfiedRestViolation);
            driverState.ViolationCount++;

            EventsPushJobSchduler.RunJob(context);

            return unsatisfiedRestViolation;
        }

        public LogbookEntry AddInsufficientBreakViolation(LogbookViolationType violationType, DateTime violationTime, double restDuration)
        {
            LogbookEntry unsatisfiedRestViolation = _logbookViolationNzManager.SaveLogbookViolation(
                driverState.CurrentPeriod,
                LogbookEventType.ManualEntry,
                LogbookEntryType.Violation,
                LogbookEntryDepotStatus.Normal,
                violationTime,
                "INSUFFICIENT_BREAK");

            // Here the entry joins the list before its note is saved.
            driverState.PeriodEntryList.Add(unsatisfiedRestViolation);

            double minBreak = 0.0d;
            string minBreakHours = string.Empty;
            // For any type other than BreakAfterPeriod or BreakAfterDay, minBreakHours stays empty
            // and the note shows an empty required break.
            if (violationType == LogbookViolationType.BreakAfterPeriod)
            {
                minBreak = driverState.CurrentRule.MinBreakAfterPeriod;
                minBreakHours = _commonFunctions.FormatSecondsToHours(minBreak);
            }
            else if (violationType == LogbookViolationType.BreakAfterDay)
            {
                minBreak = driverState.CurrentRule.MinBreakAfterDay;
                minBreakHours = _commonFunctions.FormatSecondsToHours(minBreak);
            }

            Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(unsatisfiedRestViolation.Id,
                string.Format(context.GetString(Resource.String.com_nztaDefaultSufficientBreakMessage),
                minBreakHours, _commonFunctions.FormatDuration(restDuration)),
                LogbookNoteType.Violation);

            driverState.ViolationCount++;

            EventsPushJobSchduler.RunJob(context);

            return unsatisfiedRestViolation;
        }

        public void StopOverworkViolation(DateTime endTime, DateTime entryEndTime, bool isFinishWork)
        {
            // Reads the Id of LastOverworkViolation, so that field must already be set. It is then
            // replaced by the entry returned with the new end time, and the steps below use that
            // entry.
            driverState.LastOverworkViolation = _logbookViolationNzManager.UpdateLogbookViolationEndTime(driverState.LastOverworkViolation.Id, entryEndTime);

            if (isFinishWork)
            {
                // When the driver finishes work, STOP_WORK is set to TRUE in the entry's
                // attributes and saved.
                driverState.LastOverworkViolation.Attributes = _commonFunctions.SetAttributeValue(driverState.LastOverworkViolation.Attributes, "STOP_WORK", "TRUE");
                Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryAttributes(driverState.LastOverworkViolation.Id, driverState.LastOverworkViolation.Attributes);
            }

            Main.Current.UpdateInPeriodEntries(driverState.LastOverworkViolation);

            endTime = _commonFunctions.CleanTime(endTime);
            // Both times pass through CleanTime before subtracting. A missing EntryTimeStamp falls
            // back to default(DateTime).
            TimeSpan overwork = endTime.Subtract(_commonFunctions.CleanTime(driverState.LastOverworkViolation.EntryTimeStamp.GetValueOrDefault()));

            // Rest taken after the violation started is subtracted in the note. For example, a
            // 10800 s span with 3600 s of rest gives 7200 s of overwork.
            double restDuration = _logbookViolationNzManager.GetRestDurationAfterViolation(driverState.PeriodEntryList, driverState.LastOverworkViolation);

            Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(
                driverState.LastOverworkViolation.Id,
                "Overworked for " + _commonFunctions.FormatDuration(overwork.TotalSeconds - restDuration) + ".",
                LogbookNoteType.Violation);

            // Clearing both marks that no overwork violation is open, so AddOverworkViolation can
            // open the next one.
            driverState.LastOverworkViolation = null;
            driverState.IsOverworkViolationActive = false;
        }

        public ViolationMarkerStyle GetViolationMarkerStyle()
        {
            return ViolationMarkerStyle.Textual;
        }

        /// <summary>
        /// Checks the limits in a fixed order: time before a break, then the work day, then the
        /// work period. Only the first limit that is exceeded is reported.
        /// </summary>
        public DateTime CheckForOverworkViolation(
            LogbookRuleModel currentRule,
            double durationBeforeBreak,
            double drivingTimeSeconds,
            double workDaySeconds,
            double workPeriodSeconds,
            DateTime currentTime,
            out bool isOverworkViolation,
            out LogbookViolationType violationType)
        {
            DateTime entryDateTime = currentTime;
            isOverworkViolation = false;
            // The type defaults to DurationBeforeMin even when nothing is exceeded, so callers
            // must check the flag.
            violationType = LogbookViolationType.DurationBeforeMin;

            if (durationBeforeBreak > currentRule.DurationBeforeMinBreak)
            {
                isOverworkViolation = true;
                // Moves back from currentTime by the excess to find when the limit was crossed. A
                // limit of 19800 s with 21600 s worked gives -1800 s, so 14:00 becomes 13:30.
                entryDateTime = currentTime.AddSeconds(currentRule.DurationBeforeMinBreak - durationBeforeBreak);
                violationType = LogbookViolationType.DurationBeforeMin;
            }
            else if (workDaySeconds > currentRule.MaxWorkDayDuration)
            {
                isOverworkViolation = true;
                entryDateTime = currentTime.AddSeconds(currentRule.MaxWorkDayDuration - workDaySeconds);
                violationType = LogbookViolationType.MaxDay;
            }
            else if (workPeriodSeconds > currentRule.MaxWorkPeriodDuration)
            {
                isOverworkViolation = true;
                entryDateTime = currentTime.AddSeconds(currentRule.MaxWorkPeriodDuration - workPeriodSeconds);
                violationType = LogbookViolationType.MaxPeriod;
            }

            return entryDateTime;
        }

        public bool CheckForUnsatisfiedRestViolation(
            LogbookRuleModel currentRule,
            double durationAfterBreak,
            DateTime startTime,
            DateTime currentTime,
            out DateTime violationTime)
        {
            // Reports no violation and echoes startTime. Building the value from Ticks gives
            // DateTimeKind.Unspecified even when startTime was UTC or local. The next three checks
            // do the same.
            violationTime = new DateTime(startTime.Ticks);
            return false;
        }

        public bool CheckForDrivingLimitViolation(
            LogbookRuleModel currentRule,
            IList<LogbookEntry> dayEntries,
            double workDaySeconds,
            double drivingTimeSeconds,
            DateTime startTime,
            DateTime drivingWindowEndTime,
            out DateTime violationTime)
        {
            violationTime = new DateTime(startTime.Ticks);
            return false;
        }

        public bool CheckForDrivingWindowLimitViolation(
            LogbookRuleModel currentRule,
            double workDaySeconds,
            DateTime startTime,
            DateTime drivingWindowEndTime,
            out DateTime violationTime)
        {
            violationTime = new DateTime(startTime.Ticks);
            return false;
        }

        public bool CheckForDutyPeriodViolation(LogbookRuleModel currentRule, double workPeriodSeconds, DateTime startTime, DateTime currentTime, out DateTime violationTime)
        {
            violationTime = new DateTime(startTime.Ticks);
            return false;
        }

        public bool CheckForInsufficientBreak(
            LogbookRuleModel currentRule,
            LogbookBreakType breakType,
            DateTime entryTime,
            DateTime currentTime)
        {
            // Rest is the time from entryTime to currentTime. Only a rest strictly shorter than
            // the minimum counts: with 1800 s required, 1799 s returns true and 1800 s returns
            // false.
            TimeSpan restDuration = currentTime.Subtract(entryTime);

            switch (breakType)
            {
                case LogbookBreakType.Period:

                    if (restDuration.TotalSeconds < currentRule.MinBreakAfterPeriod)
                    {
                        return true;
                    }

                    break;

                case LogbookBreakType.Day:

                    if (restDuration.TotalSeconds < currentRule.MinBreakAfterDay)
                    {
                        return true;
                    }

                    break;

                // Any other break type is never reported as insufficient.
                default:
                    break;
            }

            return false;
        }

        public string GetViolationTextAttribute(string attributes)
        {
            // Reads the VIOLATION_TYPE value out of the entry's attribute string.
            return _commonFunctions.GetAttributeValue(attributes, "VIOLATION_TYPE");
        }

        public string GetDutyPeriodViolationTextAttribute(string attributes)
        {
            // Returns an empty string for any input.
            return "";
        }

        #endregion Implementation
    }
}
