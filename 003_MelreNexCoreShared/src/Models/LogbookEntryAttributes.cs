/*
 * Holds the string constants for the keys and values stored in a logbook entry's Attributes text,
 * so code that writes that text and code that reads it use the same spellings. Because they are
 * const, the compiler copies these strings into the code that uses them.
 */
namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// Keys and values of a logbook entry's attributes.
    /// </summary>
    public static class LogbookEntryAttributes
    {
        public const string KEY_REST_STATUS = "REST_STATUS";
        public const string KEY_VIOLATION_TYPE = "VIOLATION_TYPE";

        public const string REST_STATUS_VALID = "VALID";

        public const string VIOLATION_TYPE_INSUFFICIENT_BREAK = "INSUFFICIENT_BREAK";
        public const string VIOLATION_TYPE_INSUFFICIENT_CONTINUOUS_REST = "INSUFFICIENT_CONTINUOUS_REST";
        public const string VIOLATION_TYPE_OVERWORK = "OVERWORK";
    }
}
