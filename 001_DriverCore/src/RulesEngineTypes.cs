using System;
using System.Collections.Generic;
using System.Linq;
using Driver.Core.FSharp.RulesEngine;
using garrirel.calculations;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TimeSpan = System.TimeSpan;

namespace Driver.Core
{
    /// <summary>One logbook event of the driver as the rules engine reads it.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class HosEvent
    {
        public HosEvent(string id, LegacyEventType eventType, DateTime entryTimeStamp, bool isCurrent)
        {
            Id = id;
            EventType = eventType;
            EntryTimeStamp = entryTimeStamp;
            IsCurrent = isCurrent;
        }

        public string Id { get; }
        public LegacyEventType EventType { get; }
        public DateTime EntryTimeStamp { get; }
        public bool IsCurrent { get; }
    }

    /// <summary>An event's type and time, once it is known to count.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TypedEvent
    {
        internal readonly LegacyEventType eventType;
        internal readonly DateTime time;

        public TypedEvent(LegacyEventType eventType, DateTime time)
        {
            this.eventType = eventType;
            this.time = time;
        }

        public LegacyEventType EventType => eventType;
        public DateTime Time => time;
    }

    /// <summary>The counters the rules give for a driver now.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class HosCounters
    {
        public HosCounters(TimeSpan timeRemaining, TimeSpan timeRested, TimeSpan dayWorkTime, TimeSpan weekWorkTime, FSharpList<InViolation> currentViolations, FSharpList<PastViolation> pastViolations)
        {
            TimeRemaining = timeRemaining;
            TimeRested = timeRested;
            DayWorkTime = dayWorkTime;
            WeekWorkTime = weekWorkTime;
            CurrentViolations = currentViolations;
            PastViolations = pastViolations;
        }

        /// <summary>Work left before the first rule is broken.</summary>
        public TimeSpan TimeRemaining { get; }
        public TimeSpan TimeRested { get; }
        /// <summary>Work in the work day.</summary>
        public TimeSpan DayWorkTime { get; }
        /// <summary>Work since the last 24-hour rest.</summary>
        public TimeSpan WeekWorkTime { get; }
        public FSharpList<InViolation> CurrentViolations { get; }
        public FSharpList<PastViolation> PastViolations { get; }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class HosCounterResult
    {
        public HosCounterResult(HosCounters counters, FSharpList<HosEvent> inputEvents, FSharpList<ActivityDetails> activity)
        {
            Counters = counters;
            InputEvents = inputEvents;
            Activity = activity;
        }

        public HosCounters Counters { get; }
        public FSharpList<HosEvent> InputEvents { get; }
        /// <summary>The driver's work and rest periods up to now, oldest first.</summary>
        public FSharpList<ActivityDetails> Activity { get; }
    }

    /// <summary>Why the rules could not be run, with the events they were given.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RulesEngineError
    {
        public RulesEngineError(string message, FSharpList<HosEvent> rawEvents)
        {
            Message = message;
            RawEvents = rawEvents;
        }

        public string Message { get; }
        public FSharpList<HosEvent> RawEvents { get; }
    }

    /// <summary>What the rules engine's mailbox is asked.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class Msg<TError>
    {
        public static class Tags
        {
            public const int LoadAndExecute = 0;
        }

        Msg(long driverId, FSharpAsyncReplyChannel<FSharpResult<HosCounterResult, TError>> reply)
        {
            Item1 = driverId;
            Item2 = reply;
        }

        public int Tag => Tags.LoadAndExecute;
        public long Item1 { get; }
        public FSharpAsyncReplyChannel<FSharpResult<HosCounterResult, TError>> Item2 { get; }

        public static Msg<TError> NewLoadAndExecute(long driverId, FSharpAsyncReplyChannel<FSharpResult<HosCounterResult, TError>> reply) => new Msg<TError>(driverId, reply);
    }

    public static partial class Events
    {
        /// <summary>Only the driver's current entries count; edited-away ones do not.</summary>
        public static FSharpOption<TypedEvent> toEventType(HosEvent hosEvent) =>
            hosEvent.IsCurrent ? FSharpOption<TypedEvent>.Some(new TypedEvent(hosEvent.EventType, hosEvent.EntryTimeStamp)) : null;

        /// <summary>Work events start work, rest events start rest; the others change no duty.</summary>
        public static FSharpOption<Tuple<DutyStatus, DateTime>> toDutyStatus(TypedEvent typedEvent)
        {
            var category = eventCategory(typedEvent.eventType);
            if (category.IsChoice1Of3)
                return FSharpOption<Tuple<DutyStatus, DateTime>>.Some(Tuple.Create(DutyStatus.Work, typedEvent.time));
            if (category.IsChoice2Of3)
                return FSharpOption<Tuple<DutyStatus, DateTime>>.Some(Tuple.Create(DutyStatus.Rest, typedEvent.time));
            return null;
        }
    }
}
