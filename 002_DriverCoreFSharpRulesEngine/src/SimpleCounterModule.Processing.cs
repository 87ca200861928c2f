using System;
using garrirel.calculations;
using Microsoft.FSharp.Core;

namespace Driver.Core.FSharp.RulesEngine
{
    public static partial class SimpleCounterModule
    {
        /// <summary>
        /// Takes the amount off the value: what is left depletes, exactly nothing left is Empty and
        /// past zero the excess is Overdue, stored positive.
        /// </summary>
        internal static SimpleCounter handleDeplete(long decAmt, long value)
        {
            long remaining = value - decAmt;
            if (remaining > 0L)
            {
                return SimpleCounter.NewDepleting(remaining);
            }

            if (remaining == 0L)
            {
                return SimpleCounter.Empty;
            }

            return SimpleCounter.NewOverdue(reverseSign(remaining));
        }

        /// <summary>
        /// Adds the rest amount to the rest already taken; once it reaches the max rest the counter
        /// is Full again, otherwise it keeps resting on the counter value held when rest began.
        /// </summary>
        internal static SimpleCounter handleRest(long maxCounter, long maxRest, long restAmt, Rest rest)
        {
            long restValue = rest.restValue + restAmt;
            if (restValue >= maxRest)
            {
                return SimpleCounter.NewFull(maxCounter);
            }

            return SimpleCounter.NewResting(new Rest(restValue, rest.counterValue));
        }

        public static long reverseSign(long value)
        {
            return -value;
        }

        /// <summary>
        /// One activity applied to a counter restored by a long enough rest (ContinuousDriving,
        /// WorkDay, CumulativeDay). Work depletes it; a rest rests it, except that when restCounts a
        /// finished rest shorter than the max rest, taken after work began, depletes it as time
        /// spent in the day.
        /// </summary>
        internal static SimpleCounter processActivity(MaxCounter maxCounter, MaxRest maxRest, bool restCounts, ActivityDetails activity, SimpleCounter counter)
        {
            switch (activity.activity.Tag)
            {
                case Activity.Tags.RestToWork:
                    if (restCounts && !counter.IsFull && activity.time.item < maxRest.item)
                    {
                        return deplete(counter, activity.time);
                    }

                    return rest(maxCounter, maxRest, counter, activity.time);
                case Activity.Tags.RestToNow:
                    return rest(maxCounter, maxRest, counter, activity.time);
                default:
                    return deplete(counter, activity.time);
            }
        }

        /// <summary>
        /// Applies the activity and, when it leaves the counter overdue, reports the overdue part of
        /// this activity as a violation of the given kind: still open for work that runs to now,
        /// ended otherwise.
        /// </summary>
        internal static Tuple<SimpleCounter, FSharpOption<Violation>> processViolation(MaxCounter maxCounter, MaxRest maxRest, bool restCounts, ViolationKind kind, ActivityDetails activity, SimpleCounter counter)
        {
            SimpleCounter processed = processActivity(maxCounter, maxRest, restCounts, activity, counter);
            if (processed.Tag != 3)
            {
                return new Tuple<SimpleCounter, FSharpOption<Violation>>(processed, null);
            }

            long overdue = Math.Min(((SimpleCounter.Overdue)processed).item, activity.time.item);
            DateTime violationStart = activity.expectedEndTime.AddSeconds(reverseSign(overdue));
            Violation violation = activity.activity.IsWorkToNow
                ? Violation.NewInViolation(new InViolation(violationStart, kind))
                : Violation.NewPastViolation(new PastViolation(violationStart, activity.expectedEndTime, kind));
            return new Tuple<SimpleCounter, FSharpOption<Violation>>(processed, FSharpOption<Violation>.Some(violation));
        }

        /// <summary>
        /// Time left before the limit: the full max, what remains, nothing, the overrun as a
        /// negative value, or while resting the value held when rest began.
        /// </summary>
        internal static System.TimeSpan getDepletingValue(SimpleCounter counter)
        {
            long value;
            switch (counter.Tag)
            {
                case 1:
                    value = ((SimpleCounter.Depleting)counter).item;
                    break;
                case 2:
                    value = 0L;
                    break;
                case 3:
                    value = reverseSign(((SimpleCounter.Overdue)counter).item);
                    break;
                case 4:
                    value = ((SimpleCounter.Resting)counter).item.counterValue;
                    break;
                default:
                    value = ((SimpleCounter.Full)counter).item;
                    break;
            }

            return System.TimeSpan.FromSeconds(value);
        }
    }
}
