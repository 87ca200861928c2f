/*
 * Declares access to logbook notes held on the device: lookups by id, entry id or date range,
 * counts, saves and deletes, plus two helpers that derive rest-duration text and length. Saves
 * return int ids, one per note saved by the list overload's signature.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface ILogbookNoteManager
    {
        IList<LogbookNote> GetAllLocalLogbookNotes();
        int SaveNewEntryNote(LogbookEntry associatedModel, string note);
        LogbookEntryAdditionalDetails UpdateAdditionalDetailsForEvent(LogbookEntry currentEntry, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails);
        int SaveNewEntryNote(string entryId, string note);
        void DeleteLogbookNotes(List<LogbookNote> notes);
        /// <summary>
        /// Notification on success is on unless notifyOnSuccess is passed as false.
        /// </summary>
        List<int> SaveNewEntryNotes(string entryId, List<LogbookNote> notes, bool notifyOnSuccess = true);
        IList<LogbookNote> GetLocalLogbookNotesByDateRange(DateTime startDate, DateTime endDate);
        /// <summary>
        /// periodEntries defaults to null and dynamic notes are added unless isAddDynamicNotes is
        /// false; the method below has the same periodEntries default.
        /// </summary>
        List<LogbookNote> GetNotesForLogbookEntry(LogbookEntry entry, IList<LogbookEntry> periodEntries = default(IList<LogbookEntry>), bool isAddDynamicNotes = true);
        List<LogbookNote> GetDynamicNotesForLogbookEntry(LogbookEntry entry, IList<LogbookEntry> periodEntries = default(IList<LogbookEntry>));
        IList<LogbookNote> GetAllLocalLogbookNotesByEntryId(string entryId);
        LogbookNote GetLocalLogbookNote(int id);
        int CountLogbookNotes();
        int CountLogbookNotesByEntryId(string entryId);
        void DeleteLogbookNote(LogbookNote note);
        int SaveLogbookEntryNote(string entryId, string note, LogbookNoteType noteType);
        int SaveLogbookEntryNote(LogbookNote note);
        /// <summary>
        /// Six flags shape the returned text alongside the duration.
        /// </summary>
        string GetRestDurationNote(double duration, bool isSuppressedByRest, bool isFollowedByWork, bool newPeriod, bool newDay, bool isEquivalence);
        /// <summary>
        /// Takes a caller-supplied now instead of a clock, so results can be reproduced for a given
        /// time.
        /// </summary>
        double CalculateConsecutiveRestDurationForRestEntry(LogbookEntry entry, IList<LogbookEntry> periodEntries, DateTime now);
    }
}
