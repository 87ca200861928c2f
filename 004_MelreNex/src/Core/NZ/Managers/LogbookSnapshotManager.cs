/*
 * Stores and reads certified logbook snapshots in the local database, on three levels: a snapshot
 * header, activity rows that point to it through SnapshotId, and note rows that point to an
 * activity through SnapshotActivityId. PersistSnapshotRecord builds this tree from wrapped logbook
 * entries inside one transaction. Each parent is saved before its children, because children copy
 * the parent's ID after that save. The getters return single rows or copy query results into new
 * lists, and DeleteAllSnapshotData clears all three tables.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cirrious.CrossCore;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Converters;

namespace MelreNex.Core.NZ.Managers
{
    public class LogbookSnapshotManager : ILogbookSnapshotManager
    {
        public const string ATTR_KEY_EMAIL_ADDRESS = "EMAIL";
        public const string ATTR_KEY_DRIVER_ID = "DRIVER_ID";
        public const string ATTR_KEY_SNAPSHOT_ID = "SNAPSHOT_ID";
        public const string ATTR_KEY_SNAPSHOT_TYPE = "SNAPSHOT_TYPE";
        public const string ATTR_SNAPSHOT_TYPE = "Certified";

        /// <summary>
        /// One shared helper instance, used below to read entry attributes and to compute time
        /// differences.
        /// </summary>
        private static readonly CommonFunctions Cf = new CommonFunctions();

        public LogbookSnapshotModel GetLogbookSnapshotEntry(int snapshotId)
        {
            return GARROTODriverDatabase.GetItem<LogbookSnapshotModel>(snapshotId);
        }

        public LogbookSnapshotModel GetLogbookSnapshotEntryByIdentifier(string snapshotIdentifier)
        {
            return GARROTODriverDatabase.GetSnapshotByIdentitier(snapshotIdentifier);
        }

        public IList<LogbookSnapshotActivityModel> GetAllLogbookSnapshotActivitiesBySnapshotId(int snapshotId)
        {
            return new List<LogbookSnapshotActivityModel>(GARROTODriverDatabase.GetAllSnapshotActivitiesBySnapshotId(snapshotId));
        }

        public IList<LogbookSnapshotNoteModel> GetAllLogbookSnapshotNotesByActivityId(int activityId)
        {
            return new List<LogbookSnapshotNoteModel>(GARROTODriverDatabase.GetAllSnapshotNotesByActivityId(activityId));
        }

        public LogbookSnapshotModel PersistSnapshotRecord(LogbookSnapshotModel snapshot,
                                                            LogbookEntry snapshotEventEntry,
                                                            List<LogbookEntryWrapper> data)
        {
            var snapshotEvents = new List<LogbookEntry>();

            foreach (var wrapperEvent in data)
            {
                snapshotEvents.Add(LogbookEntryConverter.ConvertBack(wrapperEvent, Mvx.Resolve<ITimeManager>()));
            }

            // All saves below run in one InTransaction, so the header, the event entry, the
            // activities and the notes are written together as one unit.
            GARROTODriverDatabase.PleaseDo(new InTransaction(() =>
            {
                GARROTODriverDatabase.SaveItem(snapshot);

                // Also need to save
                GARROTODriverDatabase.SaveItem(snapshotEventEntry);

				LogbookEntry ep = null;
				LogbookSnapshotActivityModel snap = null;

				// Each wrapper gets its own activity row. Its notes are saved right after it, once
				// snap.ID is available.
				foreach (LogbookEntryWrapper w in data) {
					ep = LogbookEntryConverter.ConvertBack (w, Mvx.Resolve<ITimeManager> ());
					snap = new LogbookSnapshotActivityModel ();
					snap.SnapshotId = snapshot.ID;

					// Aliases share a member's value, so ToString() may give an alias: the member's own name is declared first.
					snap.EventType = typeof(LogbookEventType).GetFields(BindingFlags.Public | BindingFlags.Static).First(f => ep.EventType.Equals(f.GetValue(null))).Name;
					// Only Certify entries get a subtype, taken from their VIOLATION_TYPE
					// attribute. Other entries leave EventSubType unset.
					if (LogbookEventType.Certify.Equals (ep.EventType)) {
					    snap.EventSubType = Cf.GetAttributeValue (ep.Attributes, "VIOLATION_TYPE");
					}
					snap.EntryType = ep.EntryType.ToString ();
					snap.StartTime = ep.EntryTimeStamp;

					snap.ReadableLocation = ep.Address;
					snap.ReadableLocationExtra = ep.ManualAddress;

					snap.OrderHint = ep.Order;
					snap.OdometerReading = ep.Odo;
					snap.VehicleReg = ep.VehicleRego;

					snap.Longitude = ep.Longitude;
					snap.Latitude = ep.Latitude;

					// The activity ends where the wrapper ends it (the next entry, or now for the last one).
					snap.EndTime = w.EndTime.HasValue ? Mvx.Resolve<ITimeManager> ().ToUniversalTime (w.EndTime.Value) : (System.DateTime?)null;
					// The cast to int happens before the division by 60, so the division drops any
					// partial minute. For example, a 5430-second difference gives 90 minutes.
					snap.DurationMinutes = (int)Cf.GetTimeDifferenceInSecondsMinutesPrecision (snap.StartTime.GetValueOrDefault (), snap.EndTime.GetValueOrDefault ()) / 60;
					// Only work event types count toward work minutes; rest and all other types
					// record 0 here.
					snap.WorkDurationMinutes = ep.EventType.IsWork () == true ? snap.DurationMinutes : 0;

					GARROTODriverDatabase.SaveItem (snap);
					foreach (LogbookNote note in w.AssociatedNotes) {
						var dest = new LogbookSnapshotNoteModel () {
							SnapshotActivityId = snap.ID
						};
						dest.Note = note.Note;
						dest.CreatedTimeStamp = note.CreatedTimeStamp;

						GARROTODriverDatabase.SaveItem (dest);
					}
				}
            }));

            return snapshot;
        }

        public void DeleteAllSnapshotData()
        {
            // These deletes run one after another with no transaction around them.
            GARROTODriverDatabase.DeleteAllRows<LogbookSnapshotModel>();
            GARROTODriverDatabase.DeleteAllRows<LogbookSnapshotActivityModel>();
            GARROTODriverDatabase.DeleteAllRows<LogbookSnapshotNoteModel>();
        }
    }
}
