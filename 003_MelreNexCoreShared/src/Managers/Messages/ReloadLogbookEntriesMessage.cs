using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// Asks the entry manager to reload the period's entries from the database.
    /// </summary>
    public class ReloadLogbookEntriesMessage : MvxMessage
    {
        public ReloadLogbookEntriesMessage(object sender) : base(sender)
        {
        }
    }
}
