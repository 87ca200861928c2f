using System;
using Microsoft.FSharp.Core;

namespace Driver.Core.FSharp.RulesEngine
{
  /// <summary>
  /// Continuous driving: at most 5.5 hours of work, then a break of at least 30 minutes. Work
  /// past the limit makes the break overdue (RestOverdue).
  /// </summary>
  public static class ContinuousDriving
  {
    /// <summary>
    /// 5.5 hours (19800 seconds) of work without a break.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static MaxCounter maxCounter { get; }= MaxCounter.NewMaxCounter((long)System.TimeSpan.FromHours(5.5).TotalSeconds);

    /// <summary>
    /// A 30 minute (1800 second) break restores the counter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static MaxRest maxRest { get; }= MaxRest.NewMaxRest((long)System.TimeSpan.FromMinutes(30.0).TotalSeconds);

    /// <summary>
    /// Updates the counter for one activity and reports any violation it causes.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static Tuple<SimpleCounter, FSharpOption<Violation>> processViolation(ActivityDetails activity, SimpleCounter counter)
    {
      return SimpleCounterModule.processViolation(maxCounter, maxRest, false, ViolationKind.RestOverdue, activity, counter);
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
        return SimpleCounterModule.getRestValue(ContinuousDriving.maxRest, counter);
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
        return SimpleCounterModule.getTimeWorked(ContinuousDriving.maxCounter, counter);
      }
    }
  }
}
