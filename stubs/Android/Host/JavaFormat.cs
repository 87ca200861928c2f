// Stand-in device runtime: Java's String.format as the app's string resources use it (%s, %d, %1$s, %.2f).
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace StandIn.Host
{
    public static class JavaFormat
    {
        static readonly Regex spec = new Regex(@"%(?:(\d+)\$)?([-#+ 0,(]*)?(\d+)?(?:\.(\d+))?([sSdfeEbcx%n])");

        public static string Format(string format, params object[] args)
        {
            int next = 0;
            return spec.Replace(format, m =>
            {
                var conversion = m.Groups[5].Value;
                if (conversion == "%") return "%";
                if (conversion == "n") return "\n";
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                // A missing argument prints "null" here, where Java throws
                // MissingFormatArgumentException.
                object arg = index < args.Length ? args[index] : null;
                if (arg is Java.Lang.Object.Boxed boxed) arg = boxed.Value;
                string text;
                switch (conversion)
                {
                    case "d": text = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(m.Groups[2].Value.Contains(",") ? "N0" : "D", CultureInfo.InvariantCulture); break;
                    case "f": text = Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString("F" + (m.Groups[4].Success ? m.Groups[4].Value : "6"), CultureInfo.InvariantCulture); break;
                    case "x": text = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString("x"); break;
                    case "S": text = Convert.ToString(arg, CultureInfo.InvariantCulture)?.ToUpperInvariant() ?? "NULL"; break;
                    // %b and %e land here as plain text, so true prints "True" and %e gives no
                    // exponent form, unlike Java.
                    default: text = Convert.ToString(arg, CultureInfo.InvariantCulture) ?? "null"; break;
                }
                if (m.Groups[3].Success)
                {
                    int width = int.Parse(m.Groups[3].Value);
                    text = m.Groups[2].Value.Contains("-") ? text.PadRight(width) : text.PadLeft(width, m.Groups[2].Value.Contains("0") ? '0' : ' ');
                }
                return text;
            });
        }
    }
}
