/*
 * Computes hours-of-service counters for a driver by passing each request through an F# mailbox
 * processor that handles one message at a time. IRulesEngine.LoadAndExecute posts the driver id
 * with a reply channel, and loop either answers it with a skip error or loads the driver's events
 * and runs execute. execute reduces the sorted events to status changes and then to activity
 * periods reaching up to now. It runs those periods through the rules and builds counters and
 * violation lists from them. Failures come back as error results rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Driver.Core;
using Driver.Core.FSharp.RulesEngine;
using garrirel.calculations;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TimeSpan = System.TimeSpan;

namespace Driver.Core
{
    [Serializable]
    public class RuleEngineService: IRulesEngine
    {
        /// <summary>
        /// Messages carry the driver id in Item1 and the reply channel in Item2.
        /// </summary>
        internal FSharpMailboxProcessor<Msg<RulesEngineError>> mailbox;
        internal IEventService eventService;
        internal IDateTime dateTime;

        public RuleEngineService(IEventService eventService, IDateTime dateTime)
        {
            this.eventService = eventService;
            this.dateTime = dateTime;
            // eventService and dateTime are assigned before the processor starts, because
            // loadAndExecute reads them for every message.
            mailbox = FSharpMailboxProcessor<Msg<RulesEngineError>>.Start(
                FSharpFunc<FSharpMailboxProcessor<Msg<RulesEngineError>>, FSharpAsync<Unit>>.FromConverter(loop), null);
        }

        /// <summary>
        /// Answers one request at a time; when more are waiting, the older one is answered with a
        /// skip so only the latest is worked out.
        /// </summary>
        internal FSharpAsync<Unit> loop(FSharpMailboxProcessor<Msg<RulesEngineError>> inbox)
        {
            return AsyncFlow.Bind(inbox.Receive(null), (Msg<RulesEngineError> msg) =>
            {
                // The queue is shared by all drivers, so a request for one driver is skipped if a
                // request for any driver is waiting. For example, with A, B and C queued, A and B
                // get skip errors and only C is computed.
                if (inbox.CurrentQueueLength > 0)
                {
                    msg.Item2.Reply(FSharpResult<HosCounterResult, RulesEngineError>.NewError(
                        new RulesEngineError("skipping multiple requests", FSharpList<HosEvent>.Empty)));
                    // Looping after each reply keeps the processor alive and gives every message
                    // exactly one reply.
                    return loop(inbox);
                }
                return AsyncFlow.Bind(loadAndExecute(msg.Item1), (FSharpResult<HosCounterResult, RulesEngineError> result) =>
                {
                    msg.Item2.Reply(result);
                    return loop(inbox);
                });
            });
        }

        /// <summary>Loads the driver's events of the last eight days and runs the rules on them up to now.</summary>
        internal FSharpAsync<FSharpResult<HosCounterResult, RulesEngineError>> loadAndExecute(long driverId)
        {
            // now is read once, so the eight-day window and the cutoff passed to execute share the
            // same instant.
            var now = dateTime.UtcNow;
            // Exceptions from GetEvents or execute become an error result carrying the exception
            // message, so the caller still gets a reply.
            return AsyncFlow.TryWith(
                AsyncFlow.Bind(FSharpAsync.AwaitTask(eventService.GetEvents(now.AddDays(-8), driverId)), (IEnumerable<HosEvent> events) =>
                    AsyncFlow.Return(execute(now, ListModule.OfSeq(events.OrderBy(e => e.EntryTimeStamp))))),
                e => AsyncFlow.Return(FSharpResult<HosCounterResult, RulesEngineError>.NewError(new RulesEngineError(e.Message, FSharpList<HosEvent>.Empty))));
        }

        internal static FSharpResult<HosCounterResult, RulesEngineError> execute(DateTime now, FSharpList<HosEvent> rawEvents)
        {
            var events = Events.covertRawEvents(now, rawEvents).Value;
            // A status that repeats the one before it changes no duty, so only changes are kept.
            var changes = new List<Tuple<DutyStatus, DateTime>>();
            foreach (var change in EventUtils.appendStartRest(events.start, events.events))
                if (changes.Count == 0 || changes[changes.Count - 1].Item1.Tag != change.Item1.Tag)
                    changes.Add(change);
            var periods = new List<ActivityDetails>();
            // Each pair of neighbouring changes makes one period, so n changes give n-1 periods,
            // and a single change gives none.
            for (int i = 1; i < changes.Count; i++)
            {
                var period = EventUtils.toActivity(changes[i - 1], changes[i]);
                // The first pair that cannot form a period stops the whole run, and the raw events
                // are returned with the error.
                if (period.IsError)
                    return FSharpResult<HosCounterResult, RulesEngineError>.NewError(new RulesEngineError(period.ErrorValue, rawEvents));
                periods.Add(period.ResultValue);
            }
            var activity = EventUtils.appendEventToNow(events.start, events.now, periods);
            if (activity.IsError)
                return FSharpResult<HosCounterResult, RulesEngineError>.NewError(new RulesEngineError(activity.ErrorValue, rawEvents));
            var activities = ListModule.OfSeq(activity.ResultValue);
            var results = ActivityModule.processActivites(activities, HosRules.init).ToList();
            var rules = results.Select(r => r.Item1).ToList();
            var violations = results.SelectMany(r => r.Item2).ToList();
            // Single throws unless exactly one worked-time value remains after filtering the rules
            // with the predicate.
            Func<Func<HosRule, bool>, TimeSpan> timeWorked = isRule => HosRules.getTimeWorked(rules.Where(isRule)).Single();
            var counters = new HosCounters(
                HosRules.getDepletingValue(rules).Min(),
                HosRules.getRestingValue(rules).Max(),
                timeWorked(r => r.IsWorkDay),
                timeWorked(r => r.IsWorkWeek),
                ListModule.OfSeq(violations.OfType<Violation.InViolation>().Select(v => v.Item)),
                ListModule.OfSeq(violations.OfType<Violation.PastViolation>().Select(v => v.Item)));
            return FSharpResult<HosCounterResult, RulesEngineError>.NewOk(new HosCounterResult(counters, rawEvents, activities));
        }

        /// <summary>
        /// The returned task completes when loop replies, which may be a skip error rather than
        /// counters.
        /// </summary>
        Task<FSharpResult<HosCounterResult, RulesEngineError>> IRulesEngine.LoadAndExecute(long driverId)
        {
            var loadandexecuteMsg = mailbox.PostAndAsyncReply<FSharpResult<HosCounterResult, RulesEngineError>>(
                FSharpFunc<FSharpAsyncReplyChannel<FSharpResult<HosCounterResult, RulesEngineError>>, Msg<RulesEngineError>>.FromConverter(
                    y => Msg<RulesEngineError>.NewLoadAndExecute(driverId, y)),
                null);
            return FSharpAsync.StartAsTask(loadandexecuteMsg, null, null);
        }
    }
}
