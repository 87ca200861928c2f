using System;

namespace Driver.Core.FSharp.RulesEngine
{
    /// <summary>
    /// Additional functions for TimeSpan.
    /// </summary>
    public static class TimeSpan
    {
        /// <summary>
        /// Return the total seconds of the specified TimeSpan
        /// </summary>
        /// <param name="t">The t.</param>
        /// <returns></returns>
        public static long toSeconds(System.TimeSpan t)
        {
            // The cast drops fractional seconds, truncating toward zero.
            return (long)t.TotalSeconds;
        }

        /// <summary>
        /// Rounds the seconds down to the nearest whole minute.
        /// </summary>
        /// <param name="seconds">The TotalSeconds that we need to round down.</param>
        internal static System.TimeSpan extend(int seconds)
        {
            // Steps down one second at a time to the next multiple of 60; e.g. 125 gives 120. For
            // negative input, C# remainder keeps the sign, so -30 steps down to -60.
            while (true)
            {
                if (seconds % 60 == 0) return System.TimeSpan.FromSeconds(seconds);

                seconds--;
            }
        }

        /// <summary>
        /// Removes seconds from a given TimeSpan to round down to the nearest minute.
        /// </summary>
        /// <param name="t">TimeSpan</param>
        /// <returns></returns>
        public static System.TimeSpan floorSecondsTimeSpan(System.TimeSpan t)
        {
            // The cast drops fractions and overflows for spans beyond int range of seconds.
            var seconds = (int)t.TotalSeconds;

            return extend(seconds);
        }
    }
}
