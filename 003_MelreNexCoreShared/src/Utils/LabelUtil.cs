/*
 * Holds the fixed English labels and messages the screens use, maps logbook event types to display
 * names, and maps violation types to the codes stored on violation entries.
 */
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Utils
{
    /// <summary>
    /// Texts the screens and notes share.
    /// </summary>
    public static class LabelUtil
    {
        /// <summary>
        /// Put before a location or odometer reading that the driver typed in.
        /// </summary>
        public const string ManualLocationTextPrefix = "(M) ";

        /// <summary>
        /// Has no trailing space, unlike the location prefix, so the typed reading follows it
        /// directly.
        /// </summary>
        public const string ManualOdometerTextPrefix = "M";

        public const string LoadingDialogMessage = "Loading...";

        /// <summary>
        /// Formatted with the rest duration.
        /// </summary>
        public const string RestTimeDurationMessage = "You have rested for {0}";

        public const string StartNewDutyPeriodMessage = "You can start a new duty period";

        /// <summary>
        /// Gives each event type its display label; types without a case fall back to the enum's
        /// own name.
        /// </summary>
        public static string GetEventTypeLabel(LogbookEventType eventType)
        {
            switch (eventType)
            {
                case LogbookEventType.StartWorkDay:
                    return "Start Work Day";
                case LogbookEventType.StartWork:
                    return "Start Work";
                case LogbookEventType.Work:
                    return "Work";
                case LogbookEventType.Drive:
                    return "Drive";
                // Rest and StartRest share one label, so the two read the same on screen.
                case LogbookEventType.Rest:
                case LogbookEventType.StartRest:
                    return "Rest";
                case LogbookEventType.FinishWork:
                    return "Finish Work";
                case LogbookEventType.ChangeVehicle:
                    return "Change Vehicle";
                case LogbookEventType.Snapshot:
                    return "Snapshot";
                case LogbookEventType.SnapshotEmail:
                    return "Snapshot Email";
                case LogbookEventType.Login:
                    return "Login";
                case LogbookEventType.Logout:
                    return "Logout";
                case LogbookEventType.Violation:
                    return "Violation";
                case LogbookEventType.ChangeDutyPeriod:
                    return "Change Duty Period";
                case LogbookEventType.Certified:
                    return "Certified";
                // For a defined member this is its identifier, so a type added without a case
                // shows under its code name; an undefined number prints as digits.
                default:
                    return eventType.ToString();
            }
        }

        /// <summary>
        /// The code a violation entry keeps in its VIOLATION_TYPE attribute, the one
        /// CommonFunctions.GetViolationTypeFromEntry reads back.
        /// </summary>
        public static string GetViolationTypeText(LogbookViolationType violationType)
        {
            // The mapping is not one-to-one: several types give the same code, so the code alone
            // cannot tell them apart when read back.
            switch (violationType)
            {
                case LogbookViolationType.ExceededStandardTime:
                    return "STANDARD";
                case LogbookViolationType.ExceededDrivingTime:
                    return "DRIVING";
                case LogbookViolationType.ExceededOnDutyTime:
                    return "ON_DUTY";
                case LogbookViolationType.ExceededWeekDutyTime:
                    return "WEEK_DUTY";
                // The work-day and work-period break types both write INSUFFICIENT_BREAK.
                case LogbookViolationType.InsufficientBreakWorkDay:
                case LogbookViolationType.InsufficientBreakWorkPeriod:
                    return "INSUFFICIENT_BREAK";
                case LogbookViolationType.WorkDayLimitExceeded:
                    return "INSUFFICIENT_CONTINUOUS_REST";
                // Every type without a case, including any added to the enum later, is written as
                // OVERWORK, so a new type needs its own case to get a distinct code.
                default:
                    return "OVERWORK";
            }
        }

        /// <summary>
        /// Returns "Notes" for every country; the parameter does not change the result.
        /// </summary>
        public static string GetNotesText(CountryCode countryCode)
        {
            return "Notes";
        }
    }
}
