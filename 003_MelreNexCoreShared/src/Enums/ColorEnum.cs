/*
 * Seven colours numbered 1 to 7; zero matches no member.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum ColorEnum
    {
        Red = 1,
        Green,
        Orange,
        White,
        Black,
        Blue,
        Gray
    }
}
