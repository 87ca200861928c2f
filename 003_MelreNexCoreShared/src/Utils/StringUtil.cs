using System.Collections.Generic;
using System.Linq;

namespace MelreNex.Core.Shared.Utils
{
    /// <summary>
    /// Reads and writes a logbook entry's attributes, kept as "KEY=VALUE;" pairs in one string.
    /// Parts without "=" (such as a bare snapshot identifier) are left as they are.
    /// </summary>
    public static class StringUtil
    {
        const char PairSeparator = ';';
        const char ValueSeparator = '=';

        /// <summary>
        /// Returns an empty string when the attributes are empty or lack the key.
        /// </summary>
        public static string GetAttributeValue(string attributes, string key)
        {
            if (string.IsNullOrEmpty(attributes))
            {
                return string.Empty;
            }

            foreach (var pair in attributes.Split(PairSeparator))
            {
                var separator = pair.IndexOf(ValueSeparator);
                if (separator > 0 && pair.Substring(0, separator) == key)
                {
                    return pair.Substring(separator + 1);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the attributes with the key set to the value, replacing any value it had.
        /// </summary>
        public static string SetAttributeValue(string attributes, string key, string value)
        {
            var pairs = new List<string>();
            if (!string.IsNullOrEmpty(attributes))
            {
                pairs.AddRange(attributes.Split(PairSeparator).Where(pair => pair.Length > 0 && !pair.StartsWith(key + ValueSeparator)));
            }

            pairs.Add(key + ValueSeparator + value);
            return string.Join(PairSeparator.ToString(), pairs) + PairSeparator;
        }
    }
}
