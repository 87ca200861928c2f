using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.RuleExecuter;
using MelreNex.Core.Shared.Utils;
using Xunit;

namespace MelreNex.Tests.Shared
{
    /// <summary>
    /// The work-time sums and break prompts of the rule executer, on a clock at 18:00 UTC.
    /// </summary>
    public class RuleExecuterStrategyTests
    {
        static readonly DateTime Day = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);

        // New Zealand rules: 5.5 h before a 30 min break, 13 h work in a day, 70 h in a period.
        static readonly LogbookRuleModel Rule = new LogbookRuleModel
        {
            MaxPeriodDays = 8,
            DurationBeforeMinBreak = 5.5 * 3600,
            MinBreak = 30 * 60,
            MaxWorkDayDuration = 13 * 3600,
            MaxDrivingDuration = 13 * 3600,
            MaxWorkPeriodDuration = 70 * 3600,
            MinBreakAfterDay = 10 * 3600,
            MinBreakAfterPeriod = 24 * 3600
        };

        readonly RuleExecuterStrategy _strategy = new RuleExecuterStrategy(null, null, null, new CommonFunctions(), null, null, null, new FixedClock(Day.AddHours(18), TimeSpan.Zero));

        static LogbookEntry Entry(LogbookEventType eventType, double hour)
        {
            return new LogbookEntry { Id = Guid.NewGuid().ToString(), EventType = eventType, EntryTimeStamp = Day.AddHours(hour) };
        }

        [Fact]
        public void DrivingAndWorkRunToTheNextEntryAndTheOpenOneToNow()
        {
            var entries = new List<LogbookEntry>
            {
                Entry(LogbookEventType.StartWork, 6),
                Entry(LogbookEventType.Drive, 7),
                Entry(LogbookEventType.Rest, 9.5),
                Entry(LogbookEventType.Work, 10),
                Entry(LogbookEventType.Drive, 16)
            };

            Assert.Equal(2.5 * 3600 + 2 * 3600, _strategy.CalculateDrivingHours(entries, null));
            Assert.Equal(3.5 * 3600 + 8 * 3600, _strategy.CalculateWorkHours(entries, null));
            Assert.Equal(12 * 3600, _strategy.CalculateWorkHours(entries, null, includeInvalidRest: true));
        }

        [Fact]
        public void WeekWorkCountsFromMidnightTheGivenDaysBack()
        {
            var entries = new List<LogbookEntry>
            {
                Entry(LogbookEventType.Work, -74),
                Entry(LogbookEventType.FinishWork, -70),
                Entry(LogbookEventType.Work, 8),
                Entry(LogbookEventType.FinishWork, 12)
            };

            // Three days back from 4 March is 1 March 00:00: the work from 29 Feb 22:00 counts from
            // midnight, 2 h, and the day's work 4 h.
            Assert.Equal(6 * 3600, _strategy.CalculateWeekWorkDuration(entries, null, 3, Day.AddHours(18)));
        }

        [Fact]
        public void TheNearestBreakIsTheLimitWithTheLeastTimeLeftAndThePeriodOnATie()
        {
            // 30 min left before both the standard break and the period limit; driving has 1 h.
            Assert.Equal(LogbookBreakType.EndOfPeriodOffDuty, _strategy.GetNearestBreakDue(Rule, LogbookEventType.Drive, 5 * 3600, 12 * 3600, 8 * 3600, 69.5 * 3600, TimeSpan.FromHours(3)));
            Assert.Equal(LogbookBreakType.EndOfDrivingOffDuty, _strategy.GetNearestBreakDue(Rule, LogbookEventType.Drive, 3600, 12.5 * 3600, 8 * 3600, 20 * 3600, TimeSpan.FromHours(3)));
            // Off the road the driving limit is no candidate.
            Assert.Equal(LogbookBreakType.StandardOffDuty, _strategy.GetNearestBreakDue(Rule, LogbookEventType.Work, 5 * 3600, 12.9 * 3600, 8 * 3600, 20 * 3600, TimeSpan.FromHours(3)));

            // A limit reached exactly needs no longer break; one passed does.
            Assert.Equal(LogbookBreakType.StandardOffDuty, _strategy.GetBreakTypeRequired(Rule, 13 * 3600, 13 * 3600, 70 * 3600, false));
            Assert.Equal(LogbookBreakType.EndOfDayOffDuty, _strategy.GetBreakTypeRequired(Rule, 3600, 13 * 3600 + 60, 20 * 3600, false));
            Assert.Equal(TimeSpan.FromHours(24), TimeSpan.FromSeconds(_strategy.GetMinimumRestRequired(Rule, LogbookBreakType.EndOfPeriodOffDuty)));
            Assert.Equal("24h", _strategy.GetRequiredRestDurationText(Rule, LogbookBreakType.EndOfPeriodOffDuty));
        }
    }
}
