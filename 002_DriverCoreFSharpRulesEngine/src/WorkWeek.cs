/*
 * Implements the weekly work limit as a counter that work depletes and rest restores: 90 hours of
 * work, reset by a 36-hour rest. processViolation first runs processActivity to get the next
 * counter state. Unless the activity is a rest of at least 36 hours, it then passes both the old
 * and new counters to checkViolation, which decides whether a violation is reported and which
 * counter state is kept. Activity tag 0 is handled as a rest measured against maxRest, tag 2 goes
 * through the shared rest function, and tags 1 and 3 deplete the counter. The remaining members
 * expose readings of a counter as TimeSpans.
 */
using garrirel.calculations;
using System;

using Microsoft.FSharp.Core;

namespace Driver.Core.FSharp.RulesEngine
{
  public static partial class WorkWeek
  {
    /// <summary>
    /// Maximum work time. After exceeding this amount of
    /// time a rest must occur.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static MaxCounter maxCounter { get; }= new MaxCounter((long)new System.TimeSpan(90, 0, 0).TotalSeconds);

    /// <summary>
    /// The amount of time the driver has to rest.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static MaxRest maxRest { get; }= new MaxRest((long)new System.TimeSpan(36, 0, 0).TotalSeconds);

    /// <summary>
    /// Is the value less than the threshold?
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static bool isLessThan(long v, MaxRest threshold)
    {
      return v < threshold.item;
    }

    /// <summary>
    /// Is the value more or equal than the threshold?
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static bool isGreaterOrEqualThan(long v, MaxRest threshold)
    {
      return v >= threshold.item;
    }

    /// <summary>
    /// Initial state of the counter.
    /// </summary>
    public static SimpleCounter init()
    {
      // A fresh counter is Full at 324000 s (90 h).
      return SimpleCounter.NewFull(maxCounter.item);
    }

    #region EXTRA FUNCTIONS
    /// <summary>
    /// Processes an activity for a given WorkWeek counter.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static SimpleCounter processActivity(ActivityDetails activity, SimpleCounter counter)
    {
      // Two-argument closure over the weekly limits; only the tag-2 branch uses it.
      FSharpFunc<SimpleCounter, FSharpFunc<ElapsedTime.Seconds, SimpleCounter>> rest = new RestCounter();
      switch (activity.activity.Tag)
      {
        case 0:
          {
            ElapsedTime.Seconds restTime = activity.time;
            // A rest of 129600 s (36 h) or more restores the counter to Full, whatever its state.
            if (restTime.item >= maxRest.item)
            {
              return SimpleCounter.NewFull(maxCounter.item);
            }
            else
            {
              long restLimit = maxRest.item;
              // Three hours is 10800 s, so a rest longer than 129600 - 10800 = 118800 s (33 h)
              // still counts as a reset when the counter would otherwise run out.
              long tolerance = (long)(System.TimeSpan.FromHours(3.0)).TotalSeconds * 1L;
              // Computed only to test whether this rest's length would exceed what the counter has
              // left.
              SimpleCounter depleted = SimpleCounterModule.deplete(counter, activity.time);
              // A counter that is already Overdue (tag 3) is reset by any shorter rest;
              // checkViolation then reports that rest as insufficient.
              if (!(counter.Tag != 3))
              {
                return SimpleCounter.NewFull(maxCounter.item);
              }
              else if (!(depleted.Tag != 3))
              {
                restTime = activity.time;
                // Example: a 34 h rest (122400 s) on a counter that depleting by 122400 s drives
                // Overdue is above 118800 s and resets, while a 30 h rest in the same case leaves
                // the counter as it was.
                if (restTime.item > restLimit - tolerance)
                {
                  return SimpleCounter.NewFull(maxCounter.item);
                }
                else
                {
                  // Rests below the threshold neither restore nor deplete this counter.
                  return counter;
                }
              }
              else
              {
                return counter;
              }
            }
          }
        case 1:
          {
            return SimpleCounterModule.deplete(counter, activity.time);
          }
        case 2:
          {
            // InvokeFast passes the counter and the time in a single call to the two-argument
            // RestCounter.
            return FSharpFunc<SimpleCounter, ElapsedTime.Seconds>.InvokeFast<SimpleCounter>(rest, counter, activity.time);
          }
        case 3:
        default:
          {
            // Unlisted tags deplete the counter like tag 1.
            return SimpleCounterModule.deplete(counter, activity.time);
          }
      }
    }

    /// <summary>
    /// Some only for an Overdue counter, carrying its overdue amount; every other state gives None
    /// (null).
    /// </summary>
    internal static FSharpOption<long> tryGetOverdue(SimpleCounter counter)
    {
      switch (counter.Tag)
      {
        case 0:
          {
            return null;
          }
        case 1:
          {
            return null;
          }
        case 2:
          {
            return null;
          }
        case 3:
          {
            var overdue = (SimpleCounter.Overdue)counter;
            return FSharpOption<long>.Some(overdue.item);
          }
        case 4:
        default:
          {
            return null;
          }
      }
    }

    /// <summary>
    /// Overdue seconds after the activity, else before it: a rest resets an overdue counter, so
    /// its overdue time is read from the counter as it was.
    /// </summary>
    internal static FSharpOption<long> getOverdue(SimpleCounter counter, SimpleCounter processed)
    {
      FSharpOption<long> overdue = tryGetOverdue(processed);
      return overdue != null ? overdue : tryGetOverdue(counter);
    }

    internal static DateTime expectedEndRest(ActivityDetails activity)
    {
      long restLimit = maxRest.item;
      // Seconds still owed on a 36 h rest: a 34 h rest (122400 s) leaves 7200 s, so the rest
      // should have ended 2 h after its expected end time.
      double remaining = (restLimit - activity.time.item) / 1L;
      DateTime endTime = activity.expectedEndTime;
      return endTime.AddSeconds(remaining);
    }

    /// <summary>
    /// Returns the counter to keep and an optional violation. With an overdue amount, the
    /// activity's tag picks the report. Without one, only a rest that is long enough to run the
    /// counter out but under 36 h is reported.
    /// </summary>
    internal static Tuple<SimpleCounter, FSharpOption<Violation>> checkViolation(ActivityDetails activity, SimpleCounter counter, SimpleCounter processed, Unit unitVar)
    {
      FSharpOption<long> overdue = getOverdue(counter, processed);
      if (overdue != null)
      {
        long overdueSeconds = overdue.Value;
        // The violation start is expectedEndTime shifted by the overdue seconds after reverseSign,
        // placing the point within this activity where the limit was passed.
        long sinceViolation = SimpleCounterModule.reverseSign(overdueSeconds);
        double offset = sinceViolation / 1L;
        DateTime endTime = activity.expectedEndTime;
        DateTime violationStart = endTime.AddSeconds(offset);
        switch (activity.activity.Tag)
        {
          // Tag 0: the counter is reset to Full, and the violation runs from the rest's end to
          // when a full 36 h rest would have ended.
          case 0:
            {
              SimpleCounter resetCounter = SimpleCounter.NewFull(maxCounter.item);
              endTime = activity.expectedEndTime;
              ViolationKind kind = ViolationKind.InsufficentRest;
              return new Tuple<SimpleCounter, FSharpOption<Violation>>(resetCounter, FSharpOption<Violation>.Some(Violation.NewPastViolation(new PastViolation(endTime, expectedEndRest(activity), kind))));
            }
          case 1:
          // Tag 1 and unlisted tags: a finished overwork period from the computed start to the
          // activity's end.
          default:
            {
              return new Tuple<SimpleCounter, FSharpOption<Violation>>(processed, FSharpOption<Violation>.Some(Violation.NewPastViolation(new PastViolation(violationStart, activity.expectedEndTime, ViolationKind.OverWork))));
            }
          case 2:
            {
              // Tag 2 reports nothing, even while overdue.
              return new Tuple<SimpleCounter, FSharpOption<Violation>>(processed, (FSharpOption<Violation>)null);
            }
          case 3:
            {
              // Tag 3 reports an open violation that has only a start time.
              return new Tuple<SimpleCounter, FSharpOption<Violation>>(processed, FSharpOption<Violation>.Some(Violation.NewInViolation(new InViolation(violationStart, ViolationKind.OverWork))));
            }
        }
      }
      else
      {
        long restLimit = maxRest.item;
        // Same 118800 s threshold as in processActivity.
        long tolerance = (long)(System.TimeSpan.FromHours(3.0)).TotalSeconds * 1L;
        Activity currentActivity = activity.activity;
        SimpleCounter depleted = SimpleCounterModule.deplete(counter, activity.time);
        // Tag 2 never yields a violation on this path.
        if (!(currentActivity.Tag != 2))
        {
          return new Tuple<SimpleCounter, FSharpOption<Violation>>(processed, (FSharpOption<Violation>)null);
        }
        else if (!(depleted.Tag != 3))
        {
          ElapsedTime.Seconds restTime = activity.time;
          // Mirrors the reset in processActivity: the rest was long enough to reset the counter
          // but shorter than 36 h, so it is flagged as insufficient rest.
          if (restTime.item > restLimit - tolerance)
          {
            SimpleCounter resetCounter = SimpleCounter.NewFull(maxCounter.item);
            DateTime endTime = activity.expectedEndTime;
            ViolationKind kind = ViolationKind.InsufficentRest;
            return new Tuple<SimpleCounter, FSharpOption<Violation>>(resetCounter, FSharpOption<Violation>.Some(Violation.NewPastViolation(new PastViolation(endTime, expectedEndRest(activity), kind))));
          }
          else
          {
            return new Tuple<SimpleCounter, FSharpOption<Violation>>(processed, (FSharpOption<Violation>)null);
          }
        }
        else
        {
          return new Tuple<SimpleCounter, FSharpOption<Violation>>(processed, (FSharpOption<Violation>)null);
        }
      }
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static Tuple<SimpleCounter, FSharpOption<Violation>> processViolation(ActivityDetails activity, SimpleCounter counter)
    {
      SimpleCounter processed = processActivity(activity, counter);
      bool isFullRest;
      // The check is skipped for a rest of at least 129600 s, so any overdue state before such a
      // rest is dropped without a violation.
      if (SimpleCounterModule.isRest(activity.activity))
      {
        ElapsedTime.Seconds restTime = activity.time;
        isFullRest = restTime.item >= maxRest.item;
      }
      else
      {
        isFullRest = false;
      }

      if (isFullRest)
      {
        return new Tuple<SimpleCounter, FSharpOption<Violation>>(processed, (FSharpOption<Violation>)null);
      }
      else
      {
        // Unit is passed as null, the F# representation of ().
        return checkViolation(activity, counter, processed, (Unit)null);
      }
    }

    /// <summary>
    /// Full and Depleting give their stored seconds, tag 2 gives zero, Overdue gives its amount
    /// after reverseSign, and Resting gives its elapsed seconds.
    /// </summary>
    public static System.TimeSpan getDepletingValue(SimpleCounter counter)
    {
      long depleting;
      switch (counter.Tag)
      {
        case 0:
        default:
          {
            depleting = ((SimpleCounter.Full)counter).item;
            break;
          }
        case 1:
          {
            depleting = ((SimpleCounter.Depleting)counter).item;
            break;
          }
        case 2:
          {
            depleting = 0L;
            break;
          }
        case 3:
          {
            var overdue = (SimpleCounter.Overdue)counter;
            depleting = SimpleCounterModule.reverseSign(overdue.item);
            break;
          }
        case 4:
          {
            var resting = (SimpleCounter.Resting)counter;
            depleting = resting.item.elapsed;
            break;
          }
      }

      // Converts seconds to a TimeSpan; for example, Full at 324000 s gives 90 h.
      return System.TimeSpan.FromSeconds((double)(depleting / 1L));
    }

    /// <summary>
    /// Gets the rest value of a given counter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpFunc<SimpleCounter, System.TimeSpan> getRestValue { get; }= new RestValueFunc();


    /// <summary>
    /// Gets the time worked of a given counter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpFunc<SimpleCounter, System.TimeSpan> getTimeWorked { get; }= new TimeWorkedFunc();

    /// <summary>
    /// Applies the shared rest logic with this module's 90 h limit and 36 h rest.
    /// </summary>
    internal sealed class RestCounter : OptimizedClosures.FSharpFunc<SimpleCounter, ElapsedTime.Seconds, SimpleCounter>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal RestCounter()
      {
      }

      public override SimpleCounter Invoke(SimpleCounter counter, ElapsedTime.Seconds restAmount)
      {
        return SimpleCounterModule.rest(WorkWeek.maxCounter, WorkWeek.maxRest, counter, restAmount);
      }
    }

    /// <summary>
    /// Backs getRestValue, measuring rest against the 36 h maxRest.
    /// </summary>
    internal sealed class RestValueFunc : FSharpFunc<SimpleCounter, System.TimeSpan>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal RestValueFunc()
      {
      }

      public override System.TimeSpan Invoke(SimpleCounter counter)
      {
        return SimpleCounterModule.getRestValue(WorkWeek.maxRest, counter);
      }
    }

    /// <summary>
    /// Backs getTimeWorked, measuring work against the 90 h maxCounter.
    /// </summary>
    internal sealed class TimeWorkedFunc : FSharpFunc<SimpleCounter, System.TimeSpan>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal TimeWorkedFunc()
      {
      }

      public override System.TimeSpan Invoke(SimpleCounter counter)
      {
        return SimpleCounterModule.getTimeWorked(WorkWeek.maxCounter, counter);
      }
    }
    #endregion
  }
}
