/*
 * Checks that LogbookEntryConverter turns logbook entries into time-ordered wrappers with local
 * start and end times and odometer totals, and turns wrappers back into entries. Each test builds
 * entries at UTC offsets before a fixed instant. It converts them with a flag that says whether
 * removed entries are ignored, plus the shared CommonFunctions and a clock fixed at UTC + 13 h. It
 * then checks the IDs, times and odometer values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Converters;
using Xunit;

namespace MelreNex.Tests.Shared
{
    public class LogbookEntryConverterTests
    {
        // A New Zealand summer day: local time is UTC + 13 h.
        static readonly DateTime Now = new DateTime(2024, 1, 10, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The clock reads Now and shifts local times by 13 h, so every expected local time is UTC
        /// + 13 h.
        /// </summary>
        readonly FixedClock _clock = new FixedClock(Now, TimeSpan.FromHours(13));
        readonly CommonFunctions _commonFunctions = new CommonFunctions();

        /// <summary>
        /// Places an entry the given number of hours before Now in UTC and takes its Order from the
        /// New Zealand order hint of its event type.
        /// </summary>
        static LogbookEntry Entry(LogbookEventType eventType, double utcHourBeforeNow, double? odo = null, string attributes = null, RevisionType revisionType = RevisionType.None)
        {
            return new LogbookEntry
            {
                Id = Guid.NewGuid().ToString(),
                EventType = eventType,
                EntryTimeStamp = Now.AddHours(-utcHourBeforeNow),
                Order = eventType.GetEventOrderHintNz(),
                Odo = odo,
                Attributes = attributes,
                RevisionType = revisionType
            };
        }

        [Fact]
        public void EachStateRunsUntilTheNextStateAndTheLastUntilNow()
        {
            var startWork = Entry(LogbookEventType.StartWork, 6);
            var drive = Entry(LogbookEventType.Drive, 5, odo: 1000);
            var changeVehicle = Entry(LogbookEventType.ChangeVehicle, 4.5);
            var tagged = Entry(LogbookEventType.Work, 4, attributes: "TAG=TRUE;");
            var rest = Entry(LogbookEventType.Rest, 3, odo: 1180.5);
            var laterChangeVehicle = Entry(LogbookEventType.ChangeVehicle, 2);

            // The input is given newest first, so the ascending order checked below comes from the
            // converter and not from the list.
            var wrappers = LogbookEntryConverter.Convert(new List<LogbookEntry> { laterChangeVehicle, rest, tagged, changeVehicle, drive, startWork }, false, _commonFunctions, _clock);

            // The TAG=TRUE work entry is expected to be absent from the wrappers.
            Assert.Equal(new[] { startWork.Id, drive.Id, changeVehicle.Id, rest.Id, laterChangeVehicle.Id }, wrappers.Select(w => w.ID));
            // Start work at Now − 6 h UTC is 6 h − 6 h + 13 h, that is Now + 7 h in local time.
            Assert.Equal(Now.AddHours(7), wrappers[0].StartTime);
            Assert.Equal(Now.AddHours(8), wrappers[0].EndTime);
            // The drive runs to the rest at Now − 3 h, which is Now + 10 h local, because the
            // change of vehicle between them lasts no time.
            Assert.Equal(Now.AddHours(10), wrappers[1].EndTime);
            // 1180.5 at the rest minus 1000 at the drive gives 180.5, compared to three decimals.
            Assert.Equal(180.5, wrappers[1].TotalOdo, 3);
            Assert.Equal(wrappers[2].StartTime, wrappers[2].EndTime);
            // The rest runs to the clock's local now, not to the later change of vehicle at Now +
            // 11 h.
            Assert.Equal(Now.AddHours(13), wrappers[3].EndTime);
            // Converting back yields the very entry instance the wrapper came from.
            Assert.Same(drive, LogbookEntryConverter.ConvertBack(wrappers[1], _clock));
        }

        [Fact]
        public void ARemovedStateIsLeftOutWhenRemovedEntriesAreIgnoredAndTheStateBeforeItEndsWhereItBegan()
        {
            var work = Entry(LogbookEventType.Work, 6);
            var removedDrive = Entry(LogbookEventType.Drive, 5, revisionType: RevisionType.Remove);
            var rest = Entry(LogbookEventType.Rest, 3);
            var entries = new List<LogbookEntry> { work, removedDrive, rest };

            // With the flag false the removed drive is kept as its own state.
            Assert.Equal(3, LogbookEntryConverter.Convert(entries, false, _commonFunctions, _clock).Count);
            var wrappers = LogbookEntryConverter.Convert(entries, true, _commonFunctions, _clock);
            Assert.Equal(new[] { work.Id, rest.Id }, wrappers.Select(w => w.ID));
            // Work ends at Now + 8 h, the removed drive's local start, instead of running on to
            // the rest.
            Assert.Equal(Now.AddHours(8), wrappers[0].EndTime);
        }

        [Fact]
        public void AWrapperMadeOnAScreenConvertsBackToAnEntryAtItsUtcStart()
        {
            var wrapper = new LogbookEntryWrapper
            {
                ID = "manual-1",
                PeriodId = "period-1",
                EventType = LogbookEventType.Work,
                EntryType = LogbookEntryType.Manual,
                StartTime = new DateTime(2024, 1, 9, 8, 15, 0),
                EndTime = new DateTime(2024, 1, 9, 9, 0, 0),
                OdoReadingStart = 1500,
                ManualLocationText = "Depot",
                OrderHint = 60
            };

            var entry = LogbookEntryConverter.ConvertBack(wrapper, _clock);

            // Local 9 Jan 08:15 minus 13 h gives 8 Jan 19:15 UTC.
            Assert.Equal(new DateTime(2024, 1, 8, 19, 15, 0), entry.EntryTimeStamp);
            Assert.Equal("period-1", entry.Period);
            Assert.Equal(1500, entry.Odo);
            Assert.Equal("Depot", entry.ManualAddress);
            // A null wrapper in the list converts to a null entry.
            Assert.Equal(new LogbookEntry[] { null }, LogbookEntryConverter.ConvertBack(new List<LogbookEntryWrapper> { null }, _clock));
        }
    }
}
