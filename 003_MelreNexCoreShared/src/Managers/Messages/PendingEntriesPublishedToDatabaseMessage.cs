using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// Pending manual entries were published (or failed to be).
    /// </summary>
    public class PendingEntriesPublishedToDatabaseMessage : MvxMessage
    {
        public PendingEntriesPublishedToDatabaseMessage(object sender, ManualEntryValidationResult result) : base(sender)
        {
            Result = result;
        }

        public ManualEntryValidationResult Result { get; set; }
    }
}
