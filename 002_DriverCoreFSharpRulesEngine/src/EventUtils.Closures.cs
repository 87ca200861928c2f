using System;
using Microsoft.FSharp.Collections;

namespace Driver.Core.FSharp.RulesEngine
{
  public static partial class EventUtils
  {
    internal sealed partial class KeepAccumulator<T1, T2, T3, T4>
    {
      public override T3 Invoke(T1 previous, T2 current, T3 acc, T4 tail)
      {
        return acc;
      }
    }

    internal sealed partial class SameTimeStamp<TLeft, TRight>
    {
      /// <summary>
      /// Two events are at the same time when they fall in the same minute.
      /// </summary>
      public override bool Invoke(Tuple<TLeft, DateTime> left, Tuple<TRight, DateTime> right)
      {
        return EventUtils.op_EqualsEqualsEquals(left.Item2, right.Item2);
      }
    }

    internal sealed partial class ReplaceHead<T1, T2, T3, T4, T5>
    {
      /// <summary>
      /// The incoming item takes the place of the kept one at the head of the list.
      /// </summary>
      public override FSharpList<Tuple<T3, T4>> Invoke(Tuple<T1, T2> previous, Tuple<T3, T4> current, T5 acc, FSharpList<Tuple<T3, T4>> tail)
      {
        return FSharpList<Tuple<T3, T4>>.Cons(current, tail);
      }
    }

    internal sealed partial class ResultToRule
    {
      public override HosRule Invoke(RuleResult result)
      {
        return result.rule;
      }
    }
  }
}
