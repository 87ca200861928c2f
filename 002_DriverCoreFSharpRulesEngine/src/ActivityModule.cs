/*
 * Runs a list of activities through each hours-of-service counter and collects the violations each
 * one finds. processActivites lazily maps every counter through ProcessCounter, which folds the
 * activities over a (counter, violations) state that starts with an empty list. FoldActivity
 * curries that state into an ApplyActivity, and ApplyActivity hands one activity to processRule.
 * processRule picks the rule module by the counter's tag and rewraps the updated counter in the
 * same case. Counters never see each other's state.
 */
using garrirel.calculations;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Collections.Generic;

namespace Driver.Core.FSharp.RulesEngine
{
  public static class ActivityModule
  {
    /// <summary>
    /// Returns the rule rebuilt in its own case around the updated counter, plus the optional
    /// violation from that rule's processViolation. As the casts show, tag 0 is continuous driving,
    /// 1 cumulative day, 2 work day and 3 work week.
    /// </summary>
    internal static System.Tuple<HosRule, FSharpOption<Violation>> processRule(ActivityDetails activity, HosRule hosRule)
    {
      switch (hosRule.Tag)
      {
        case 0:
        // The default shares this branch, so the cast here expects a continuous-driving rule.
        default:
          {
            var continuousDriving = (HosRule.ContinuousDriving)hosRule;
            var counter = continuousDriving.item;
            System.Tuple<SimpleCounter, FSharpOption<Violation>> result = ContinuousDriving.processViolation(activity, counter);
            FSharpOption<Violation> violation = result.Item2;
            SimpleCounter updated = result.Item1;
            return new System.Tuple<HosRule, FSharpOption<Violation>>(HosRule.NewContinuousDriving(updated), violation);
          }
        case 2:
          {
            var workDay = (HosRule.WorkDay)hosRule;
            var counter = workDay.item;
            System.Tuple<SimpleCounter, FSharpOption<Violation>> result = WorkDay.processViolation(activity, counter);
            FSharpOption<Violation> violation = result.Item2;
            SimpleCounter updated = result.Item1;
            return new System.Tuple<HosRule, FSharpOption<Violation>>(HosRule.NewWorkDay(updated), violation);
          }
        case 1:
          {
            var cumulativeDay = (HosRule.CumulativeDay)hosRule;
            var counter = cumulativeDay.item;
            System.Tuple<SimpleCounter, FSharpOption<Violation>> result = CumulativeDay.processViolation(activity, counter);
            FSharpOption<Violation> violation = result.Item2;
            SimpleCounter updated = result.Item1;
            return new System.Tuple<HosRule, FSharpOption<Violation>>(HosRule.NewCumulativeDay(updated), violation);
          }
        case 3:
          {
            var workWeek = (HosRule.WorkWeek)hosRule;
            var counter = workWeek.item;
            System.Tuple<SimpleCounter, FSharpOption<Violation>> result = WorkWeek.processViolation(activity, counter);
            FSharpOption<Violation> violation = result.Item2;
            SimpleCounter updated = result.Item1;
            return new System.Tuple<HosRule, FSharpOption<Violation>>(HosRule.NewWorkWeek(updated), violation);
          }
      }
    }

    /// <summary>
    /// Applies a list of activities in order to all counters. The counters keep
    /// track of their applied violations.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static IEnumerable<Tuple<HosRule, FSharpList<Violation>>> processActivites(IEnumerable<ActivityDetails> actvities, IEnumerable<HosRule> counters)
    {
      // SeqModule.Map is lazy: nothing runs until the result is enumerated, and each enumeration
      // reprocesses every activity. The activity sequence is enumerated once per counter, so it
      // must yield the same items each time.
      return SeqModule.Map<HosRule, Tuple<HosRule, FSharpList<Violation>>>(new ProcessCounter(actvities), counters);
    }

    /// <summary>
    /// Second half of the fold step: holds the running counter and violation list, then applies one
    /// activity to them.
    /// </summary>
    internal sealed class ApplyActivity : FSharpFunc<ActivityDetails, Tuple<HosRule, FSharpList<Violation>>>
    {
      public HosRule counter;

      public FSharpList<Violation> violations;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ApplyActivity(HosRule counter, FSharpList<Violation> violations)
      {
        this.counter = counter;
        this.violations = violations;
      }

      public override Tuple<HosRule, FSharpList<Violation>> Invoke(ActivityDetails activity)
      {
        Tuple<HosRule, FSharpOption<Violation>> result = ActivityModule.processRule(activity, counter);
        FSharpOption<Violation> violation = result.Item2;
        HosRule updated = result.Item1;
        // An F# None option is null, so a non-null result carries a violation.
        if (violation != null)
        {
          Violation value = violation.Value;
          // Consing puts the newest violation first, so violations A then B end up as [B; A].
          return new Tuple<HosRule, FSharpList<Violation>>(updated, FSharpList<Violation>.Cons(value, violations));
        }

        return new Tuple<HosRule, FSharpList<Violation>>(updated, violations);
      }
    }

    /// <summary>
    /// Curried fold function: given the running state, it returns an ApplyActivity closed over it,
    /// which SeqModule.Fold then calls with the next activity.
    /// </summary>
    internal sealed class FoldActivity : FSharpFunc<Tuple<HosRule, FSharpList<Violation>>, FSharpFunc<ActivityDetails, Tuple<HosRule, FSharpList<Violation>>>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal FoldActivity()
      {
      }

      public override FSharpFunc<ActivityDetails, Tuple<HosRule, FSharpList<Violation>>> Invoke(Tuple<HosRule, FSharpList<Violation>> tupledArg)
      {
        HosRule counter = tupledArg.Item1;
        FSharpList<Violation> violations = tupledArg.Item2;
        return new ActivityModule.ApplyActivity(counter, violations);
      }
    }

    /// <summary>
    /// Mapping function for one counter; it keeps the activity sequence that every counter shares.
    /// </summary>
    internal sealed class ProcessCounter : FSharpFunc<HosRule, Tuple<HosRule, FSharpList<Violation>>>
    {
      public IEnumerable<ActivityDetails> actvities;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ProcessCounter(IEnumerable<ActivityDetails> actvities)
      {
        this.actvities = actvities;
      }

      public override Tuple<HosRule, FSharpList<Violation>> Invoke(HosRule counter)
      {
        // Each counter starts its fold with no violations; with no activities, the counter comes
        // back unchanged beside an empty list.
        FSharpList<Violation> noViolations = FSharpList<Violation>.Empty;
        return SeqModule.Fold<ActivityDetails, Tuple<HosRule, FSharpList<Violation>>>(new ActivityModule.FoldActivity(), new Tuple<HosRule, FSharpList<Violation>>(counter, noViolations), actvities);
      }
    }
  }
}
