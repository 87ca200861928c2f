/*
 * Converts a LogbookSnapshotType to a text value spelled the same as the enum member name.
 */
namespace MelreNex.Core.Shared.Enums
{
    public static class LogbookSnapshotTypeExtensions
    {
        public static string ToStringValue(this LogbookSnapshotType snapshotType)
        {
            switch (snapshotType)
            {
                case LogbookSnapshotType.ROADSIDE:
                    return "ROADSIDE";

                case LogbookSnapshotType.PERIOD_END:
                    return "PERIOD_END";

                case LogbookSnapshotType.CERTIFIED_DAY:
                    return "CERTIFIED_DAY";

                // Any value without its own case comes back as "ROADSIDE", so the method never
                // returns null.
                default:
                    return "ROADSIDE";
            }
        }
    }
}
