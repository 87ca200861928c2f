/*
 * Holds the fixed limits and starting rule list for the rules engine, together with field-by-field
 * comparison, hashing and equality for EventProcessResult values. The static constructor sets
 * every readonly field once, in source order, before any member of the class is first used. The
 * limits are in seconds. compareResults and compareResultsWith check the same seven fields in the
 * same order and differ only in which comparer they pass down. hashResult and equalsResult cover
 * those same seven fields, so two results that are equal under equalsResult get the same hash for
 * the same comparer.
 */
using System.Diagnostics;
using Driver.Core.FSharp.RulesEngine;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace RulesEngineStartup
{
    internal static class CycleRuleValues
    {
        /// <summary>
        /// Each of the four rule families gets four values: a counter maximum and a rest maximum,
        /// both in seconds, and two functions that map a SimpleCounter to a TimeSpan. The functions
        /// are created once and shared by every caller.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly MaxCounter continuousDrivingMaxCounter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly MaxRest continuousDrivingMaxRest;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpFunc<SimpleCounter, System.TimeSpan> continuousDrivingTimeWorked;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpFunc<SimpleCounter, System.TimeSpan> continuousDrivingRestValue;
        /// <summary>
        /// These are the work-day limits and functions, set in the static constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly MaxCounter workDayMaxCounter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly MaxRest workDayMaxRest;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpFunc<SimpleCounter, System.TimeSpan> workDayTimeWorked;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpFunc<SimpleCounter, System.TimeSpan> workDayRestValue;
        /// <summary>
        /// These are the cumulative-day limits and functions, set in the static constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly MaxCounter cumulativeDayMaxCounter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly MaxRest cumulativeDayMaxRest;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpFunc<SimpleCounter, System.TimeSpan> cumulativeDayTimeWorked;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpFunc<SimpleCounter, System.TimeSpan> cumulativeDayRestValue;
        /// <summary>
        /// These are the work-week limits and functions, set in the static constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly MaxCounter workWeekMaxCounter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly MaxRest workWeekMaxRest;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpFunc<SimpleCounter, System.TimeSpan> workWeekTimeWorked;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpFunc<SimpleCounter, System.TimeSpan> workWeekRestValue;
        /// <summary>
        /// This is an immutable F# list, so callers share the same starting rules and cannot change
        /// them in place.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpList<HosRule> initialRules;

        /// <summary>
        /// Ordering checks event time first, then rule results, remaining time, current violations,
        /// past violations, time worked and rest value.
        /// </summary>
        internal static int compareResults(EventProcessResult @this, EventProcessResult obj, Unit unitVar)
        {
            // The comparison stops at the first field that differs, so later fields only break
            // ties. Two results with different event times are ordered by event time alone.
            int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.TimeSpan>(LanguagePrimitives.GenericComparer, @this.eventTime, obj.eventTime);
            if (result != 0)
            {
                return result;
            }

            // The rule results are compared structurally with the generic comparer, so nested
            // values are compared element by element.
            result = @this.ruleResults.CompareTo(obj.ruleResults, LanguagePrimitives.GenericComparer);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.TimeSpan>(LanguagePrimitives.GenericComparer, @this.remainingTime, obj.remainingTime);
            if (result != 0)
            {
                return result;
            }

            // The comparer argument is passed into the violation collections so that their
            // elements are compared with it.
            result = @this.inViolations.CompareTo((object)obj.inViolations, LanguagePrimitives.GenericComparer);
            if (result != 0)
            {
                return result;
            }

            result = @this.pastViolations.CompareTo((object)obj.pastViolations, LanguagePrimitives.GenericComparer);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.TimeSpan>(LanguagePrimitives.GenericComparer, @this.timeWorked, obj.timeWorked);
            if (result != 0)
            {
                return result;
            }

            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.TimeSpan>(LanguagePrimitives.GenericComparer, @this.restValue, obj.restValue);
        }

        /// <summary>
        /// This follows the same field order as compareResults, but it passes the caller's comparer
        /// down to every field instead of the generic one. This lets an outer structural comparison
        /// control how nested values compare.
        /// </summary>
        internal static int compareResultsWith(System.Collections.IComparer comp, EventProcessResult @this, EventProcessResult objTemp, Unit unitVar)
        {
            int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.TimeSpan>(comp, @this.eventTime, objTemp.eventTime);
            if (result != 0)
            {
                return result;
            }

            result = @this.ruleResults.CompareTo(objTemp.ruleResults, comp);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.TimeSpan>(comp, @this.remainingTime, objTemp.remainingTime);
            if (result != 0)
            {
                return result;
            }

            result = @this.inViolations.CompareTo((object)objTemp.inViolations, comp);
            if (result != 0)
            {
                return result;
            }

            result = @this.pastViolations.CompareTo((object)objTemp.pastViolations, comp);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.TimeSpan>(comp, @this.timeWorked, objTemp.timeWorked);
            if (result != 0)
            {
                return result;
            }

            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.TimeSpan>(comp, @this.restValue, objTemp.restValue);
        }

        /// <summary>
        /// Hash runs through the fields in reverse order, mixing each into the running value; it
        /// includes rule results and event time, as the comparisons do.
        /// </summary>
        internal static int hashResult(System.Collections.IEqualityComparer comp, EventProcessResult @this, Unit unitVar)
        {
            // The hash starts at 0. Each step adds the field's hash to the running value shifted
            // left 6 and right 2, then adds the same constant. Because each step depends on the
            // previous one, the order of the fields affects the final hash.
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.TimeSpan>(comp, @this.restValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.TimeSpan>(comp, @this.timeWorked) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this.pastViolations.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this.inViolations.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.TimeSpan>(comp, @this.remainingTime) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this.ruleResults.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.TimeSpan>(comp, @this.eventTime) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first unequal field. It checks the fields in the same
        /// order as the comparisons, using the supplied equality comparer throughout.
        /// </summary>
        internal static bool equalsResult(EventProcessResult @this, EventProcessResult that, System.Collections.IEqualityComparer comp, Unit unitVar)
        {
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.TimeSpan>(comp, @this.eventTime, that.eventTime)
                && @this.ruleResults.Equals((object)that.ruleResults, comp)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.TimeSpan>(comp, @this.remainingTime, that.remainingTime)
                && @this.inViolations.Equals((object)that.inViolations, comp)
                && @this.pastViolations.Equals((object)that.pastViolations, comp)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.TimeSpan>(comp, @this.timeWorked, that.timeWorked)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.TimeSpan>(comp, @this.restValue, that.restValue);
        }

        /// <summary>
        /// A static constructor runs once, before the class is first used. It is the only place
        /// where these readonly fields can be assigned.
        /// </summary>
        static CycleRuleValues()
        {
            // 5.5 hours times 60 times 60 gives 19800.0, which the cast turns into a counter
            // maximum of 19800 seconds.
            double hours = 5.5;
            continuousDrivingMaxCounter = MaxCounter.NewMaxCounter((long)(hours * 60.0 * 60.0));
            // 1800 seconds is 30 minutes.
            continuousDrivingMaxRest = MaxRest.NewMaxRest(1800L);
            continuousDrivingTimeWorked = new ContinuousDriving.TimeWorkedFunc();
            continuousDrivingRestValue = new ContinuousDriving.RestValueFunc();
            // The work-day limits are 46800 seconds (13 hours) of counter and 36000 seconds (10
            // hours) of rest.
            workDayMaxCounter = MaxCounter.NewMaxCounter(46800L);
            workDayMaxRest = MaxRest.NewMaxRest(36000L);
            workDayTimeWorked = new WorkDay.TimeWorkedFunc();
            workDayRestValue = new WorkDay.RestValueFunc();
            // The cumulative-day limits are 50400 seconds (14 hours) of counter and 36000 seconds
            // (10 hours) of rest.
            cumulativeDayMaxCounter = MaxCounter.NewMaxCounter(50400L);
            cumulativeDayMaxRest = MaxRest.NewMaxRest(36000L);
            cumulativeDayTimeWorked = new CumulativeDay.TimeWorkedFunc();
            cumulativeDayRestValue = new CumulativeDay.RestValueFunc();
            // The work-week limits are 252000 seconds (70 hours) of counter and 86400 seconds (24
            // hours) of rest.
            workWeekMaxCounter = MaxCounter.NewMaxCounter(252000L);
            workWeekMaxRest = MaxRest.NewMaxRest(86400L);
            workWeekTimeWorked = new WorkWeek.TimeWorkedFunc();
            workWeekRestValue = new WorkWeek.RestValueFunc();
            // The starting rules are continuous driving, cumulative day, work day and work week,
            // each at full.
            initialRules = FSharpList<HosRule>.Cons(HosRule.NewContinuousDriving(SimpleCounter.NewFull(ContinuousDriving.maxCounter.item)),
                FSharpList<HosRule>.Cons(HosRule.NewCumulativeDay(SimpleCounter.NewFull(CumulativeDay.maxCounter.item)),
                    FSharpList<HosRule>.Cons(HosRule.NewWorkDay(SimpleCounter.NewFull(WorkDay.maxCounter.item)),
                        FSharpList<HosRule>.Cons(HosRule.NewWorkWeek(SimpleCounter.NewFull(WorkWeek.maxCounter.item)),
                            FSharpList<HosRule>.Empty))));
        }
    }
}
