using System;
using System.Globalization;

namespace MelreNex.Core.Shared.Utils
{
    /// <summary>
    /// Day boundaries and the ISO 8601 text that dates are sent and stored in.
    /// </summary>
    public static class DateUtil
    {
        const string Iso8601Format = "yyyy-MM-dd'T'HH:mm:ss.fffK";

        /// <summary>
        /// The last second of the date's day, 23:59:59, in the same kind of time.
        /// </summary>
        public static DateTime EndOfDay(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 23, 59, 59, date.Kind);
        }

        public static bool IsMidnight(this DateTime date)
        {
            return date.TimeOfDay == TimeSpan.Zero;
        }

        /// <summary>
        /// Writes "Z" for a UTC time, the offset for a local one and nothing for an unspecified one.
        /// </summary>
        public static string ToIso8601Format(this DateTime date)
        {
            return date.ToString(Iso8601Format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Keeps the kind the text gives: UTC with "Z", local with an offset, else unspecified.
        /// </summary>
        public static DateTime FromIso8601Format(string date)
        {
            return DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        /// <summary>
        /// Reads the text as UTC when it gives no offset, and returns a UTC time.
        /// </summary>
        public static DateTime FromUtcIso8601Format(string date)
        {
            return DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }
    }
}
