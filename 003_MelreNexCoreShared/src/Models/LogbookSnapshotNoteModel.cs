namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A note of a snapshot activity.
    /// </summary>
    public class LogbookSnapshotNoteModel : BaseNoteModel
    {
        public int SnapshotActivityId { get; set; }
    }
}
