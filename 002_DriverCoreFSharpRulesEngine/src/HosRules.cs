/*
 * Holds the starting set of hours-of-service counters and reads one time value from each counter
 * in a set. init builds the four rules with full counters. getDepletingValue, getRestingValue and
 * getTimeWorked each lazily map a sequence of rules through a small function object. That object
 * switches on the rule's tag and calls the matching module: tag 0 continuous driving, 1 cumulative
 * day, 2 work day and 3 work week. Output order follows input order, so results line up with the
 * counters passed in.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using garrirel.calculations;
using Microsoft.FSharp.Collections;


namespace Driver.Core.FSharp.RulesEngine
{
  public static class HosRules
  {
    /// <summary>
    /// Provides the initial state with all counters having their
    /// "full" value at start.
    /// </summary>
    public static FSharpList<HosRule> init { get; }= ListModule.OfSeq(new HosRule[]
    {
        HosRule.NewContinuousDriving(SimpleCounter.NewFull(ContinuousDriving.maxCounter.item)),
        HosRule.NewCumulativeDay(CumulativeDay.init()),
        HosRule.NewWorkDay(SimpleCounter.NewFull(WorkDay.maxCounter.item)),
        HosRule.NewWorkWeek(WorkWeek.init())
    }
    );

    /// <summary>
    /// Yields one span per counter, computed only as the sequence is enumerated; each enumeration
    /// recomputes them.
    /// </summary>
    public static IEnumerable<System.TimeSpan> getDepletingValue(IEnumerable<HosRule> counters)
    {
      return SeqModule.Map<HosRule, System.TimeSpan>(new DepletingValueOfRule(), counters);
    }

    public static IEnumerable<System.TimeSpan> getRestingValue(IEnumerable<HosRule> counters)
    {
      return SeqModule.Map<HosRule, System.TimeSpan>(new RestingValueOfRule(), counters);
    }

    public static IEnumerable<System.TimeSpan> getTimeWorked(IEnumerable<HosRule> counters)
    {
      return SeqModule.Map<HosRule, System.TimeSpan>(new TimeWorkedOfRule(), counters);
    }

    /// <summary>
    /// Dispatch for the remaining-time reading; unlisted tags share the continuous-driving branch.
    /// </summary>
    internal sealed class DepletingValueOfRule : FSharpFunc<HosRule, System.TimeSpan>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal DepletingValueOfRule()
      {
      }

      public override System.TimeSpan Invoke(HosRule rule)
      {
        switch (rule.Tag)
        {
          case 0:
          default:
            {
              var continuousDriving = (HosRule.ContinuousDriving)rule;
              return ContinuousDriving.getDepletingValue(continuousDriving.item);
            }
          case 2:
            {
              var workDay = (HosRule.WorkDay)rule;
              return WorkDay.getDepletingValue(workDay.item);
            }
          case 1:
            {
              var cumulativeDay = (HosRule.CumulativeDay)rule;
              return CumulativeDay.getDepletingValue(cumulativeDay.item);
            }
          case 3:
            {
              var workWeek = (HosRule.WorkWeek)rule;
              return WorkWeek.getDepletingValue(workWeek.item);
            }
        }
      }
    }

    /// <summary>
    /// Dispatch for the rest reading, with the same tag-to-module mapping as DepletingValueOfRule.
    /// </summary>
    internal sealed class RestingValueOfRule : FSharpFunc<HosRule, System.TimeSpan>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal RestingValueOfRule()
      {
      }

      public override System.TimeSpan Invoke(HosRule rule)
      {
        switch (rule.Tag)
        {
          case 0:
          default:
            {
              var continuousDriving = (HosRule.ContinuousDriving)rule;
              // getRestValue is a function-valued property, so it is invoked rather than called
              // directly.
              return ContinuousDriving.getRestValue.Invoke(continuousDriving.item);
            }
          case 2:
            {
              var workDay = (HosRule.WorkDay)rule;
              return WorkDay.getRestValue.Invoke(workDay.item);
            }
          case 1:
            {
              var cumulativeDay = (HosRule.CumulativeDay)rule;
              return CumulativeDay.getRestValue.Invoke(cumulativeDay.item);
            }
          case 3:
            {
              var workWeek = (HosRule.WorkWeek)rule;
              return WorkWeek.getRestValue.Invoke(workWeek.item);
            }
        }
      }
    }

    /// <summary>
    /// Dispatch for the time-worked reading; like getRestValue, each module's getTimeWorked is a
    /// function object reached through Invoke.
    /// </summary>
    internal sealed class TimeWorkedOfRule : FSharpFunc<HosRule, System.TimeSpan>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal TimeWorkedOfRule()
      {
      }

      public override System.TimeSpan Invoke(HosRule rule)
      {
        switch (rule.Tag)
        {
          case 0:
          default:
            {
              var continuousDriving = (HosRule.ContinuousDriving)rule;
              return ContinuousDriving.getTimeWorked.Invoke(continuousDriving.item);
            }
          case 2:
            {
              var workDay = (HosRule.WorkDay)rule;
              return WorkDay.getTimeWorked.Invoke(workDay.item);
            }
          case 1:
            {
              var cumulativeDay = (HosRule.CumulativeDay)rule;
              return CumulativeDay.getTimeWorked.Invoke(cumulativeDay.item);
            }
          case 3:
            {
              var workWeek = (HosRule.WorkWeek)rule;
              return WorkWeek.getTimeWorked.Invoke(workWeek.item);
            }
        }
      }
    }
  }
}
