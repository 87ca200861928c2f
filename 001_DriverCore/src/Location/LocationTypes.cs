/*
 * Types for keeping and reporting GPS positions. LocationStateManager wraps a mailbox agent: fixes
 * arrive as AddPosition messages, and readers send GetPositions with a reply channel to receive
 * the list. LocationManagerState records when location priming began and at what speed.
 * GpsRequestType and AddressChange label the circumstances of a request. The helper modules at the
 * end filter position accuracy data and build F# lists from C#.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Plugin.Geolocator.Abstractions;

namespace Driver.Core.Location
{
    /// <summary>What the position agent is asked: keep a fix, or reply with the fixes it holds.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class LocationMessage
    {
        internal LocationMessage(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        /// <summary>
        /// Tag 0 asks the agent to keep a fix; tag 1 carries the reply channel through which the
        /// agent returns its list.
        /// </summary>
        public static LocationMessage NewAddPosition(Position item) => new AddPosition(item);
        public static LocationMessage NewGetPositions(FSharpAsyncReplyChannel<FSharpList<Position>> item) => new GetPositions(item);

        public bool IsAddPosition => Tag == 0;
        public bool IsGetPositions => Tag == 1;

        public sealed class AddPosition : LocationMessage
        {
            internal readonly Position item;
            internal AddPosition(Position item) : base(0) { this.item = item; }
            public Position Item => item;
        }

        public sealed class GetPositions : LocationMessage
        {
            internal readonly FSharpAsyncReplyChannel<FSharpList<Position>> item;
            internal GetPositions(FSharpAsyncReplyChannel<FSharpList<Position>> item) : base(1) { this.item = item; }
            public FSharpAsyncReplyChannel<FSharpList<Position>> Item => item;
        }
    }

    /// <summary>The recent GPS fixes, newest first, kept by the position agent.</summary>
    public class LocationStateManager
    {
        /// <summary>
        /// Each instance starts its own agent as soon as it is constructed.
        /// </summary>
        FSharpMailboxProcessor<LocationMessage> agent = start();

        static FSharpMailboxProcessor<LocationMessage> start() =>
            FSharpMailboxProcessor<LocationMessage>.Start(new LocationClosures.LocationManagerClosures.PositionsAgentBody(), null);

        /// <summary>
        /// Post returns at once without waiting; the agent handles messages in the order they
        /// arrive.
        /// </summary>
        public void AddPosition(Position position) => agent.Post(LocationMessage.NewAddPosition(position));

        /// <summary>
        /// Because of Delay, the request is posted each time the returned async runs, not when
        /// GetPositions is called.
        /// </summary>
        public FSharpAsync<FSharpList<Position>> GetPositions() =>
            AsyncFlow.Delay(() => agent.PostAndAsyncReply(new LocationClosures.LocationManagerClosures.GetPositionsMessageBuilder(), null));

        /// <summary>Forgets every fix: a new agent starts with an empty history.</summary>
        public FSharpAsync<Unit> ClearPositions() =>
            AsyncFlow.Delay(() =>
            {
                // The old agent is replaced rather than emptied, so fixes posted to it before the
                // swap are no longer reachable through this instance.
                agent = start();
                return AsyncFlow.Return<Unit>(null);
            });
    }

    /// <summary>When location priming started and how fast updates are asked for.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LocationManagerState
    {
        /// <summary>
        /// Immutable: a change of speed needs a new state, usually keeping the old PrimedAt.
        /// </summary>
        internal readonly DateTime primedAt;
        internal readonly PrimingSpeed activityType;

        public LocationManagerState(DateTime primedAt, PrimingSpeed activityType)
        {
            this.primedAt = primedAt;
            this.activityType = activityType;
        }

        public DateTime PrimedAt => primedAt;
        public PrimingSpeed ActivityType => activityType;
    }

    /// <summary>Why positions were asked for, reported with the GPS metrics.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class GpsRequestType
    {
        internal GpsRequestType(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        sealed class Simple : GpsRequestType
        {
            internal Simple(int tag) : base(tag) { }
        }

        /// <summary>
        /// Tags 0 to 2 are shared singletons; Location, with tag 3, carries the position it was
        /// made for. ToString's name array is indexed by these tags.
        /// </summary>
        public static GpsRequestType NotApplicable { get; } = new Simple(0);
        public static GpsRequestType Priming { get; } = new Simple(1);
        public static GpsRequestType RetrievingAddress { get; } = new Simple(2);
        public static GpsRequestType NewLocation(Position item) => new Location(item);

        public bool IsNotApplicable => Tag == 0;
        public bool IsPriming => Tag == 1;
        public bool IsRetrievingAddress => Tag == 2;
        public bool IsLocation => Tag == 3;

        public sealed class Location : GpsRequestType
        {
            internal readonly Position item;
            internal Location(Position item) : base(3) { this.item = item; }
            public Position Item => item;
        }

        /// <summary>How many positions the request was made with: one for a located position, none otherwise.</summary>
        public int GetAttemptCount() => IsLocation ? 1 : 0;

        /// <summary>
        /// A Location prints only its case name, without the position.
        /// </summary>
        public override string ToString() => new[] { "NotApplicable", "Priming", "RetrievingAddress", "Location" }[Tag];
    }

    /// <summary>Whether the driver changed the address the GPS gave.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class AddressChange
    {
        /// <summary>
        /// The private constructor allows only the three instances below, so the default reference
        /// equality is enough to tell the cases apart.
        /// </summary>
        AddressChange(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        public static AddressChange AddressChanged { get; } = new AddressChange(0);
        public static AddressChange AddressUnchanged { get; } = new AddressChange(1);
        public static AddressChange NotApplicable { get; } = new AddressChange(2);

        public bool IsAddressChanged => Tag == 0;
        public bool IsAddressUnchanged => Tag == 1;
        public bool IsNotApplicable => Tag == 2;

        public override string ToString() => new[] { "AddressChanged", "AddressUnchanged", "NotApplicable" }[Tag];
    }
}

namespace Driver.Core.Domain
{
    /// <summary>
    /// Accuracies of zero, negative or NaN are dropped. OrderBy is stable, so among equal
    /// timestamps the earliest pair in the input wins. For example, [(t2,5),(t1,0),(t1,3),(t1,7)]
    /// loses (t1,0), sorts to (t1,3),(t1,7),(t2,5) and gives [(t1,3),(t2,5)]. Empty input gives an
    /// empty list.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class SuccessConfirmer
    {
        /// <summary>The (timestamp, accuracy) pairs with a real accuracy, oldest first, one per timestamp.</summary>
        public static FSharpList<Tuple<DateTimeOffset, double>> cleanPositions(FSharpList<Tuple<DateTimeOffset, double>> positions) =>
            ListModule.OfSeq(System.Linq.Enumerable.Select(
                System.Linq.Enumerable.GroupBy(
                    System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Where(positions, p => p.Item2 > 0 && !double.IsNaN(p.Item2)), p => p.Item1),
                    p => p.Item1),
                g => System.Linq.Enumerable.First(g)));
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Helpers
    {
        /// <summary>
        /// Copies any sequence into an immutable F# list, keeping its order.
        /// </summary>
        public static FSharpList<T> ToFSharpList<T>(IEnumerable<T> items) => ListModule.OfSeq(items);
    }
}

namespace Driver.Core
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Types
    {
        /// <summary>
        /// Gives C# callers the shared empty F# list of the requested element type.
        /// </summary>
        public static FSharpList<T> EmptyFSharpList<T>() => FSharpList<T>.Empty;
    }
}
