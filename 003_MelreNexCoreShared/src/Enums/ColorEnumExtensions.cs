/*
 * Maps each ColorEnum value to a hex color string, so callers such as the logbook event coloring
 * can pass colors around as text.
 */
namespace MelreNex.Core.Shared.Enums
{
    public static class ColorEnumExtensions
    {
        public static string AsColor(this ColorEnum me)
        {
            switch (me)
            {
                case ColorEnum.Red:
                    return "#E60000";

                case ColorEnum.Green:
                    return "#2ecc71";

                case ColorEnum.Blue:
                    return "#3498db";

                case ColorEnum.Orange:
                    return "#ff8c0b";

                case ColorEnum.White:
                    return "#FFFFFF";

                case ColorEnum.Black:
                    return "#000000";

                case ColorEnum.Gray:
                    return "#868787";

                // Any value without its own case, including a cast of an undefined integer, gets
                // the same string as Black instead of an exception.
                default:
                    return "#000000";
            }
        }
    }
}
