using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// The logged in driver changed.
    /// </summary>
    public class CurrentDriverUpdatedMessage : MvxMessage
    {
        public CurrentDriverUpdatedMessage(object sender) : base(sender)
        {
        }
    }
}
