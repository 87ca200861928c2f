/*
 * Stores, reads and deletes free-text notes attached to logbook entries, and builds extra dynamic
 * rest-duration notes for rest or finish-work entries, which this code never saves. Saving or
 * deleting one note runs inside a GARROTODriverDatabase InTransaction block that also marks the
 * owning entry as updated, and the save-new methods then publish an EntryNotesUpdatedMessage.
 * GetNotesForLogbookEntry merges stored notes with dynamic ones. To build a dynamic note, the code
 * sums rest time back through earlier rest entries, asks the rule manager whether that total
 * starts a new period or day, and picks the wording in GetRestDurationNote. Work-day details such
 * as trailer or co-driver are saved as notes prefixed with a tag.
 */
namespace MelreNex.Core.NZ.Managers
{
	using System;
	using Cirrious.MvvmCross.Plugins.Messenger;
	using Driver.Core;
	using MelreNex.Core.NZ.Repository;
	using MelreNex.Core.Shared.Enums;
	using MelreNex.Core.Shared.Managers;
	using MelreNex.Core.Shared.Managers.Interfaces;
	using MelreNex.Core.Shared.Managers.Messages;
	using MelreNex.Core.Shared.Models;
	using MelreNex.Core.Shared.Repository;
	using MelreNex.Core.Shared.Utils.Interfaces;
	using System.Collections.Generic;
	using System.Linq;

	public class LogbookNoteManager : ILogbookNoteManager
    {
        private readonly ITimeManager _timeManager;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ILogbookManager _logbookManager;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly IMvxMessenger _mvxMessenger;
        private readonly ILogger _logger;
        private readonly IDatabaseManager _databaseManager;
        private readonly ILogbookRuleManager _logbookRuleManager;

        /// <summary>
        /// Tags put before the text of work-day notes: TagTrailer is used for trailer numbers,
        /// TagCodriverTrailer for co-driver names and TagBolTrailer for bill of lading values.
        /// </summary>
        public const string TagTrailer = "[TRAILER]";
        public const string TagCodriverTrailer = "[CODRIVER]";
        public const string TagBolTrailer = "[BOL]";

        public LogbookNoteManager(ITimeManager timerManager, 
            ICommonFunctions commonFunctions, 
            ILogbookManager logbookManager, 
            ILogbookEntryManager logbookEntryManager, 
            IMvxMessenger mvxMessenger,
            ILogger logger,
            IDatabaseManager databaseManager,
            ILogbookRuleManager logbookRuleManager)
        {
            _timeManager = timerManager;
            _commonFunctions = commonFunctions;
            _logbookManager = logbookManager;
            _logbookEntryManager = logbookEntryManager;
            _mvxMessenger = mvxMessenger;
            _logger = logger;
            _databaseManager = databaseManager;
            _logbookRuleManager = logbookRuleManager;
        }

        /// <summary>
        /// Returns the stored notes first, then adds each dynamic note whose text does not exactly
        /// match a stored note, so saved text identical to a dynamic note is not shown twice.
        /// Passing isAddDynamicNotes as false returns only the stored notes, and periodEntries is
        /// passed on so the period need not be reloaded.
        /// </summary>
        public List<LogbookNote> GetNotesForLogbookEntry(LogbookEntry entry, IList<LogbookEntry> periodEntries = null, bool isAddDynamicNotes = true)
        {
            var notes = new List<LogbookNote>();
            var localNotes = GetAllLocalLogbookNotesByEntryId(entry.Id);
            if (localNotes != null)
            {
                notes.AddRange(localNotes);
            }

            if(isAddDynamicNotes)
            {
                var dynamicNotes = GetDynamicNotesForLogbookEntry(entry, periodEntries);
                foreach (var dynamicNote in dynamicNotes)
                {
                    if (!notes.Exists(n => n.Note.Equals(dynamicNote.Note)))
                    {
                        notes.Add(dynamicNote);
                    }
                }
            }

            return notes;
        }

        public List<LogbookNote> GetDynamicNotesForLogbookEntry(LogbookEntry entry, IList<LogbookEntry> periodEntries = null)
        {
            var dynamicNotes = new List<LogbookNote>();
            // Only rest or finish-work entries get a dynamic note; for any other event type the
            // list comes back empty.
            if (entry.EventType.IsRestOrFinishWork())
            {
                // A null or empty period list makes the method load every entry of the entry's own
                // period before it measures rest.
                if (periodEntries == null || periodEntries.Count == 0)
                {
                    periodEntries = _logbookEntryManager.GetLogbookEntriesByPeriod(entry.Period);
                }

                // The current time closes the last entry of the period, so a rest that is still
                // open counts up to now.
                var now = _timeManager.CurrentDateTime;
                var consecutiveDuration = CalculateConsecutiveRestDurationForRestEntry(entry, periodEntries, now);

                var isNewPeriod = _logbookRuleManager.IsNewPeriod(entry.EventType, consecutiveDuration);
                var isNewDay = _logbookRuleManager.IsNewDay(entry.EventType, consecutiveDuration);

                // Determine if any of the previous entries were also rest entries that would supress this entry
                var previous = _commonFunctions.FindPreviousEntry(periodEntries, entry);
                // When the entry just before is not rest or finish-work, GetRestDurationNote
                // returns no text unless a new period or a split-sleeper equivalence applies.
                var previousEntryIsSuppressedByRest = previous != null && previous.EventType.IsRestOrFinishWork();

                var next = _commonFunctions.FindNextEntry(periodEntries, entry);
                var followedByWorkEvent = next != null && next.EventType.IsWork();
                // Reads the next entry's MET_EQUIV_STARTWORKDAY attribute as a bool; when it is
                // true and no new period applies, the note becomes "Split-Sleeper Satisfied.".
                var followedByEquivDay = next != null && _commonFunctions.GetAttributeValueAsBool(next.Attributes, "MET_EQUIV_STARTWORKDAY");
                var durationNoteToSet = GetRestDurationNote(consecutiveDuration, previousEntryIsSuppressedByRest, followedByWorkEvent, isNewPeriod, isNewDay, followedByEquivDay);

                // An empty string from GetRestDurationNote means no note is added.
                if (!string.IsNullOrEmpty(durationNoteToSet))
                {
                    var dynamic = new LogbookNote(entry.Id, durationNoteToSet, LogbookNoteType.Dynamic);
                    dynamic.IsDynamic = true;
                    dynamicNotes.Add(dynamic);    
                }                
            }

            return dynamicNotes;
        }

        /// <summary>
        /// Saves one tagged note for each non-empty field, in the order co-driver, bill of lading,
        /// remarks, trailer, each in its own transaction. A null details object saves nothing, and
        /// the same object is always returned unchanged.
        /// </summary>
        public LogbookEntryAdditionalDetails UpdateAdditionalDetailsForEvent(LogbookEntry currentEntry, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails)
        {
            if (logbookEntryAdditionalDetails != null)
            {
                var trailerNo = logbookEntryAdditionalDetails.Trailer;
                var coDriver = logbookEntryAdditionalDetails.CoDriver;
                var billOfLading = logbookEntryAdditionalDetails.BillOfLading;
                var remarks = logbookEntryAdditionalDetails.Remarks;

                // Validate input to make sure the attribute value is set before attempting to save it
                if (!string.IsNullOrEmpty(coDriver))
                {
                    AddWorkDayInfoNoteToEntry(currentEntry, Shared.Enums.WorkDayInfoType.CoDriver, coDriver);                    
                }

                if (!string.IsNullOrEmpty(billOfLading))
                {
                    AddWorkDayInfoNoteToEntry(currentEntry, Shared.Enums.WorkDayInfoType.BillOfLadingTrailer, billOfLading);
                }

                if (!string.IsNullOrEmpty(remarks))
                {
                    AddWorkDayInfoNoteToEntry(currentEntry, Shared.Enums.WorkDayInfoType.Remarks, remarks);
                }

                if (!string.IsNullOrEmpty(trailerNo))
                {
                    AddWorkDayInfoNoteToEntry(currentEntry, Shared.Enums.WorkDayInfoType.Trailer, trailerNo);
                }
            }
            return logbookEntryAdditionalDetails;
        }

        /// <summary>
        /// Maps the info type to its tag; Remarks, and any type not listed, gets an empty tag, so
        /// the text starts with a space, such as " late start". With an entry the note is saved and
        /// returned as, for example, "[TRAILER] 1234". Without an entry the formatted text is only
        /// returned, and nothing is saved.
        /// </summary>
        public string AddWorkDayInfoNoteToEntry(LogbookEntry current, WorkDayInfoType workDayInfoType, string notes)
        {
            string addNoteString = string.Empty;
            switch (workDayInfoType)
            {
                case (WorkDayInfoType.BillOfLadingTrailer):
                    addNoteString = TagBolTrailer;
                    break;
                case (WorkDayInfoType.CoDriver):
                    addNoteString = TagCodriverTrailer;
                    break;
                case (WorkDayInfoType.Trailer):
                    addNoteString = TagTrailer;
                    break;
                case (WorkDayInfoType.Remarks):
                    addNoteString = string.Empty;
                    break;
            }

            if (current != null)
            {
                var addNote = new LogbookNote(current.Id, notes);
                // The NoteType is whatever the two-argument LogbookNote constructor set, and the
                // saved text carries the tag prefix.
                SaveLogbookEntryNote(addNote.LogId, addNoteString + " " + addNote.Note, addNote.NoteType);
                return addNoteString + " " + addNote.Note;
            }
            else
            {
                return addNoteString + " " + notes;
            }
        }

        public IList<LogbookNote> GetAllLocalLogbookNotes()
        {
            // Orders by CreatedTimeStamp, oldest first, and copies the result into a new list.
            var notes = _databaseManager.GetAllItems<LogbookNote>().OrderBy(i => i.CreatedTimeStamp).ToList();
            return new List<LogbookNote>(notes);
        }

        public IList<LogbookNote> GetLocalLogbookNotesByDateRange(DateTime startDate, DateTime endDate)
        {
            var notes = _databaseManager.GetAllItems<LogbookNote>().OrderBy(i => i.CreatedTimeStamp).ToList();
            return new List<LogbookNote>(notes);
        }

        public IList<LogbookNote> GetAllLocalLogbookNotesByEntryId(string entryId)
        {
            // Returns a new list, so callers can change it without touching the list that came
            // from the database manager.
            var notes = _databaseManager.GetAllLogbookNotesByEntryId(entryId);
            return new List<LogbookNote>(notes);
        }

        public LogbookNote GetLocalLogbookNote(int id)
        {
            return _databaseManager.GetItem<LogbookNote>(id);
        }


        public int CountLogbookNotes()
        {
            return _databaseManager.CountItemsInTable<LogbookNote>();
        }

        public int CountLogbookNotesByEntryId(string entryId)
        {
            return _databaseManager.CountLogbookNotesByEntryId(entryId);
        }



        /// <summary>
        /// Marks the owning entry as updated, passing null as the second argument, and deletes the
        /// note, both inside the same InTransaction block.
        /// </summary>
        public void DeleteLogbookNote(LogbookNote note)
        {
            GARROTODriverDatabase.PleaseDo(new InTransaction(() =>
            {
                _logbookManager.UpdateLogbookEntryStatusUpdated(note.LogId, null);
                GARROTODriverDatabase.DeleteItem<LogbookNote>(note.ID);
            }));
        }

        public int SaveNewEntryNote(LogbookEntry associatedModel, string note)
        {
            // The LogbookNote is built only to get the entry id, text and default NoteType for the
            // save. The message that follows carries the new id and the entry id.
            var message = new LogbookNote(associatedModel.Id, note);
            var id = SaveLogbookEntryNote(message.LogId, message.Note, message.NoteType);
            message.ID = id;
            _mvxMessenger.Publish(new EntryNotesUpdatedMessage(this){ NoteId = id, LogbookEntryId = associatedModel.Id });
            return id;
        }

        public int SaveNewEntryNote(string entryId, string note)
        {
            var message = new LogbookNote(entryId, note);
            var id = SaveLogbookEntryNote(message.LogId, message.Note, message.NoteType);
            message.ID = id;
            _mvxMessenger.Publish(new EntryNotesUpdatedMessage(this){ NoteId = id, LogbookEntryId = entryId });
            return id;
        }

        /// <summary>
        /// Deletes the notes one at a time, so each deletion runs its own transaction and marks its
        /// entry as updated.
        /// </summary>
        public void DeleteLogbookNotes(List<LogbookNote> notes)
        {
            foreach (var note in notes)
            {
                DeleteLogbookNote(note);
            }
        }

        /// <summary>
        /// Takes only the Note text from each input; the entry id is replaced by logbookEntryId and
        /// the NoteType comes from the constructor default. After the loop one message is published
        /// with NoteId -1 for the whole batch, even when the list is empty.
        /// </summary>
        public List<int> SaveNewEntryNotes(string logbookEntryId, List<LogbookNote> notes, bool notifyOnSuccess = true)
        {
            var idCollection = new List<int>();
            foreach (var note in notes)
            {
                var message = new LogbookNote(logbookEntryId, note.Note);
                var id = SaveLogbookEntryNote(message.LogId, message.Note, message.NoteType);
                message.ID = id;
                idCollection.Add(id);
            }

            if (notifyOnSuccess)
            {
                _mvxMessenger.Publish(new EntryNotesUpdatedMessage(this){NoteId = -1, LogbookEntryId = logbookEntryId});
            }

            return idCollection;
        }

        /// <summary>
        /// Stores the coordinates as zero. The id starts at -1 and is returned as -1 unless the
        /// transaction action assigns it from SaveItem.
        /// </summary>
        public int SaveLogbookEntryNote(string entryId, string note, LogbookNoteType noteType)
        {
            var lat = (double)0;
            var lon = (double)0;
            var id = -1;
            var logbookNote = new LogbookNote(entryId, note, lat, lon, noteType);
            GARROTODriverDatabase.PleaseDo(new InTransaction(() =>
            {
                _logbookManager.UpdateLogbookEntryStatusUpdated(entryId);
                id = GARROTODriverDatabase.SaveItem(logbookNote);
            }));

            return id;
        }

        /// <summary>
        /// Saves the note exactly as given through the database manager. There is no transaction,
        /// no entry status update and no message.
        /// </summary>
        public int SaveLogbookEntryNote(LogbookNote note)
        {
            return _databaseManager.SaveItem(note);
        }

        /// <summary>
        /// Checks run in this order. A new period gives "{hours}hr rest satisfied", using
        /// MinBreakAfterPeriod. Failing that, an equivalence gives "Split-Sleeper Satisfied.".
        /// Failing that, a previous entry that is not rest gives an empty string. Otherwise a
        /// following work entry on a new day gives the MinBreakAfterDay text. In every other case
        /// the note stays "Rest duration is ...", for example when the previous entry is rest and
        /// newDay is true but no work follows.
        /// </summary>
        public string GetRestDurationNote(double duration, bool isSuppressedByRest, bool isFollowedByWork, bool newPeriod, bool newDay, bool isEquivalence)
        {
            var durationNote = string.Format("Rest duration is {0}.", _commonFunctions.FormatDurationToHoursMinutesFromSeconds(duration));

            if (newPeriod)
            {
                durationNote = string.Format("{0}hr rest satisfied", _commonFunctions.FormatSecondsToHours(_logbookRuleManager.CurrentRule.MinBreakAfterPeriod));
            }
            else if (isEquivalence)
            {
                durationNote = "Split-Sleeper Satisfied.";
            }
            else if (!isSuppressedByRest)
            {
                durationNote = string.Empty;
            }
            else
            {                
                if(isFollowedByWork && newDay)
                {
                    durationNote = string.Format("{0}hr rest satisfied", _commonFunctions.FormatSecondsToHours(_logbookRuleManager.CurrentRule.MinBreakAfterDay));
                }
            }

            return durationNote;
        }

        /// <summary>
        /// Walks back from the entry and collects each earlier rest entry, or each driving entry
        /// whose TAG attribute is not true. The walk stops at the period start, at any other type,
        /// or after a work entry, which is still added if it passes the rest-or-untagged-driving
        /// test. Each collected entry then counts from its own timestamp to the next entry's
        /// timestamp, or to now. Example: rests at 10:00 and 12:00, the entry at 13:00 and now
        /// 15:00 give 7200 + 3600 + 7200 = 18000 seconds.
        /// </summary>
        public double CalculateConsecutiveRestDurationForRestEntry(LogbookEntry entry, IList<LogbookEntry> periodEntries, DateTime now)
        {
            var duration = (double)0;
            var consecutiveEntries = new List<LogbookEntry>();
            var countConsecutiveRestEntries = false;
            var current = entry;
            while (!countConsecutiveRestEntries)
            {
                var previous = _commonFunctions.FindPreviousEntry(periodEntries, current);
                if (previous == null || previous.EventType.IsWork())
                {
                    countConsecutiveRestEntries = true;
                }

                if (previous != null)
                {
                    if (previous.EventType.IsRest() || (previous.EventType == LogbookEventType.Driving && !_commonFunctions.GetAttributeValueAsBool(previous.Attributes, "TAG")))
                    {
                        consecutiveEntries.Add(previous);
                        current = previous;
                    }
                    else
                    {
                        countConsecutiveRestEntries = true;
                    }
                }
            }

            // The entry itself is added last, so its own time to the next entry, or to now, is
            // counted too.
            consecutiveEntries.Add(entry);

            foreach (var e in consecutiveEntries)
            {
                var entryEnd = now;

                var next = _commonFunctions.FindNextEntry(periodEntries, e);
                if (next != null)
                {
					// A next entry with no timestamp gives DateTime's default value as the end of
					// this entry.
					entryEnd = next.EntryTimeStamp.GetValueOrDefault();
                }

                var durationOfEntry = _commonFunctions.GetDurationInSeconds(e.EntryTimeStamp, entryEnd);
                duration = duration + durationOfEntry;
            }

            return duration;
        }
    }
}
