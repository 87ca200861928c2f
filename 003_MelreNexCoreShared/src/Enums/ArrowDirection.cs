/*
 * Arrow directions start at 1, so a default value of 0 matches neither.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum ArrowDirection
    {
        Up = 1,
        Down
    }
}
