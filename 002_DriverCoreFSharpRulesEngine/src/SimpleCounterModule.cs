using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using ElapsedTimeType = Driver.Core.FSharp.RulesEngine.ElapsedTime.ElapsedTimeType;

namespace Driver.Core.FSharp.RulesEngine
{
    /// <summary>
    /// Provides functions for a simple counter.
    /// </summary>
    public static partial class SimpleCounterModule
    {
        /// <summary>
        /// Initializes the specified max.
        /// </summary>
        /// <param name="maxCounter">The max.</param>
        /// <returns>A simple counter initialised to Full state.</returns>
        public static SimpleCounter init(MaxCounter maxCounter) => SimpleCounter.NewFull(maxCounter.item);

        /// <summary>
        /// Deplete a SimpleCounter by the specified amount of elapsed time.
        /// </summary>
        /// <param name="counter">The counter.</param>
        /// <param name="decrementAmount">The decrement amount.</param>
        /// <returns>The counter, depleted by the specified amount.</returns>
        public static SimpleCounter deplete(SimpleCounter counter, ElapsedTimeType decrementAmount)
        {
            // Elapsed time and counter values are whole seconds; the same unit as the max counter
            // and max rest values.
            var decAmt = decrementAmount.item;
            
            // Tags follow the case order Full, Depleting, Empty, Overdue, Resting; an unknown tag
            // is treated as Full.
            switch (counter.Tag)
            {
                case 0: // Full
                default:
                    var full = (SimpleCounter.Full)counter;
                    return handleDeplete(decAmt, full.item);
                case 1: // Depleting
                    var depleting = (SimpleCounter.Depleting)counter;
                    return handleDeplete(decAmt, depleting.item);
                case 2: // Empty
                    // An empty counter has nothing left, so the whole amount becomes overdue time.
                    return SimpleCounter.NewOverdue(decAmt);
                case 3: // Overdue
                    var overdue = (SimpleCounter.Overdue)counter;
                    var overdueValue = overdue.item;
                    // Overdue time only grows while work continues; e.g. 600 overdue plus 300
                    // worked gives 900.
                    return SimpleCounter.NewOverdue(overdueValue + decAmt);
                case 4: // Rest
                    var rest = (SimpleCounter.Resting)counter;
                    // Working during rest drops the rest progress and depletes from the counter
                    // value held when rest began.
                    return handleDeplete(decAmt, rest.item.counterValue);
            }
        }

        /// <summary>
        /// Reset a SimpleCounter state to the restored maximum value.
        /// </summary>
        /// <param name="maxCounter">The max counter.</param>
        /// <param name="maxRest">The max rest.</param>
        /// <param name="counter">The counter.</param>
        /// <param name="restAmount">The rest amount.</param>
        /// <returns>A new simple counter, rested by the specified amount.</returns>
        public static SimpleCounter rest(MaxCounter maxCounter, MaxRest maxRest, SimpleCounter counter,
            ElapsedTimeType restAmount)
        {
            // All three values are seconds, taken out of their wrappers so they can be combined as
            // plain longs.
            var maxCounterValue = maxCounter.item;
            var maxRestValue = maxRest.item;
            var restAmt = restAmount.item;

            switch (counter.Tag)
            {
                // Resting and unknown tags continue the rest already under way.
                case 4: // Resting
                default:
                    var resting = (SimpleCounter.Resting)counter;
                    return handleRest(maxCounterValue, maxRestValue, restAmt, resting.item);
                case 0: // Full
                    // A full counter stays full; resting cannot raise it past its maximum.
                    return SimpleCounter.NewFull(maxCounterValue);
                case 1: // Depleting
                    var depleting = (SimpleCounter.Depleting)counter;
                    var pastValue = depleting.item;
                    // Rest starts at zero, keeping the remaining counter value so short rest can
                    // fall back to it.
                    return handleRest(maxCounterValue, maxRestValue, restAmt, new Rest(0, pastValue));
                case 2: // Empty
                    // An empty counter starts rest from a counter value of zero.
                    return handleRest(maxCounterValue, maxRestValue, restAmt, new Rest(0, 0));
                case 3: // Overdue
                    var overdue = (SimpleCounter.Overdue)counter;
                    pastValue = overdue.item;
                    // Overdue time is stored positive, but in a rest record it is kept as a
                    // negative counter value; e.g. 600 overdue becomes -600.
                    return handleRest(maxCounterValue, maxRestValue, restAmt, new Rest(0, reverseSign(pastValue)));
            }
        }

        /// <summary>
        /// Return the rest value of the counter as a time span
        /// </summary>
        /// <param name="maxRest">MaxRest</param>
        /// <param name="counter">Counter</param>
        /// <returns></returns>
        /// <example>
        /// Full -> max rest
        /// Depleting -> 0 seconds
        /// Empty -> 0 seconds
        /// Overdue -> 0 seconds
        /// Rest -> x seconds
        /// </example>
        public static System.TimeSpan getRestValue(MaxRest maxRest, SimpleCounter counter)
        {
            // Reported in whole seconds and converted to a TimeSpan at the end.
            long restVal;
            switch (counter.Tag)
            {
                case 1: // Depleting
                    restVal = 0;
                    break;
                case 2: // Empty
                    restVal = 0;
                    break;
                case 3: // Overdue
                    restVal = 0;
                    break;
                case 4: // Rest
                    var resting = (SimpleCounter.Resting)counter;
                    restVal = resting.item.restValue;
                    break;
                // A full counter reports the full rest amount, as if the required rest were
                // already taken.
                default: // Full
                    restVal = maxRest.item;
                    break;
            }


            return System.TimeSpan.FromSeconds(restVal);
        }

        /// <summary>
        /// Determines whether the specified activity is rest.
        /// </summary>
        /// <param name="activity">The activity.</param>
        /// <returns>
        ///   <c>true</c> if the specified activity is rest; otherwise, <c>false</c>.
        /// </returns>
        public static bool isRest(Activity activity)
        {
            // Any activity that is neither of the two work periods counts as rest, including ones
            // added later.
            if (!activity.IsWorkToRest && !activity.IsWorkToNow)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Return the time worked from the counter perspective as a time span
        /// </summary>
        /// <param name="maxCounter">Max Counter value For Simple Counter</param>
        /// <param name="counter">Simple Counter</param>
        /// <returns></returns>
        public static System.TimeSpan getTimeWorked(MaxCounter maxCounter, SimpleCounter counter)
        {
            // Time worked is the maximum minus what remains, or the maximum plus any overdue time.
            var max = maxCounter.item;
            long value;

            switch (counter.Tag)
            {
                case 0: // full
                    value = 0;
                    break;
                case 1: // Depleting
                    var depleting = (SimpleCounter.Depleting)counter;
                    value = max - depleting.item;
                    break;
                case 3: // Overdue
                    var overdue = (SimpleCounter.Overdue)counter;
                    // Overdue time adds to the maximum; e.g. a max of 19800 with 600 overdue gives
                    // 20400 seconds worked.
                    value = max + overdue.item;
                    break;
                case 4: // Rest
                    var resting = (SimpleCounter.Resting)counter;
                    // A negative counter value in rest came from an overdue counter, so it is
                    // added back as overdue time.
                    if (resting.item.counterValue < 0)
                    {
                        value = max + reverseSign(resting.item.counterValue);
                    }
                    else
                    {
                        value = max - resting.item.counterValue;
                    }

                    break;
                case 2: // Empty
                default:
                    // An empty counter and any unknown tag report exactly the maximum as worked.
                    value = max;
                    break;
            }

            return System.TimeSpan.FromSeconds(value);
        }
    }
}
