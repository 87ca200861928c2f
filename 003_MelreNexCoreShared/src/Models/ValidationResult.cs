/*
 * Pairs a success flag with a message about the outcome.
 */
namespace MelreNex.Core.Shared.Models
{
    public class ValidationResult
    {
        public bool Success { get; set; }

        public string Message { get; set; }
    }
}
