/*
 * Turns timestamped duty-status events into ActivityDetails records, using F# function objects so
 * the helpers plug into Seq and Result combinators. Timestamps can be truncated to the minute with
 * floorDate and floorSeconds. Neighbouring events can be collapsed by deduper, which folds into a
 * reversed F# list and, for each incoming event, either pushes it or lets an action rewrite the
 * list. toActivity turns a pair of (DutyStatus, DateTime) events into one activity; its duration
 * comes from toElapsed, and its errors are reworded to include both events. appendStartRest puts a
 * Rest event in front of the events, and appendEventToNow closes the list with a final activity
 * that ends at now.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Driver.Core.FSharp.RulesEngine;
using Microsoft.FSharp.Core;
namespace Driver.Core.FSharp.RulesEngine
{
  public static partial class EventUtils
  {
    /// <summary>
    /// Drops seconds and all sub-second parts and marks the result as Utc without converting the
    /// time. A Local 10:42:37.5 comes back as 10:42:00 with the same clock reading, marked Utc.
    /// </summary>
    public static DateTime floorDate(DateTime y)
    {
      return new DateTime(y.Year, y.Month, y.Day, y.Hour, y.Minute, 0, 0, DateTimeKind.Utc);
    }

    /// <summary>
    /// Lazily maps every event through FloorEventTime. The payload is kept, and the time is
    /// replaced by floorDate's minute-truncated value; nothing runs until the result is enumerated.
    /// </summary>
    public static IEnumerable<Tuple<T, DateTime>> floorSeconds<T>(IEnumerable<Tuple<T, DateTime>> events)
    {
      return Microsoft.FSharp.Collections.SeqModule.Map<Tuple<T, DateTime>, Tuple<T, DateTime>>(new EventUtils.FloorEventTime<T>(), events);
    }

    /// <summary>
    /// Removes or merges neighbouring events. The fold keeps a reversed F# list, so its head is
    /// always the last kept element, and each incoming event is compared with that element, not
    /// with the raw previous input. If predicate(previous, current) holds, action(previous,
    /// current, acc, tail) returns the new accumulator; otherwise current is pushed. The first
    /// event is always kept, and empty input gives an empty result. With an action that returns
    /// acc, inputs A1 A2 B where A1 matches A2 give A1 B.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] {1, 1, 1})]
    public static IEnumerable<T> deduper<T>(Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.FSharpFunc<T, bool>> predicate, Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<T>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<T>, Microsoft.FSharp.Collections.FSharpList<T>>>>> action, IEnumerable<T> events)
    {
      Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<T>, Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Collections.FSharpList<T>>> folder = new EventUtils.DedupeFolder<T>(predicate, action);
      // Fold consumes the whole input before deduper returns, so events is enumerated once at call
      // time.
      Microsoft.FSharp.Collections.FSharpList<T> reversed = Microsoft.FSharp.Collections.SeqModule.Fold<T, Microsoft.FSharp.Collections.FSharpList<T>>(folder, Microsoft.FSharp.Collections.FSharpList<T>.Empty, events);
      // Reversing restores input order, because each kept element was consed onto the front.
      return Microsoft.FSharp.Collections.SeqModule.Reverse<T>((IEnumerable<T>) reversed);
    }

    /// <summary>
    /// Predicate that ignores the second items and compares only the first items with F# generic
    /// equality, so the two tuples may carry different payload types.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpFunc<Tuple<TKey, TLeft>, Microsoft.FSharp.Core.FSharpFunc<Tuple<TKey, TRight>, bool>> sameFirstItem<TKey, TLeft, TRight>()
    {
      return new EventUtils.SameFirstItem<TKey, TLeft, TRight>();
    }

    /// <summary>
    /// Factory for the KeepAccumulator closure. With T1 = T2 = T and T3 = T4 = FSharpList&lt;T&gt;,
    /// its curried shape matches deduper's action parameter, and its result has the type of the
    /// third argument.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpFunc<T1, Microsoft.FSharp.Core.FSharpFunc<T2, Microsoft.FSharp.Core.FSharpFunc<T3, Microsoft.FSharp.Core.FSharpFunc<T4, T3>>>> keepAccumulator<T1, T2, T3, T4>()
    {
      return new EventUtils.KeepAccumulator<T1, T2, T3, T4>();
    }

    /// <summary>
    /// Exposed to F# as the === operator. Two times match when they fall in the same calendar
    /// minute, ignoring seconds, sub-seconds and DateTimeKind. 10:42:05 and 10:42:59 on the same
    /// day match; 10:42:59 and 10:43:00 do not. Each field is compared only after the coarser ones
    /// agree, from year down to minute.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] {1, 1})]
    public static bool op_EqualsEqualsEquals(DateTime a, DateTime b)
    {
      bool sameMonth;
      if (a.Year == b.Year)
        sameMonth = a.Month == b.Month;
      else
        sameMonth = false;
      bool sameDay;
      if (sameMonth)
        sameDay = a.Day == b.Day;
      else
        sameDay = false;
      bool sameHour;
      if (sameDay)
        sameHour = a.Hour == b.Hour;
      else
        sameHour = false;
      if (sameHour)
        return a.Minute == b.Minute;
      else
        return false;
    }

    /// <summary>
    /// Factory for the SameTimeStamp closure: a two-argument predicate over tuples whose second
    /// items are DateTime values, shaped to fit deduper's predicate slot.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpFunc<Tuple<TLeft, DateTime>, Microsoft.FSharp.Core.FSharpFunc<Tuple<TRight, DateTime>, bool>> sameTimeStamp<TLeft, TRight>()
    {
      return new EventUtils.SameTimeStamp<TLeft, TRight>();
    }

    /// <summary>
    /// Factory for the ReplaceHead closure. With Tuple&lt;T1, T2&gt; equal to Tuple&lt;T3, T4&gt;
    /// and T5 as that tuple's list type, its four curried arguments line up with deduper's
    /// (previous, current, acc, tail) action.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpFunc<Tuple<T1, T2>, Microsoft.FSharp.Core.FSharpFunc<Tuple<T3, T4>, Microsoft.FSharp.Core.FSharpFunc<T5, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tuple<T3, T4>>, Microsoft.FSharp.Collections.FSharpList<Tuple<T3, T4>>>>>> replaceHead<T1, T2, T3, T4, T5>()
    {
      return new EventUtils.ReplaceHead<T1, T2, T3, T4, T5>();
    }

    public static Microsoft.FSharp.Core.FSharpResult<ElapsedTime.ci, string> toElapsed(System.TimeSpan t)
    {
      // System.TimeSpan has no floorSecondsTimeSpan member, so this call resolves to the engine's
      // own TimeSpan.
      System.TimeSpan tSpan = TimeSpan.floorSecondsTimeSpan(t);
      // The cast to long applies to TotalSeconds before the multiply and truncates toward zero:
      // 90.7 becomes 90 and -2.5 becomes -2. The * 1L leaves the value unchanged, and initSecond
      // decides whether the count gives Ok or an Error string.
      return ElapsedTime.initSecond((long) tSpan.TotalSeconds * 1L);
    }

    internal static Microsoft.FSharp.Core.FSharpResult<ActivityDetails, string> toActivityDetails(DateTime time1, DutyStatus event1, DateTime time2, DutyStatus event2, Activity activity)
    {
      // Map runs first and only on Ok, wrapping the duration in an ActivityDetails through
      // ActivityDetailsBuilder. MapError then touches only an Error from toElapsed, rewriting the
      // message to add both events and times. A span with time2 before time1 still reaches
      // toElapsed, so whether it fails is up to initSecond.
      return Microsoft.FSharp.Core.ResultModule.MapError<string, string, ActivityDetails>(new EventUtils.ActivityErrorFormatter(time1, event1, time2, event2), Microsoft.FSharp.Core.ResultModule.Map<ElapsedTime.ci, ActivityDetails, string>(new EventUtils.ActivityDetailsBuilder(time1, time2, activity), EventUtils.toElapsed(time2 - time1)));
    }

    /// <summary>
    /// Classifies a pair of events, each given status first and time second. Rest then Work gives
    /// RestToWork, and any non-Rest status followed by Rest gives WorkToRest. Every other pair,
    /// such as Rest then Rest or Work then Work, throws an Exception instead of returning an Error.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpResult<ActivityDetails, string> toActivity(Tuple<DutyStatus, DateTime> _arg1, Tuple<DutyStatus, DateTime> _arg2)
    {
      DateTime time1 = _arg1.Item2;
      DutyStatus event1 = _arg1.Item1;
      DateTime time2 = _arg2.Item2;
      DutyStatus event2 = _arg2.Item1;
      DutyStatus dutyStatus;
      if (event1.Tag == DutyStatus.Tags.Rest)
      {
        if (event2.Tag == DutyStatus.Tags.Work)
          return EventUtils.toActivityDetails(time1, event1, time2, event2, Activity.RestToWork);
        else
          dutyStatus = event2;
      }
      else
      {
        if (event2.Tag == DutyStatus.Tags.Rest)
          return EventUtils.toActivityDetails(time1, event1, time2, event2, Activity.WorkToRest);
        else
          dutyStatus = event2;
      }
      // Reached only for unsupported pairs; the message shows both statuses with %A formatting.
      DutyStatus dutyStatus1 = event1;
      DutyStatus dutyStatus2 = dutyStatus;
      Microsoft.FSharp.Core.FSharpFunc<DutyStatus, Microsoft.FSharp.Core.FSharpFunc<DutyStatus, string>> format = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<DutyStatus, Microsoft.FSharp.Core.FSharpFunc<DutyStatus, string>>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<DutyStatus, Microsoft.FSharp.Core.FSharpFunc<DutyStatus, string>>, Unit, string, string, Tuple<DutyStatus, DutyStatus>>("Invalid: %A to %A"));
      throw new Exception(Microsoft.FSharp.Core.FSharpFunc<DutyStatus, DutyStatus>.InvokeFast<string>(format, dutyStatus1, dutyStatus2));
    }

    /// <summary>
    /// Lazily yields a Rest event stamped with start ahead of the given events, so the first real
    /// event always has a Rest predecessor. The input is not enumerated until the result is.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] {1, 1})]
    public static IEnumerable<Tuple<DutyStatus, T>> appendStartRest<T>(T start, IEnumerable<Tuple<DutyStatus, T>> events)
    {
      yield return new Tuple<DutyStatus, T>(DutyStatus.Rest, start);
      foreach (Tuple<DutyStatus, T> item in events)
        yield return item;
    }

    /// <summary>
    /// Closes the activity list at now. With no activities, the whole span from start to now
    /// becomes a single RestToNow. Otherwise the last activity's cr tag picks the final entry:
    /// after RestToWork comes WorkToNow, and after WorkToRest comes RestToNow, each timed from that
    /// activity's cu to now. Any other tag, including a list already ending in RestToNow or
    /// WorkToNow, throws. Errors from toElapsed pass through unchanged.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] {1, 1, 1})]
    public static FSharpResult<IEnumerable<ActivityDetails>, string> appendEventToNow(DateTime start, DateTime now, IEnumerable<ActivityDetails> activties)
    {
      if (Microsoft.FSharp.Collections.SeqModule.IsEmpty<ActivityDetails>(activties))
        return Microsoft.FSharp.Core.ResultModule.Map<ElapsedTime.ci, IEnumerable<ActivityDetails>, string>(new EventUtils.RestFromStart(start, now), EventUtils.toElapsed(now - start));
      ActivityDetails activityDetails = Microsoft.FSharp.Collections.SeqModule.Last<ActivityDetails>(activties);
      if (activityDetails.cr.Tag == Activity.Tags.RestToWork)
        return Microsoft.FSharp.Core.ResultModule.Map<ElapsedTime.ci, IEnumerable<ActivityDetails>, string>(new EventUtils.AppendWorkToNow(now, activties, activityDetails), EventUtils.toElapsed(now - activityDetails.cu));
      if (activityDetails.cr.Tag == Activity.Tags.WorkToRest)
        return Microsoft.FSharp.Core.ResultModule.Map<ElapsedTime.ci, IEnumerable<ActivityDetails>, string>(new EventUtils.AppendRestToNow(now, activties, activityDetails), EventUtils.toElapsed(now - activityDetails.cu));
      throw new Exception("The final event should not have been added before here");
    }

    /// <summary>
    /// One-element sequence, built lazily once the Ok duration is available.
    /// </summary>
    private static IEnumerable<ActivityDetails> restFromStart(DateTime start, DateTime now, ElapsedTime.ci duration)
    {
      yield return new ActivityDetails(Activity.RestToNow, duration, start, now);
    }

    /// <summary>
    /// Yields activties again when the result is enumerated, then appends the closing entry. That
    /// entry starts at last.cu and ends at now.
    /// </summary>
    private static IEnumerable<ActivityDetails> appendFinal(IEnumerable<ActivityDetails> activties, ActivityDetails last, Activity activity, ElapsedTime.ci duration, DateTime now)
    {
      foreach (ActivityDetails item in activties)
        yield return item;
      yield return new ActivityDetails(activity, duration, last.cu, now);
    }

    /// <summary>
    /// Closure behind floorSeconds; it has no state, so a new instance on each call behaves the
    /// same.
    /// </summary>
    [Serializable]
    internal sealed class FloorEventTime<T> : Microsoft.FSharp.Core.FSharpFunc<Tuple<T, DateTime>, Tuple<T, DateTime>>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FloorEventTime()
      {
      }

      public override Tuple<T, DateTime> Invoke(Tuple<T, DateTime> tupledArg)
      {
        T item = tupledArg.Item1;
        DateTime time = tupledArg.Item2;
        return new Tuple<T, DateTime>(item, EventUtils.floorDate(time));
      }
    }

    /// <summary>
    /// Folder behind deduper; predicate and action are captured once and reused for every element
    /// of the fold.
    /// </summary>
    [Serializable]
    internal sealed class DedupeFolder<T> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<T>, T, Microsoft.FSharp.Collections.FSharpList<T>>
    {
      public Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.FSharpFunc<T, bool>> predicate;
      public Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<T>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<T>, Microsoft.FSharp.Collections.FSharpList<T>>>>> action;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal DedupeFolder(Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.FSharpFunc<T, bool>> predicate, Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<T>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<T>, Microsoft.FSharp.Collections.FSharpList<T>>>>> action)
      {
        this.predicate = predicate;
        this.action = action;
      }

      public override Microsoft.FSharp.Collections.FSharpList<T> Invoke(Microsoft.FSharp.Collections.FSharpList<T> acc, T current)
      {
        // TailOrNull is null only for the empty list, so this branch means at least one element is
        // already kept and HeadOrDefault is a real value.
        if (acc.TailOrNull != null)
        {
          Microsoft.FSharp.Collections.FSharpList<T> list = acc;
          Microsoft.FSharp.Collections.FSharpList<T> tail = list.TailOrNull;
          T previous = list.HeadOrDefault;
          // The action receives acc and its tail, so it can return acc and drop current, or build
          // from tail and replace previous.
          if (Microsoft.FSharp.Core.FSharpFunc<T, T>.InvokeFast<bool>(this.predicate, previous, current))
            return Microsoft.FSharp.Core.FSharpFunc<T, T>.InvokeFast<Microsoft.FSharp.Collections.FSharpList<T>, Microsoft.FSharp.Collections.FSharpList<T>, Microsoft.FSharp.Collections.FSharpList<T>>(this.action, previous, current, acc, tail);
          else
            return Microsoft.FSharp.Collections.FSharpList<T>.Cons(current, acc);
        }
        else
          return Microsoft.FSharp.Collections.FSharpList<T>.Cons(current, Microsoft.FSharp.Collections.FSharpList<T>.Empty);
      }
    }

    /// <summary>
    /// Closure behind sameFirstItem; it has no state.
    /// </summary>
    [Serializable]
    internal sealed class SameFirstItem<TKey, TLeft, TRight> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Tuple<TKey, TLeft>, Tuple<TKey, TRight>, bool>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SameFirstItem()
      {
      }

      public override bool Invoke(Tuple<TKey, TLeft> left, Tuple<TKey, TRight> right)
      {
        TKey leftKey = left.Item1;
        TKey rightKey = right.Item1;
        // F# generic equality compares structural types such as tuples, lists and records by
        // content, not by reference.
        return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<TKey>(leftKey, rightKey);
      }
    }

    [Serializable]
    internal sealed partial class KeepAccumulator<T1, T2, T3, T4> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<T1, T2, T3, T4, T3>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal KeepAccumulator()
      {
      }
    }

    [Serializable]
    internal sealed partial class SameTimeStamp<TLeft, TRight> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Tuple<TLeft, DateTime>, Tuple<TRight, DateTime>, bool>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SameTimeStamp()
      {
      }
    }

    [Serializable]
    internal sealed partial class ReplaceHead<T1, T2, T3, T4, T5> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Tuple<T1, T2>, Tuple<T3, T4>, T5, Microsoft.FSharp.Collections.FSharpList<Tuple<T3, T4>>, Microsoft.FSharp.Collections.FSharpList<Tuple<T3, T4>>>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReplaceHead()
      {
      }
    }

    /// <summary>
    /// Error-message closure for toActivityDetails; it captures both events and their times when
    /// constructed.
    /// </summary>
    [Serializable]
    internal sealed class ActivityErrorFormatter : FSharpFunc<string, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public DateTime time1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public DutyStatus event1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public DateTime time2;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public DutyStatus event2;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ActivityErrorFormatter(DateTime time1, DutyStatus event1, DateTime time2, DutyStatus event2)
      {
        this.time1 = time1;
        this.event1 = event1;
        this.time2 = time2;
        this.event2 = event2;
      }

      public override string Invoke(string x)
      {
        // The text has the form "message - e1: event1 time1 - e2 event2 time2". The times come
        // from DateTime.ToString, so their format follows the current culture.
        FSharpFunc<string, FSharpFunc<DutyStatus, FSharpFunc<string, FSharpFunc<DutyStatus, FSharpFunc<string, string>>>>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<DutyStatus, FSharpFunc<string, FSharpFunc<DutyStatus, FSharpFunc<string, string>>>>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<DutyStatus, FSharpFunc<string, FSharpFunc<DutyStatus, FSharpFunc<string, string>>>>>, Unit, string, string, Tuple<string, DutyStatus, string, DutyStatus, string>>("%s - e1: %A %s - e2 %A %s"));
        return FSharpFunc<string, DutyStatus>.InvokeFast<string, DutyStatus, string, string>(format, x, this.event1, this.time1.ToString(), this.event2, this.time2.ToString());
      }
    }

    /// <summary>
    /// Success-path closure for toActivityDetails; it pairs the computed duration with the activity
    /// and its two endpoint times.
    /// </summary>
    [Serializable]
    internal sealed class ActivityDetailsBuilder : FSharpFunc<ElapsedTime.ci, ActivityDetails>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public DateTime time1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public DateTime time2;
      public Activity activity;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ActivityDetailsBuilder(DateTime time1, DateTime time2, Activity activity)
      {
        this.time1 = time1;
        this.time2 = time2;
        this.activity = activity;
      }

      public override ActivityDetails Invoke(ElapsedTime.ci duration)
      {
        // Arguments go in the order activity, duration, start, end, the same order restFromStart
        // and appendFinal use.
        return new ActivityDetails(this.activity, duration, this.time1, this.time2);
      }
    }

    /// <summary>
    /// Closure for appendEventToNow when there are no activities; it yields a single RestToNow from
    /// start to now.
    /// </summary>
    [Serializable]
    internal sealed class RestFromStart : FSharpFunc<ElapsedTime.ci, IEnumerable<ActivityDetails>>
    {
      public DateTime start;
      public DateTime now;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal RestFromStart(DateTime start, DateTime now)
      {
        this.start = start;
        this.now = now;
      }

      public override IEnumerable<ActivityDetails> Invoke(ElapsedTime.ci duration)
      {
        return EventUtils.restFromStart(this.start, this.now, duration);
      }
    }

    /// <summary>
    /// Closure for appendEventToNow when the last activity is WorkToRest; the closing entry is
    /// tagged RestToNow.
    /// </summary>
    [Serializable]
    internal sealed class AppendRestToNow : FSharpFunc<ElapsedTime.ci, IEnumerable<ActivityDetails>>
    {
      public DateTime now;
      public IEnumerable<ActivityDetails> activties;
      public ActivityDetails last;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AppendRestToNow(DateTime now, IEnumerable<ActivityDetails> activties, ActivityDetails last)
      {
        this.now = now;
        this.activties = activties;
        this.last = last;
      }

      public override IEnumerable<ActivityDetails> Invoke(ElapsedTime.ci duration)
      {
        return EventUtils.appendFinal(this.activties, this.last, Activity.RestToNow, duration, this.now);
      }
    }

    /// <summary>
    /// Closure for appendEventToNow when the last activity is RestToWork; the closing entry is
    /// tagged WorkToNow.
    /// </summary>
    [Serializable]
    internal sealed class AppendWorkToNow : FSharpFunc<ElapsedTime.ci, IEnumerable<ActivityDetails>>
    {
      public DateTime now;
      public IEnumerable<ActivityDetails> activties;
      public ActivityDetails last;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AppendWorkToNow(DateTime now, IEnumerable<ActivityDetails> activties, ActivityDetails last)
      {
        this.now = now;
        this.activties = activties;
        this.last = last;
      }

      public override IEnumerable<ActivityDetails> Invoke(ElapsedTime.ci duration)
      {
        return EventUtils.appendFinal(this.activties, this.last, Activity.WorkToNow, duration, this.now);
      }
    }

    [Serializable]
    internal sealed partial class ResultToRule : FSharpFunc<RuleResult, HosRule>
    {
      /// <summary>
      /// Function object from RuleResult to HosRule; it captures no state.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ResultToRule()
      {
      }
    }
  }
}
