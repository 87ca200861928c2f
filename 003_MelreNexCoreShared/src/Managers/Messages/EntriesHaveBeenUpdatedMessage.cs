using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// The period's entries were reloaded or changed.
    /// </summary>
    public class EntriesHaveBeenUpdatedMessage : MvxMessage
    {
        public EntriesHaveBeenUpdatedMessage(object sender, bool isReload) : base(sender)
        {
            IsReload = isReload;
        }

        public bool IsReload { get; set; }
    }
}
