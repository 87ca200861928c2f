/*
 * Defines the two duty-period rule sets, stored as 1 and 2, and an extension that turns each into
 * its hour label.
 */
namespace MelreNex.Core.Shared.Models
{
    public enum DutyPeriod
    {
        SeventyEight = 1,
        SixtySeven = 2
    }
}

namespace MelreNex.Core.Shared.Models
{
    public static class DutyPeriodExtensions
    {
        /// <summary>
        /// The rule set as written in violation attributes, such as "78 hour".
        /// </summary>
        public static string ToFriendlyString(this DutyPeriod dutyPeriod)
        {
            switch (dutyPeriod)
            {
                case DutyPeriod.SeventyEight:
                    return "78 hour";
                case DutyPeriod.SixtySeven:
                    return "67 hour";
                default:
                    // Any other value, including default(DutyPeriod) which is 0, yields an empty
                    // string instead of throwing.
                    return string.Empty;
            }
        }
    }
}
