using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// Asks for the background location service to be started again.
    /// </summary>
    public class BackgroundLocationServerRestartMessage : MvxMessage
    {
        public BackgroundLocationServerRestartMessage(object sender) : base(sender)
        {
        }
    }
}
