namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// Duty period rule sets, stored by numeric value. Keep the existing values unchanged so saved
    /// data still maps to the right rule set.
    /// </summary>
    public enum DutyPeriod
    {
        /// <summary>
        /// 78 hour duty period rule.
        /// </summary>
        SeventyEight = 1,
        /// <summary>
        /// 67 hour duty period rule.
        /// </summary>
        SixtySeven = 2
    }
}
