using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// A sync with the depot finished.
    /// </summary>
    public class SyncCompletedMessage : MvxMessage
    {
        public SyncCompletedMessage(object sender) : base(sender)
        {
        }

        public string SyncOption { get; set; }
    }
}
