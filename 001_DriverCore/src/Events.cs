/*
 * Sorts LegacyEventType values into three choice cases and turns raw HosEvent records into a
 * rules-engine Events value. covertRawEvents converts each record with toEventType, then looks up
 * the category of the first converted event only to pick the first time passed to the Events
 * constructor. The remaining converted events are mapped with toDutyStatus to build the list. The
 * result is always Some, even when nothing converts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Driver.Core.FSharp.RulesEngine;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    public static partial class Events
    {
        /// <summary>
        /// StartWorkDay, StartWork, Work and Drive map to Choice1Of3; Rest and FinishWork map to
        /// Choice2Of3; every other listed type maps to Choice3Of3. Each case carries a null Unit,
        /// so only which case is chosen matters.
        /// </summary>
        public static FSharpChoice<Unit,Unit,Unit> eventCategory(LegacyEventType eventType)
        {
            switch (eventType)
            {
                case LegacyEventType.StartWorkDay: return FSharpChoice<Unit,Unit,Unit>.NewChoice1Of3(null);
                case LegacyEventType.StartWork: return FSharpChoice<Unit,Unit,Unit>.NewChoice1Of3(null);
                case LegacyEventType.Work: return FSharpChoice<Unit,Unit,Unit>.NewChoice1Of3(null);
                case LegacyEventType.Drive: return FSharpChoice<Unit,Unit,Unit>.NewChoice1Of3(null);
                case LegacyEventType.Rest: return FSharpChoice<Unit,Unit,Unit>.NewChoice2Of3(null);
                case LegacyEventType.FinishWork: return FSharpChoice<Unit,Unit,Unit>.NewChoice2Of3(null);
                case LegacyEventType.ChangeVehicle: return FSharpChoice<Unit,Unit,Unit>.NewChoice3Of3(null);
                case LegacyEventType.Snapshot: return FSharpChoice<Unit,Unit,Unit>.NewChoice3Of3(null);
                case LegacyEventType.Login: return FSharpChoice<Unit,Unit,Unit>.NewChoice3Of3(null);
                case LegacyEventType.Logout: return FSharpChoice<Unit,Unit,Unit>.NewChoice3Of3(null);
                case LegacyEventType.Violation: return FSharpChoice<Unit,Unit,Unit>.NewChoice3Of3(null);
                case LegacyEventType.StartRest: return FSharpChoice<Unit,Unit,Unit>.NewChoice3Of3(null);
                case LegacyEventType.SnapshotEmail: return FSharpChoice<Unit,Unit,Unit>.NewChoice3Of3(null);
                case LegacyEventType.ChangeDutyPeriod: return FSharpChoice<Unit,Unit,Unit>.NewChoice3Of3(null);
                case LegacyEventType.Certified: return FSharpChoice<Unit,Unit,Unit>.NewChoice3Of3(null);
                // Any value not listed above, including unnamed enum values, also falls to
                // Choice3Of3.
                default:
                    switch (eventType)
                    {
                        default: return FSharpChoice<Unit,Unit,Unit>.NewChoice3Of3(null);
                    }
            }
        }

        public static FSharpOption<Driver.Core.FSharp.RulesEngine.Events> covertRawEvents(DateTime now, IEnumerable<HosEvent> events)
        {
            // Records whose toEventType result is null are dropped, and the rest are unwrapped, so
            // validEvents may be shorter than the input.
            var validEvents = events.Select(x => toEventType(x)).Where(x => (x != null)).Select(x => x.Value).ToList();

            if (validEvents.Any())
            {
                // The head is the first surviving event in enumeration order; no sorting happens
                // here.
                var headEvent = validEvents.First();

                // A Choice2Of3 head keeps its own time; any other head is moved back one minute.
                // For example, a Drive head at 08:00 gives 07:59, while a Rest head at 08:00 stays
                // 08:00.
                var logoutTime =
                    eventCategory(headEvent.eventType).IsChoice2Of3
                        ? headEvent.time
                        : headEvent.time.AddMinutes(-1);

                return FSharpOption<Driver.Core.FSharp.RulesEngine.Events>.Some(
                    new Driver.Core.FSharp.RulesEngine.Events(
                        logoutTime,
                        ListModule.OfSeq(validEvents.Select(x => toDutyStatus(x)).Where(x => x != null).Select(x => x.Value)),
                        now
                    ));
            }

            // With no convertible events, both times are now and the duty status list is empty.
            return FSharpOption<Driver.Core.FSharp.RulesEngine.Events>.Some(
                new Driver.Core.FSharp.RulesEngine.Events(
                    now,
                    FSharpList<Tuple<DutyStatus, DateTime>>.Empty,
                    now
                ));
        }
    }
}
