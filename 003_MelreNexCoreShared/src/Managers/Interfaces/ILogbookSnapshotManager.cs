using System.Collections.Generic;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models.Interfaces;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    /// <summary>
    /// Manages snapshots stored on the device, each holding activities that in turn hold notes.
    /// </summary>
    public interface ILogbookSnapshotManager
    {
        /// <summary>
        /// Fetches the snapshot within the device locally having the specified id.
        /// </summary>
        /// <returns>The snapshot model having the specified id; otherwise <c>null</c>.</returns>
        /// <param name="snapshotId">Snapshot identifier used to uniquely identify a snapshot model.</param>
        LogbookSnapshotModel GetLogbookSnapshotEntry(int snapshotId);

        /// <summary>
        /// Looks up by string identifier, unlike the integer snapshot id lookup above.
        /// </summary>
        LogbookSnapshotModel GetLogbookSnapshotEntryByIdentifier(string snapshotIdentifier);

        /// <summary>
        /// Fetches all activities of the specified snapshot.
        /// </summary>
        /// <returns>List of <see cref="LogbookSnapshotActivityModel" /> containing all activities of the specified snapshot; otherwise an empty list.</returns>
        /// <param name="snapshotId">Unique snapshot identifier used to differentiate logbooks.</param>
        IList<LogbookSnapshotActivityModel> GetAllLogbookSnapshotActivitiesBySnapshotId(int snapshotId);

        /// <summary>
        /// Fetches all notes of the specified activity.
        /// </summary>
        /// <returns>List of <see cref="LogbookSnapshotNoteModel" /> containing all notes of the specified activity; otherwise an empty list.</returns>
        /// <param name="activityId">Unique activity identifier used to differentiate logbook activities.</param>
        IList<LogbookSnapshotNoteModel> GetAllLogbookSnapshotNotesByActivityId(int activityId);
        
        /// <summary>
        /// Stores the snapshot together with the event entry that caused it and the wrapped entries
        /// it captures, and returns the stored model.
        /// </summary>
        LogbookSnapshotModel PersistSnapshotRecord(LogbookSnapshotModel snapshot, LogbookEntry snapshotEventEntry, List<LogbookEntryWrapper> data);
        /// <summary>
        /// Clears snapshots along with their activities and notes.
        /// </summary>
        void DeleteAllSnapshotData();
    }
}
