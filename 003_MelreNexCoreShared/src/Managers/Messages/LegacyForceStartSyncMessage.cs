using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// Asks for a sync to start now.
    /// </summary>
    public class LegacyForceStartSyncMessage : MvxMessage
    {
        public LegacyForceStartSyncMessage(object sender) : base(sender)
        {
        }

        public string SyncOption { get; set; }
    }
}
