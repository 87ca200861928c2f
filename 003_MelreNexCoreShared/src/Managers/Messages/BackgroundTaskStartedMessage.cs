using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// A state change task started in the background.
    /// </summary>
    public class BackgroundTaskStartedMessage : MvxMessage
    {
        public BackgroundTaskStartedMessage(object sender) : base(sender)
        {
        }
    }
}
