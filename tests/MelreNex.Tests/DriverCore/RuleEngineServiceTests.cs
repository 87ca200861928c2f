/*
 * The test class stands in for both the event source and the clock handed to RuleEngineService.
 * GetEvents records the driver id it was asked for and returns whatever events the test added, and
 * UtcNow is pinned to a fixed instant. The test fills the list, runs LoadAndExecute for driver 42,
 * then checks the recorded id and the resulting counters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Driver.Core;
using Xunit;

namespace MelreNex.Tests.DriverCore
{
    public class RuleEngineServiceTests : IEventService, IDateTime
    {
        static readonly DateTime Now = new DateTime(2024, 3, 4, 12, 0, 0, DateTimeKind.Utc);
        readonly List<HosEvent> events = new List<HosEvent>();
        /// <summary>
        /// Holds the driverId from the last GetEvents call, so the test can check that the engine
        /// passed its argument through.
        /// </summary>
        long askedFor;

        public DateTime UtcNow => Now;

        public Task<IEnumerable<HosEvent>> GetEvents(DateTime startTime, long driverId)
        {
            askedFor = driverId;
            return Task.FromResult<IEnumerable<HosEvent>>(events);
        }

        [Fact]
        public async Task LoadAndExecuteGivesTheCountersOfTheDriversCurrentEvents()
        {
            // Works from 09:00, rests 10:30-11:30 (an edited-away rest at 10:00 does not count), works on.
            events.Add(new HosEvent("1", LegacyEventType.StartWorkDay, Now.AddHours(-3), true));
            events.Add(new HosEvent("2", LegacyEventType.Rest, Now.AddHours(-2), false));
            events.Add(new HosEvent("3", LegacyEventType.Rest, Now.AddHours(-1.5), true));
            events.Add(new HosEvent("4", LegacyEventType.Work, Now.AddMinutes(-30), true));

            // The test is passed as both the event service and the clock, and LoadAndExecute is
            // reached through the IRulesEngine interface.
            var result = await ((IRulesEngine)new RuleEngineService(this, this)).LoadAndExecute(42);

            var counters = result.ResultValue.Counters;
            Assert.Equal(42, askedFor);
            // Work runs 09:00 to 10:30 (1.5 h) and 11:30 to 12:00 (0.5 h), which gives 2 h. The
            // event at 10:00 is flagged false and adds no rest.
            Assert.Equal(TimeSpan.FromHours(2), counters.DayWorkTime);
            Assert.Equal(TimeSpan.FromHours(2), counters.WeekWorkTime);
            Assert.Equal(TimeSpan.FromHours(5), counters.TimeRemaining);
            Assert.Empty(counters.CurrentViolations);
            // The flagged-false event still counts among the input events, so all four come back.
            Assert.Equal(4, result.ResultValue.InputEvents.Length);
        }
    }
}
