using System;
using Microsoft.FSharp.Core;

namespace Driver.Core.FSharp.RulesEngine
{
  /// <summary>
  /// Cumulative work day: 24 hours that must hold a continuous rest of at least 10 hours, so work
  /// and the shorter rests between it may span at most 14 hours. Going past that means the 10
  /// hour rest could not be completed in the day (InsufficentRest).
  /// </summary>
  public static class CumulativeDay
  {
    /// <summary>
    /// 14 hours (50400 seconds) of work and short rests.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static MaxCounter maxCounter { get; }= MaxCounter.NewMaxCounter((long)System.TimeSpan.FromHours(14.0).TotalSeconds);

    /// <summary>
    /// A 10 hour (36000 second) continuous rest restores the counter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static MaxRest maxRest { get; }= MaxRest.NewMaxRest((long)System.TimeSpan.FromHours(10.0).TotalSeconds);

    /// <summary>
    /// Initial state of the counter.
    /// </summary>
    public static SimpleCounter init()
    {
      return SimpleCounter.NewFull(maxCounter.item);
    }

    /// <summary>
    /// Updates the counter for one activity and reports any violation it causes.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static Tuple<SimpleCounter, FSharpOption<Violation>> processViolation(ActivityDetails activity, SimpleCounter counter)
    {
      return SimpleCounterModule.processViolation(maxCounter, maxRest, true, ViolationKind.InsufficentRest, activity, counter);
    }

    public static System.TimeSpan getDepletingValue(SimpleCounter counter)
    {
      return SimpleCounterModule.getDepletingValue(counter);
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

    internal sealed class RestValueFunc : FSharpFunc<SimpleCounter, System.TimeSpan>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal RestValueFunc()
      {
      }

      public override System.TimeSpan Invoke(SimpleCounter counter)
      {
        return SimpleCounterModule.getRestValue(CumulativeDay.maxRest, counter);
      }
    }

    internal sealed class TimeWorkedFunc : FSharpFunc<SimpleCounter, System.TimeSpan>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal TimeWorkedFunc()
      {
      }

      public override System.TimeSpan Invoke(SimpleCounter counter)
      {
        return SimpleCounterModule.getTimeWorked(CumulativeDay.maxCounter, counter);
      }
    }
  }
}
