using System;
using System.Collections.Generic;
using System.Linq;
using Driver.Core.FSharp.RulesEngine;
using garrirel.calculations;
using Microsoft.FSharp.Collections;
using Xunit;
using TimeSpan = System.TimeSpan;

namespace MelreNex.Tests.RulesEngine
{
    public class HosRulesTests
    {
        static readonly DateTime Start = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);

        static TimeSpan T(string dayHoursMinutes) => TimeSpan.Parse(dayHoursMinutes);

        static DateTime At(string dayHoursMinutes) => Start + T(dayHoursMinutes);

        // The driver rests from Start, then changes duty at each time (work, rest, work, ...) until
        // now; the periods between go through the rules as the engine builds them.
        static List<Tuple<HosRule, FSharpList<Violation>>> Run(TimeSpan now, params TimeSpan[] changes)
        {
            var events = changes.Select((t, i) => Tuple.Create(i % 2 == 0 ? DutyStatus.Work : DutyStatus.Rest, Start + t));
            var all = EventUtils.appendStartRest(Start, events).ToList();
            var periods = all.Zip(all.Skip(1), (a, b) => EventUtils.toActivity(a, b).ResultValue).ToList();
            var activities = EventUtils.appendEventToNow(Start, Start + now, periods).ResultValue.ToList();
            return ActivityModule.processActivites(activities, HosRules.init).ToList();
        }

        static List<HosRule> Rules(List<Tuple<HosRule, FSharpList<Violation>>> results) => results.Select(r => r.Item1).ToList();

        static PastViolation Past(Violation v) => ((Violation.PastViolation)v).Item;

        [Fact]
        public void ADayWithinTheLimitsGivesNoViolationsAndTheCountersTheRulesSay()
        {
            // 5 h work, 30 min break, 5 h work, resting for 1.5 h now.
            var results = Run(T("18:00"), T("06:00"), T("11:00"), T("11:30"), T("16:30"));

            Assert.All(results, r => Assert.Empty(r.Item2));
            Assert.Equal(new[] { 0.0, 10.5, 10.0, 10.0 }, HosRules.getTimeWorked(Rules(results)).Select(t => t.TotalHours));
            Assert.Equal(new[] { 5.5, 3.5, 3.0 }, HosRules.getDepletingValue(Rules(results)).Take(3).Select(t => t.TotalHours));
            Assert.Equal(new[] { 0.5, 1.5, 1.5, 1.5 }, HosRules.getRestingValue(Rules(results)).Select(t => t.TotalHours));
        }

        [Fact]
        public void WorkPastFiveAndAHalfHoursWithoutABreakIsAContinuousDrivingViolation()
        {
            // Ended work: a past violation for the last hour, and the 30 min rest after it restores
            // the counter.
            var ended = Run(T("13:00"), T("06:00"), T("12:30"));
            var past = Past(Assert.Single(ended[0].Item2));
            Assert.Equal((At("11:30"), At("12:30"), ViolationKind.RestOverdue), (past.startTime, past.endTime, past.kind));
            Assert.True(((HosRule.ContinuousDriving)ended[0].Item1).Item.IsFull);
            Assert.All(ended.Skip(1), r => Assert.Empty(r.Item2));

            // Work still going on: the violation is open from when the limit was passed.
            var open = Run(T("12:00"), T("06:00"));
            var current = ((Violation.InViolation)Assert.Single(open[0].Item2)).Item;
            Assert.Equal((At("11:30"), ViolationKind.RestOverdue), (current.startTime, current.kind));
            Assert.Equal(-0.5, HosRules.getDepletingValue(Rules(open)).First().TotalHours);
        }

        [Fact]
        public void ABreakShorterThanHalfAnHourDoesNotRestoreContinuousDriving()
        {
            // 5 h work, 20 min break, then 1 h work: 30 min over the limit.
            var results = Run(T("13:00"), T("06:00"), T("11:00"), T("11:20"), T("12:20"));

            var past = Past(Assert.Single(results[0].Item2));
            Assert.Equal((At("11:50"), At("12:20")), (past.startTime, past.endTime));
        }

        [Fact]
        public void WorkDayAndCumulativeDayLimitsAndTheTenHourRestThatRestoresThem()
        {
            // 14 h of work over a 16 h span, then a 10 h rest and 1 h of work.
            var results = Run(T("1.08:00"), T("05:00"), T("10:00"), T("11:00"), T("16:00"), T("17:00"), T("21:00"), T("1.07:00"));

            var span = Past(Assert.Single(results[1].Item2));
            Assert.Equal((At("19:00"), At("21:00"), ViolationKind.InsufficentRest), (span.startTime, span.endTime, span.kind));
            var work = Past(Assert.Single(results[2].Item2));
            Assert.Equal((At("20:00"), At("21:00"), ViolationKind.OverWork), (work.startTime, work.endTime, work.kind));
            Assert.Empty(results[0].Item2);
            Assert.Equal(new[] { 13.0, 12.0 }, HosRules.getDepletingValue(Rules(results)).Skip(1).Take(2).Select(t => t.TotalHours));
        }

        [Fact]
        public void WorkWeekLimitAndTheRestThatResetsIt()
        {
            // Seven days of 13 h work and 11 h rest pass the weekly limit by 1 h on the last day.
            var week = Enumerable.Range(0, 7).SelectMany(d => new[] { TimeSpan.FromHours(24 * d), TimeSpan.FromHours(24 * d + 13) }).ToArray();

            var fullRest = Run(T("8.01:00"), week);
            var over = Past(Assert.Single(fullRest[3].Item2));
            Assert.Equal((At("6.12:00"), At("6.13:00"), ViolationKind.OverWork), (over.startTime, over.endTime, over.kind));
            Assert.True(((HosRule.WorkWeek)fullRest[3].Item1).Item.IsFull);

            // Back at work after only 11 h: the counter resets but the rest is logged as too short.
            var shortRest = Run(T("7.01:00"), week.Concat(new[] { T("7.00:00") }).ToArray());
            var insufficient = Past(shortRest[3].Item2.Head);
            Assert.Equal((At("7.00:00"), At("8.01:00"), ViolationKind.InsufficentRest), (insufficient.startTime, insufficient.endTime, insufficient.kind));
            Assert.Equal(89.0, HosRules.getDepletingValue(Rules(shortRest)).Last().TotalHours);
        }

        [Fact]
        public void APeriodEndingBeforeItStartsIsAnError()
        {
            var result = EventUtils.toActivity(Tuple.Create(DutyStatus.Rest, At("10:00")), Tuple.Create(DutyStatus.Work, At("09:00")));

            Assert.True(result.IsError);
        }
    }
}
