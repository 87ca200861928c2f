/*
 * Three manual-entry validation error codes, 1 to 3, plus Readable, which turns each code into its
 * display text. The extension class is declared before the enum in this file. The aliases share
 * values, so each alias reads the same text as its member.
 */
namespace MelreNex.Core.Shared.Enums
{
    public static class ManualEntryValidationErrorTypeExtensions
    {
        public static string Readable(this ManualEntryValidationErrorType manualEntryValidationErrorType)
        {
            // Starts empty, so a value with no case, such as a cast 0, returns an empty string
            // rather than null.
            var formattedText = "";
            switch (manualEntryValidationErrorType)
            {
                case ManualEntryValidationErrorType.TwoAdjacentEntriesCannotBeTheSame:
                    formattedText = "Two adjacent entries cannot be of the same type";
                    break;
                case ManualEntryValidationErrorType.UnknownError:
                    formattedText = "Unknown Error Occurred";
                    break;
                // The alias InvalidSplitSleeperEditedEntryAcrossFinishWork is the same value 3 and
                // gets this text too.
                case ManualEntryValidationErrorType.CannotEditEntriesAcrossPeriodsOrAdjustPeriods:
                    formattedText = "Not permitted to adjust a 34 hour restart";
                    break;
            }
            return formattedText;
        }
    }

    public enum ManualEntryValidationErrorType
    {
        TwoAdjacentEntriesCannotBeTheSame = 1,
        UnknownError = 2,
        CannotEditEntriesAcrossPeriodsOrAdjustPeriods = 3,
        // Names the code also uses for the members above; each shares its member's value.
        SameEventTypeAdjacency = TwoAdjacentEntriesCannotBeTheSame,
        Generic = UnknownError,
        InvalidSplitSleeperEditedEntryAcrossFinishWork = CannotEditEntriesAcrossPeriodsOrAdjustPeriods
    }
}
