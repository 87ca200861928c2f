/*
 * Log report targets: Console is 0 and the default, Segment is 1.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum LoggerReportLocationEnum
    {
        Console,
        Segment
    }
}
