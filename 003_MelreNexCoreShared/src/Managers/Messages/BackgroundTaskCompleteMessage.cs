using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// A state change task finished in the background.
    /// </summary>
    public class BackgroundTaskCompleteMessage : MvxMessage
    {
        public BackgroundTaskCompleteMessage(object sender) : base(sender)
        {
        }
    }
}
