/*
 * Filter choices: None is 0, then priorities numbered like PriorityEnum's Low 1 to High 3.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum FilterOptionEnum
    {
        None = 0,
        PriorityLow = 1,
        PriorityMedium = 2,
        PriorityHigh = 3
    }
}
