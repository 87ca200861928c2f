/*
 * Wraps one manual-entry validation failure: the constructor sets ErrorMessage from
 * errorType.Readable() and leaves ErrorDescription null.
 */
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Models
{
    public class ManualEntryError
    {
        public string ErrorMessage { get; set; }

        public string ErrorDescription { get; set; }

        public ManualEntryError(ManualEntryValidationErrorType errorType)
        {
            ErrorMessage = errorType.Readable();
        }
    }
}
