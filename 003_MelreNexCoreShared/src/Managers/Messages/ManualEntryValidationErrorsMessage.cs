/*
 * Wraps a ManualEntryValidationResult in a messenger message. The constructor stores it in Result,
 * which a receiver can read or replace.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// Pending manual entries failed validation.
    /// </summary>
    public class ManualEntryValidationErrorsMessage : MvxMessage
    {
        public ManualEntryValidationErrorsMessage(object sender, ManualEntryValidationResult result) : base(sender)
        {
            Result = result;
        }

        public ManualEntryValidationResult Result { get; set; }
    }
}
