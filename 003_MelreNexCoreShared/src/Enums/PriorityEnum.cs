/*
 * Priorities Low 1, Medium 2, High 3; zero matches none.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum PriorityEnum
    {
        Low = 1,
        Medium,
        High
    }
}
