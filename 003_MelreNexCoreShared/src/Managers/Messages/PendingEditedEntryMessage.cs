using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.ViewModels.Model;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// An entry was edited on its screen and waits to be published.
    /// </summary>
    public class PendingEditedEntryMessage : MvxMessage
    {
        public PendingEditedEntryMessage(object sender) : base(sender)
        {
        }

        public PendingEntryUpdate PendingEntryUpdate { get; set; }

        public ManualEntryMode ManualEntryMode { get; set; }

        public RevisionType RevisionType { get; set; }

        public bool IsUpdateToExistingPendingUpdate { get; set; }
    }
}
