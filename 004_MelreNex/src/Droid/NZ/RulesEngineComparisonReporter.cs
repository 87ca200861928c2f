/*
 * Checks the hours-of-service figures the Android UI shows against a fresh rules-engine run. It
 * reads the hh:mm text of three progress wheels and the driver state, then classifies the screen
 * into a state from the status text and the wheels' visibility. It compares each figure with the
 * engine counters within a 90-second tolerance. The first mismatch, a violation-count difference,
 * or an engine error is stored as a comparison row in the local database. Once the oldest stored
 * row is more than a day old, the whole database is exported, encrypted and sent through the web
 * service, and the comparison table is emptied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.Models;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using Driver.Core;
using Driver.Core.FSharp.RulesEngine;
using MelreNex.Core.NZ.Util;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Core.Shared.Utils;
using Activity = Driver.Core.FSharp.RulesEngine.Activity;
using TimeSpan = System.TimeSpan;
using ResultInteropHelper = Driver.Core.Http.ResultInteropHelper;

namespace MelreNex.Droid.NZ
{
    public class RulesEngineComparisonReporter
    {
        readonly IAppCenterUtils _appCenterUtils;
        private IDriverManager _driverManager;
        private IRulesEngine _rulesEngine;

        /// <summary>
        /// Key passed to EncryptionUtil when the exported database is encrypted.
        /// </summary>
        const string key = "ENCRYPTION_KEY_PLACEHOLDER";
        /// <summary>
        /// Recipient handed to the web service's database export.
        /// </summary>
        const string toEmail = "comparison-reports@mail.example";
        //90 seconds tolerance for some slight misalignment between datetimes backend/frontend
        const int timeToleranceSeconds = 90;
        /// <summary>
        /// Once the oldest saved comparison is older than this, Report exports the database and
        /// clears the table.
        /// </summary>
        readonly TimeSpan ReportInterval = TimeSpan.FromDays(1);

        public RulesEngineComparisonReporter(IAppCenterUtils appCenterUtils, IDriverManager driverManager)
        {
            _appCenterUtils = appCenterUtils;
            _driverManager = driverManager;
            _rulesEngine = Mvx.Resolve<IRulesEngine>();
        }

        /// <summary>
        /// Turns wheel text "hh:mm" into seconds. For example, "02:30" gives (2 * 60 + 30) * 60 =
        /// 9000 and "10:05" gives 36300. Text longer than five characters, such as "123:45", yields
        /// 0.
        /// </summary>
        private double ParseProgressWheel(ProgressWheel wheel)
        {
            if (wheel.getMainText().Length <= 5)
            {
                var parts = wheel.getMainText().Split(':');

                var hours = Int32.Parse(parts[0]);
                var minutes = Int32.Parse(parts[1]);

                return ((hours * 60) + minutes) * 60;
            }
            return 0;
        }

        /// <summary>
        /// Checks are ordered, and the first match wins. With "Working" or "Driving", the activity
        /// WorkToNow and a visible remaining wheel, the screen is read as working or driving before
        /// Violation is tried. Violation needs the remaining wheel Gone and the rested wheel not
        /// Visible. Any other combination is Inconsistent, and the caller then reports nothing.
        /// </summary>
        CurrentState GetCurrentState(string statusText, ActivityDetails latestActivity, ProgressWheel timeRested, ProgressWheel timeRemaining)
        {
            if (statusText == "Not Working" && latestActivity.Activity == Activity.RestToNow && timeRested.Visibility == Android.Views.ViewStates.Invisible)
            {
                {
                    // Not working accepts the remaining wheel either hidden with Gone or shown,
                    // but not Invisible.
                    if (timeRemaining.Visibility == Android.Views.ViewStates.Gone || timeRemaining.Visibility == Android.Views.ViewStates.Visible)
                    {
                        return CurrentState.Notworking;
                    }
                }
            }

            if (statusText == "Resting" && latestActivity.Activity == Activity.RestToNow && timeRested.Visibility == Android.Views.ViewStates.Visible && timeRemaining.Visibility == Android.Views.ViewStates.Invisible)
            {
                return CurrentState.Resting;
            }

            if (statusText == "Working" && latestActivity.Activity == Activity.WorkToNow && timeRemaining.Visibility == Android.Views.ViewStates.Visible)
            {
                return CurrentState.Working;
            }

            if (statusText == "Driving" && latestActivity.Activity == Activity.WorkToNow && timeRemaining.Visibility == Android.Views.ViewStates.Visible)
            {
                return CurrentState.Driving;
            }

            if (statusText == "Working" || statusText == "Driving")
            {
                if (latestActivity.Activity == Activity.WorkToNow && timeRemaining.Visibility == Android.Views.ViewStates.Gone && timeRested.Visibility != Android.Views.ViewStates.Visible)
                {
                    return CurrentState.Violation;
                }
            }

            return CurrentState.Inconsistent;
        }

        /// <summary>
        /// Compares seconds, clamping a negative engine value to 0. For example, legacy 9000 gives
        /// bounds 8910 to 9090, so an engine value of 9050 s is in range. Legacy 60 with an engine
        /// value of -30 s compares 0 against -30 to 150, which is in range.
        /// </summary>
        bool IsInRange(double legacyValue, TimeSpan rulesEngineValue)
        {
            var lowerBound = legacyValue - timeToleranceSeconds;
            var upperBound = legacyValue + timeToleranceSeconds;
            var reValue = rulesEngineValue.TotalSeconds <= 0 ? 0 : rulesEngineValue.TotalSeconds;

            return lowerBound <= reValue && reValue <= upperBound;
        }

        /// <summary>
        /// Same tolerance as for durations, applied to timestamps on either side of the legacy
        /// value.
        /// </summary>
        bool IsInRange(DateTime legacyValue, DateTime rulesEngineValue)
        {
            //90 seconds tolerance for some slight misalignment between datetimes backend/frontend
            var lowerBound = legacyValue.AddSeconds(-timeToleranceSeconds);
            var upperBound = legacyValue.AddSeconds(timeToleranceSeconds);

            return lowerBound <= rulesEngineValue && rulesEngineValue <= upperBound;
        }



        /// <summary>
        /// The full database is written to memory, encrypted as one buffer and sent with a new GUID
        /// alongside the recipient.
        /// </summary>
        void SendDatabase()
        {
            var str = new System.IO.MemoryStream();
            GARROTODriverDatabaseExporter.ExportDB(str);
            str.Flush();
            var crypto = new CryptoUtil();
            var results = EncryptionUtil.Encrypt(str.GetBuffer(), key);
            var someGuid = Guid.NewGuid().ToString();
            Mvx.Resolve<IWebServiceManager>().ExportDatabase(toEmail, results, someGuid);
        }

        /// <summary>
        /// Copies the driver state into a ComparisonDriverState, serialises it to JSON inside the
        /// comparison row, and saves the row. It then checks whether the table is due to be sent.
        /// </summary>
        void Report(double timeRemaining, double restingTime, double workingTime, double weekWorkTime, IEnumerable<string> entryIds, string currentViolation, string differenceType, LogbookDriverState driverState)
        {
            var state = new ComparisonDriverState()
            {
                HasNewViolations = driverState.HasNewViolations,
                CurrentPeriod = driverState.CurrentPeriod,
                OrgCommonId = driverState.OrgCommonId,
                OrgAddress = driverState.OrgAddress,
                OrgName = driverState.OrgName,
                IsLoggedIn = driverState.IsLoggedIn,
                ViolationCount = driverState.ViolationCount,
                DrivingDuration = driverState.DrivingDuration,
                WorkDayDuration = driverState.WorkDayDuration,
                WorkPeriodDuration = driverState.WorkPeriodDuration,
                IsDriving = driverState.IsDriving,
                IsWorking = driverState.IsWorking,
                AllowDutyPeriodSettingsChange = driverState.AllowDutyPeriodSettingsChange,
                IsResting = driverState.IsResting,
                IsOverworkViolationActive = driverState.IsOverworkViolationActive,
                TenHourEquivalenceDrivingDuration = driverState.TenHourEquivalenceDrivingDuration,
                TenHourEquivalenceWorkDuration = driverState.TenHourEquivalenceWorkDuration,
                TenHourEquivalenceRestDuration = driverState.TenHourEquivalenceRestDuration,
                RequiredSleeperBerthDurationForCurrentDrivingWindow = driverState.RequiredSleeperBerthDurationForCurrentDrivingWindow,
                LastValidEntry = driverState.LastValidEntry,
                LastWorkEntry = driverState.LastWorkEntry,
                LastStartWorkDayEntry = driverState.LastStartWorkDayEntry,
                CurrentEntry = driverState.CurrentEntry,
                SkippedBreakType = driverState.SkippedBreakType,
                CurrentViolation = driverState.CurrentViolation,
                SelectedViolation = driverState.SelectedViolation,
                LastOverworkViolation = driverState.LastOverworkViolation,
                WorkDayLimitViolation = driverState.WorkDayLimitViolation,
                NextNearestBreakType = driverState.NextNearestBreakType,
                WorkDayLimitDueTime = driverState.WorkDayLimitDueTime,
                DrivingTimeLeft = driverState.DrivingTimeLeft,
                DrivingWindowLeft = driverState.DrivingWindowLeft
            };


            // The row count is taken before saving, so the table stops growing at 1000 rows. Later
            // differences are only written to the console.
            var tableFull = GARROTODriverDatabase.GetTotalComparisonRowCount() >= 1000;
            var entry = new RuleEngineComparison(entryIds)
            {
                UtcNow = DateTime.UtcNow,
                CurrentViolationId = currentViolation,
                TimeRemaining = timeRemaining,
                RestingTime = restingTime,
                WorkingTime = workingTime,
                TypeOfDifference = differenceType,
                WeekWorkingTime = weekWorkTime,
                DriverState = JsonConvert.SerializeObject(state)
            };

            Console.WriteLine($"Reporting difference: {entry.UtcNow} {entry.CurrentViolationId} {entry.TimeRemaining} {entry.RestingTime} {entry.WorkingTime} {entry.TypeOfDifference} {entry.EntryIds}");
            if (!tableFull) GARROTODriverDatabase.SaveItem(entry);

            // The age check still runs when the table is full, so a full table is sent and cleared
            // once its oldest row passes the interval.
            var oldest = GARROTODriverDatabase.GetOldestRuleEngineComparison();
            if (oldest != null && (DateTime.UtcNow - oldest.UtcNow) > ReportInterval)
            {
                SendDatabase();
                GARROTODriverDatabase.ClearComparisonTable();
            }
        }

        /// <summary>
        /// Returns a label for the first mismatch or null when the UI and engine agree. Each state
        /// runs its own checks in order. Then every state falls through to a comparison of
        /// violation counts over the last 24 hours.
        /// </summary>
        private string GetViolationType(CurrentState currentState, HosCounterResult counters, double timeWorked, double timeRemaining, double weekWorkTime, double timeResting, LogbookDriverState driverState, LogbookEntry currentViolation)
        {
            switch (currentState)
            {
                case CurrentState.Notworking:
                {
                    // When not working, a time-worked difference is ignored if the engine reports
                    // zero day work.
                    if (!IsInRange(timeWorked, counters.Counters.DayWorkTime) && counters.Counters.DayWorkTime != TimeSpan.Zero)
                    {
                        return "Time Worked";
                    }

                    break;
                }
                case CurrentState.Working:
                case CurrentState.Driving:
                {
                    if (!IsInRange(timeWorked, counters.Counters.DayWorkTime))
                    {
                        return "Time Worked";
                    }

                    if (!IsInRange(timeRemaining, counters.Counters.TimeRemaining))
                    {
                        return "Time Remaining";
                    }

                    if (!IsInRange(weekWorkTime, counters.Counters.WeekWorkTime))
                    {
                        return "Work Week";
                    }

                    if (!IsInRange(driverState.WorkDayDuration, counters.Counters.DayWorkTime))
                    {
                        return "Work Day";
                    }

                    // An engine violation while the UI shows plain working or driving counts as a
                    // mismatch.
                    if (counters.Counters.CurrentViolations.Length >= 1)
                    {
                        return "RE reporting violation, UI not showing violation";
                    }

                    break;
                }
                case CurrentState.Resting:
                {
                    if (!IsInRange(timeWorked, counters.Counters.DayWorkTime))
                    {
                        // A time-worked difference is suppressed only when the engine shows zero
                        // day work and exactly 330 minutes remaining together.
                        if (counters.Counters.DayWorkTime != TimeSpan.Zero || counters.Counters.TimeRemaining != TimeSpan.FromMinutes(330))
                        {
                            return "Time Worked";
                        }
                    }

                    if (!IsInRange(timeResting, counters.Counters.TimeRested))
                    {
                        // The same engine pair, zero rest and 330 minutes remaining, skips the
                        // rest check. The break then leads on to the violation-count comparison.
                        if (counters.Counters.TimeRested == TimeSpan.Zero && counters.Counters.TimeRemaining == TimeSpan.FromMinutes(330))
                        {
                            break;
                        }
                        return "Time Resting";
                    }

                    break;
                }
                case CurrentState.Violation:
                {
                    if (!IsInRange(timeWorked, counters.Counters.DayWorkTime))
                    {
                        if (counters.Counters.DayWorkTime != TimeSpan.Zero || counters.Counters.TimeRemaining != TimeSpan.FromMinutes(330))
                        {
                            return "Time Worked";
                        }
                    }

                    // The UI is in violation here, so an engine with no current violations is a
                    // mismatch.
                    if (counters.Counters.CurrentViolations.Length <= 0)
                    {
                        return "UI in violation, RE not in current violation";
                    }

                    break;
                }
            }

            // App count: current violation input events stamped within the last day. Engine count:
            // all current violations plus past violations that started within the last day. For
            // example, 2 raw events against 1 current and 0 recent past violations gives a
            // reported difference.
            var rawViolationsToday = counters.InputEvents.Where(x => x.EventType == LegacyEventType.Violation).Where(x => x.EntryTimeStamp >= DateTime.UtcNow.AddDays(-1)).Where(x => x.IsCurrent).Count();
            var reViolationsToday = (counters.Counters.CurrentViolations.Length) + counters.Counters.PastViolations.Where(x => x.startTime >= DateTime.UtcNow.AddDays(-1)).Count();
            var reportingViolation = $"Raw data violation vs violation differs. App:{rawViolationsToday}, RE:{reViolationsToday}, DateUTC:{DateTime.UtcNow.ToString()}";

            if (rawViolationsToday != reViolationsToday)
            {
                return reportingViolation;
            }

            return null;
        }

        /// <summary>
        /// Returns at once; all work runs on a background task. Wheel text is read inside that
        /// task, after the delay.
        /// </summary>
        public void ReportOnRuleEngineComparison(ProgressWheel restDueWheel, ProgressWheel restWheel, ProgressWheel workWheel, LogbookDriverState driverState, string statusText)
        {

            Console.WriteLine("Loading events via eventService");
            Task.Run(async () =>
            {
                // Nothing is compared when the UTC hour is 3, 4 or 5.
                if (DateTime.UtcNow.Hour < 6 && DateTime.UtcNow.Hour >= 3)
                    return;

                await Task.Delay(1000);

                var depotId = _driverManager.CurrentDriver?.DepotId;
                // Without a depot ID for the current driver there is nothing to load, so the check
                // ends.
                if (!depotId.HasValue) return;

                var timeRemaining = ParseProgressWheel(restDueWheel);
                var timeWorked = ParseProgressWheel(workWheel);
                var timeResting = ParseProgressWheel(restWheel);
                var weekWorkTime = driverState.WorkPeriodDuration;
                // Falls back to the last overwork violation when no current violation is set; only
                // its ID is reported.
                var currentViolation = driverState.CurrentViolation ?? driverState.LastOverworkViolation;

                try
                {
                    var result = await _rulesEngine.LoadAndExecute(depotId.Value);
                    ResultInteropHelper.Match(result, counters =>
                    {
                        // The state is judged against the engine's latest activity, so the status
                        // text and engine activity must agree.
                        var currentState = GetCurrentState(statusText, counters.Activity.Last(), restWheel, restDueWheel);

                        if (currentState == CurrentState.Inconsistent)
                        {
                            return;
                        }

                        var ids = counters.InputEvents.Select(x => x.Id);
                        var type = GetViolationType(currentState, counters, timeWorked, timeRemaining, weekWorkTime, timeResting, driverState, currentViolation);
                        if (type != null) Report(timeRemaining, timeResting, timeWorked, weekWorkTime, ids, currentViolation?.Id, type, driverState);
                    }, error =>
                    {
                        // This error message is skipped without a report or analytics event; every
                        // other engine error is stored and tracked.
                        if (error.Message == "skipping multiple requests") return;
                        Report(timeRemaining, timeResting, timeWorked, weekWorkTime, error.RawEvents.Select(x=>x.Id), currentViolation?.Id, $"RE Error {error.Message}", driverState);
                        var argh = new Dictionary<string, string>();
                        argh.Add("timeRemaining", timeRemaining.ToString());
                        argh.Add("timeWorked", timeWorked.ToString());
                        argh.Add("currentViolation", currentViolation?.Id);
                        argh.Add("nowUtc", DateTime.UtcNow.ToString());
                        argh.Add("Error", error.Message);
                        _appCenterUtils.TrackWthArgs("Rules Engine Error", argh);
                    });

                }
                catch (Exception e)
                {
                    // Exceptions are stored with an empty ID list, with message and stack trace in
                    // the difference type, and are tracked under the same analytics event name.
                    Report(timeRemaining, timeResting, timeWorked, weekWorkTime, new List<string>(), currentViolation?.Id, $"RE Error\n{e.Message}\n{e.StackTrace}", driverState);
                    var argh = new Dictionary<string, string>();
                    argh.Add("timeRemaining", timeRemaining.ToString());
                    argh.Add("timeWorked", timeWorked.ToString());
                    argh.Add("currentViolation", currentViolation?.Id);
                    argh.Add("nowUtc", DateTime.UtcNow.ToString());
                    argh.Add("Exception", e.Message);
                    _appCenterUtils.TrackWthArgs("Rules Engine Error", argh);
                }
            });
        }
    }
}
