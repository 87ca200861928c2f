using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// Notes of an entry were saved; NoteId is -1 for a batch.
    /// </summary>
    public class EntryNotesUpdatedMessage : MvxMessage
    {
        public EntryNotesUpdatedMessage(object sender) : base(sender)
        {
        }

        public int NoteId { get; set; }

        public string LogbookEntryId { get; set; }
    }
}
