/*
 * Recomputes a driver's remaining duty-period, driving-time and driving-window counters and
 * publishes them. Entry-update, state-update and timer messages all go through UpdateCounters,
 * which does nothing when no rule is active, picks the clock time and passes the period entries to
 * UpdateCountersAndNotify. That method, under one lock, gets durations from the log-book managers
 * and derives the three remaining values from the current rule's limits. It then caps them against
 * each other, writes them onto the current entry when asked, and publishes a
 * CountersHaveBeenUpdatedMessage. This class writes its public counters only inside that lock.
 */
#region

using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Logging;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Interfaces;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;

#endregion

namespace MelreNex.Core.NZ.Managers
{
    public class LogbookCounterManager : ILogbookCounterManager
    {
        private readonly IMvxMessenger _mvxMessenger;
        private readonly ITimeManager _timeManager;
        private readonly ILogbookManager _logbookManager;
        private readonly ILogbookUsManager _logbookUsManager;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ILogbookRuleManager _logbookRuleManager;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ILogger _logger;

        /// <summary>
        /// The MvvmCross messenger keeps subscriptions only while their tokens are referenced, so
        /// these fields keep the three handlers alive for this object's lifetime.
        /// </summary>
        private MvxSubscriptionToken _entriesHaveBeenUpdatedMessageToken;
        private MvxSubscriptionToken _stateHasBeenUpdatedMessageToken;
        private readonly MvxSubscriptionToken _timerUpdatedMessageToken;
        private readonly object _countersLock = new object();

        /// <summary>
        /// Written by each recalculation and copied into the published message; the values use the
        /// same units as the rule limits they are derived from.
        /// </summary>
        public double DrivingWindowLeft { get; set; }
        public double DrivingTimeLeft { get; set; }
        public double DutyPeriodDurationLeft { get; set; }

        public LogbookCounterManager(IMvxMessenger mvxMessenger, ITimeManager timerManager,
            ILogbookManager logbookManager, ILogbookUsManager elsManager, ILogbookEntryManager logbookEntryManager, ILogbookRuleManager logbookRuleManager, ICommonFunctions commonFunctions, ILogger logger)
        {
            _mvxMessenger = mvxMessenger;
            _timeManager = timerManager;
            _logbookManager = logbookManager;
            _logbookUsManager = elsManager;
            _logbookEntryManager = logbookEntryManager;
            _logbookRuleManager = logbookRuleManager;
            _commonFunctions = commonFunctions;
            _logger = logger;

            // Handlers run on thread-pool threads, so several recalculations can be requested at
            // once; each recalculation holds a lock while it writes the public counters.
            _entriesHaveBeenUpdatedMessageToken =
                _mvxMessenger.SubscribeOnThreadPoolThread<EntriesHaveBeenUpdatedMessage>(OnEntriesHaveBeenUpdatedMessage);
            _stateHasBeenUpdatedMessageToken =
                _mvxMessenger.SubscribeOnThreadPoolThread<StateHasBeenUpdatedMessage>(OnStateHasBeenUpdatedMessage);
            _timerUpdatedMessageToken =
                _mvxMessenger.SubscribeOnThreadPoolThread<TimerUpdatedMessage>(OnTimerUpdatedMessage);
        }

        private void OnTimerUpdatedMessage(TimerUpdatedMessage obj)
        {
            // A timer tick supplies its own time, which replaces the time manager's clock for the
            // driving-window calculation.
            UpdateCounters(obj.CurrentDateTime);
        }

        private void OnStateHasBeenUpdatedMessage(StateHasBeenUpdatedMessage obj)
        {
            // The refresh flag is passed through so that only state refreshes write the limits
            // onto the current entry.
            UpdateCounters(isStateRefresh: obj.IsStateRefresh);
        }

        private void OnEntriesHaveBeenUpdatedMessage(EntriesHaveBeenUpdatedMessage obj)
        {
            UpdateCounters();
        }

        public void UpdateCounters(DateTime? overrideDateTime = null, bool isStateRefresh = false)
        {
            var currentRule = _logbookRuleManager.CurrentRule;
            // With no active rule nothing is recalculated or published, and the counters keep
            // their previous values.
            if (currentRule == null)
                return;

            var currentDateTime = _timeManager.CurrentDateTime;

            if (overrideDateTime != null)
            {
                currentDateTime = (DateTime) overrideDateTime;
            }

            // The period entry list is passed here, but the rest-duration step below reads
            // PeriodEntryList from the entry manager directly.
            UpdateCountersAndNotify(_logbookEntryManager.PeriodEntryList, currentDateTime, isStateRefresh);
        }


        public void UpdateCountersAndNotify(List<LogbookEntry> periodEntries, DateTime currentDateTime,
            bool isStateRefresh = false)
        {
            // Wraps the whole calculation with the logger and the given label.
            TimerHolder.TrackTime(() =>
            {
                lock (_countersLock)
                {
                    // The rule is read again inside the lock instead of being taken from
                    // UpdateCounters.
                    var currentRule = _logbookRuleManager.CurrentRule;

                    var dayEntries = _logbookEntryManager.DayEntries;
                    bool isRestOffOnly;
                    var lastRestDuration =
                        _logbookUsManager.CalculateLastConsecutiveRestDuration(_logbookEntryManager.PeriodEntryList,
                            out isRestOffOnly);
                    // A rest at least as long as MinBreakAfterDay starts a new day, so driving is
                    // counted from an empty list; for example, a 10.5 rest against a minimum of 10
                    // gives a driving duration computed from no entries.
                    if (lastRestDuration >= currentRule.MinBreakAfterDay)
                    {
                        dayEntries = new List<LogbookEntry>();
                    }

                    _logbookUsManager.DrivingDuration = _logbookUsManager.GetDrivingDuration(dayEntries);

                    // Uses the time manager's clock, not currentDateTime, so an overriding timer
                    // time does not affect the duty-period or sleeper-berth durations.
                    _logbookUsManager.DutyPeriodDuration = _logbookUsManager.GetDutyPeriodDuration(periodEntries,
                        _timeManager.CurrentDateTime);
                    // Clamped at zero: a limit of 14 with 15 already worked gives 0, not -1.
                    DutyPeriodDurationLeft = Math.Max(
                        currentRule.MaxWorkPeriodDuration - _logbookUsManager.DutyPeriodDuration, 0);

                    _logbookUsManager.RequiredSleeperBerthDurationForCurrentDrivingWindow =
                        _logbookUsManager.GetRequiredSleeperBerthDurationForDrivingWindow(periodEntries,
                            _timeManager.CurrentDateTime);

                    DrivingTimeLeft = Math.Max(currentRule.MaxDrivingDuration - _logbookUsManager.DrivingDuration, 0);

                    DateTime newWorkDayLimitDueTime;
                    DrivingWindowLeft = _logbookManager.GetDrivingWindowLeft(currentRule, currentDateTime,
                        DrivingTimeLeft, _logbookRuleManager.WorkDayLimitDueTime, out newWorkDayLimitDueTime,
                        _logbookUsManager.TenHourEquivalenceWorkDuration,
                        _logbookUsManager.RequiredSleeperBerthDurationForCurrentDrivingWindow, true);

                    // With no current entry, or after a rest long enough to start a new day, the
                    // window is reset to the full MaxWorkDayDuration, whatever
                    // GetDrivingWindowLeft returned.
                    if (_logbookEntryManager.CurrentEntry == null || lastRestDuration >= currentRule.MinBreakAfterDay)
                    {
                        DrivingWindowLeft = currentRule.MaxWorkDayDuration;
                    }
                    // The window is capped by the remaining duty period before driving time is
                    // capped by the window, so both limits reach DrivingTimeLeft; duty left 3,
                    // window 5 and driving left 4 all become 3.
                    if (DutyPeriodDurationLeft < DrivingWindowLeft)
                    {
                        DrivingWindowLeft = DutyPeriodDurationLeft;
                    }

                    if (DrivingWindowLeft < DrivingTimeLeft)
                    {
                        DrivingTimeLeft = DrivingWindowLeft;
                    }

                    // Only state refreshes store the final limits on the current entry; timer and
                    // entry updates just publish them.
                    if (isStateRefresh)
                    {
                        _logbookUsManager.SetLimitsOnLogbookEntry(_logbookEntryManager.CurrentEntry, DutyPeriodDurationLeft,
                            DrivingWindowLeft, DrivingTimeLeft);
                    }

                    // The message is built and published while the lock is held, so its fields all
                    // come from one calculation.
                    var countersMessage = new CountersHaveBeenUpdatedMessage(this);
                    countersMessage.DrivingDuration = _logbookUsManager.DrivingDuration;
                    countersMessage.DrivingTimeLeft = DrivingTimeLeft;
                    countersMessage.DrivingWindowLeft = DrivingWindowLeft;
                    countersMessage.DutyPeriodDurationLeft = DutyPeriodDurationLeft;
                    countersMessage.TenHourEquivalenceWorkDuration = _logbookUsManager.TenHourEquivalenceWorkDuration;
                    countersMessage.WorkDayLimitDuetime = _logbookRuleManager.WorkDayLimitDueTime;
                    countersMessage.RequiredSleeperBerthDurationForCurrentDrivingWindow =
                        _logbookUsManager.RequiredSleeperBerthDurationForCurrentDrivingWindow;
                    countersMessage.DutyPeriodDuration = _logbookUsManager.DutyPeriodDuration;
                    countersMessage.RestDuration = lastRestDuration;
                    countersMessage.IsRestOffOnly = isRestOffOnly;
                    countersMessage.CurrentEntry = _logbookEntryManager.CurrentEntry;
                    // No current entry counts as resting, as does an entry whose event type is
                    // rest or finish work.
                    countersMessage.IsResting = _logbookEntryManager.CurrentEntry == null ||
                                                _logbookEntryManager.CurrentEntry.EventType.IsRestOrFinishWork();
                    _mvxMessenger.Publish(countersMessage);
                }
            }, _logger, $"UpdateCountersAndNotify complete = ");
        }
    }
}
