/*
 * Contract for logbook violations. It adds overwork, work-day-limit and insufficient-break
 * entries, stops an overwork violation, and checks rule limits on driving, the driving window, the
 * duty period, rest and breaks. Four of the checks return a bool and give the violation time
 * through an out DateTime.
 */
using System;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using System.Collections.Generic;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public interface LogbookViolationBehavior
    {
        /// <summary>
        /// Each add method returns the LogbookEntry it creates.
        /// </summary>
        LogbookEntry AddOverworkViolation(DateTime violationTime, LogbookViolationType violationType);

        LogbookEntry AddWorkDayLimitViolation(DateTime violationTime);

        LogbookEntry AddInsufficientBreakViolation(LogbookViolationType violationType, DateTime violationTime, double restDuration);

        void StopOverworkViolation(DateTime endTime, DateTime entryEndTime, bool isFinishWork);

        ViolationMarkerStyle GetViolationMarkerStyle();

        /// <summary>
        /// Unlike the other checks, this returns a DateTime directly and gives whether a violation
        /// occurred, and its type, through out parameters.
        /// </summary>
        DateTime CheckForOverworkViolation(LogbookRuleModel currentRule, double durationBeforeBreak, double drivingTimeSeconds, double workDaySeconds, double workPeriodSeconds, DateTime currentTime, out bool isOverworkViolation, out LogbookViolationType violationType);

        bool CheckForUnsatisfiedRestViolation(LogbookRuleModel currentRule, double durationAfterBreak, DateTime startTime, DateTime currentTime, out DateTime violationTime);

        bool CheckForDrivingLimitViolation(LogbookRuleModel currentRule, IList<LogbookEntry> dayEntries, double workDaySeconds, double drivingTimeSeconds, DateTime startTime, DateTime drivingWindowEndTime, out DateTime violationTime);

        bool CheckForDrivingWindowLimitViolation(LogbookRuleModel currentRule, double workDaySeconds, DateTime startTime, DateTime drivingWindowEndTime, out DateTime violationTime);

        bool CheckForDutyPeriodViolation(LogbookRuleModel currentRule, double workPeriodSeconds, DateTime startTime, DateTime currentTime, out DateTime violationTime);

        /// <summary>
        /// This check returns only a bool, with no violation time.
        /// </summary>
        bool CheckForInsufficientBreak(LogbookRuleModel currentRule, LogbookBreakType breakType, DateTime entryTime, DateTime currentTime);

        string GetViolationTextAttribute(string attributes);

        string GetDutyPeriodViolationTextAttribute(string attributes);
    }
}
