/*
 * Day view modes: List is 0 and the default, Calendar is 1, Map is 2.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum DayViewType
    {
        List = 0,
        Calendar,
        Map,
    }
}
