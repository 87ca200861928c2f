using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// Asks the sync service to sync with the depot.
    /// </summary>
    public class StartSyncMessage : MvxMessage
    {
        public StartSyncMessage(object sender) : base(sender)
        {
        }

        public string SyncOption { get; set; }
    }
}
