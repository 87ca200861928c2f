using System;
using Microsoft.FSharp.Core;

namespace Driver.Core.FSharp.RulesEngine
{
  /// <summary>
  /// Work day: at most 13 hours of work before a continuous rest of at least 10 hours. Shorter
  /// rests leave the counter where it was; work past the limit is OverWork.
  /// </summary>
  public static class WorkDay
  {
    /// <summary>
    /// 13 hours (46800 seconds) of work.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static MaxCounter maxCounter { get; }= MaxCounter.NewMaxCounter((long)System.TimeSpan.FromHours(13.0).TotalSeconds);

    /// <summary>
    /// A 10 hour (36000 second) continuous rest restores the counter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static MaxRest maxRest { get; }= MaxRest.NewMaxRest((long)System.TimeSpan.FromHours(10.0).TotalSeconds);

    /// <summary>
    /// Updates the counter for one activity and reports any violation it causes.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static Tuple<SimpleCounter, FSharpOption<Violation>> processViolation(ActivityDetails activity, SimpleCounter counter)
    {
      return SimpleCounterModule.processViolation(maxCounter, maxRest, false, ViolationKind.OverWork, activity, counter);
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
        return SimpleCounterModule.getRestValue(WorkDay.maxRest, counter);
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
        return SimpleCounterModule.getTimeWorked(WorkDay.maxCounter, counter);
      }
    }
  }
}
