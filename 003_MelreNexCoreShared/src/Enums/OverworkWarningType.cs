/*
 * Warning levels: None is -1 and Severe is 0, then 300, 600, 900 and 1800 from High to Low.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum OverworkWarningType
    {
        None = -1,
        Severe = 0,
        High = 5 * 60,
        Medium = 10 * 60,
        Lower = 15 * 60,
        Low = 30 * 60
    }
}
