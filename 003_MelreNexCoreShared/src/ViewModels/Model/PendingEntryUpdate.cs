/*
 * Carries one proposed change to a logbook entry: the original and new entries, odometer readings,
 * location, time, event type, and notes to add or remove. Both constructors mark the type Manual
 * and stamp CreatedDateTime from the ITimeManager resolved through Mvx. That manager must
 * therefore be registered in the container before either constructor runs.
 */
namespace MelreNex.Core.Shared.ViewModels.Model
{
    using System;
    using System.Collections.Generic;
    using Cirrious.CrossCore;
    using Enums;
    using Managers.Interfaces;
    using Models;

    public class PendingEntryUpdate
    {
        public double? StartOdo { get; set; }

        public double? EndOdo { get; set; }

        public double? OriginalEndOdo { get; set; }

        public string Location { get; set; }

        public DateTime EntryDateTime { get; set; }

        public LogbookEventType LogbookEventType { get; set; }

        public DateTime CreatedDateTime { get; set; }

        private List<LogbookNote> _notes;

        public List<LogbookNote> Notes
        {
            // The three note lists are created on first read. A getter never returns null, even
            // after null is assigned, because the next read creates a fresh empty list.
            get => _notes ?? (_notes = new List<LogbookNote>());
            set => _notes = value;
        }

        /// <summary>
        /// Null when OriginalEntry is null, otherwise that entry's Id.
        /// </summary>
        public string OriginalEntryId => OriginalEntry?.Id;

        private List<LogbookNote> _notesToAdd;
        public List<LogbookNote> NotesToAdd
        {
            get
            {
                if (_notesToAdd == null)
                    _notesToAdd = new List<LogbookNote>();

                return _notesToAdd;
            }
            set => _notesToAdd = value;
        }

        private List<LogbookNote> _notesToRemove;
        public List<LogbookNote> NotesToRemove
        {
            get
            {
                if (_notesToRemove == null)
                    _notesToRemove = new List<LogbookNote>();

                return _notesToRemove;
            }
            set => _notesToRemove = value;
        }

        public LogbookEntry OriginalEntry { get; set; }

        public LogbookEntry NewEntry { get; set; }

        public ManualEntryMode ManualEntryMode { get; set; }

        public RevisionType RevisionType { get; set; }

        public LogbookEntryType LogbookEntryType { get; set; }

        public PendingEntryUpdate(LogbookEntry existingEntry, LogbookEntry newEntry, ManualEntryMode manualEntryMode, RevisionType revisionType)
        {
            // These replace the add and remove lists outright. The parameterless constructor
            // leaves them unset until their first read.
            NotesToAdd = new List<LogbookNote>();
            NotesToRemove = new List<LogbookNote>();
            OriginalEntry = existingEntry;
            ManualEntryMode = manualEntryMode;
            NewEntry = newEntry;
            RevisionType = revisionType;
            LogbookEntryType = LogbookEntryType.Manual;
            CreatedDateTime = Mvx.Resolve<ITimeManager>().CurrentDateTime;
        }

        public PendingEntryUpdate()
        {
            // Entries, modes and revision type stay at their defaults here and are set later
            // through the properties.
            LogbookEntryType = LogbookEntryType.Manual;
            CreatedDateTime = Mvx.Resolve<ITimeManager>().CurrentDateTime;
        }
    }
}
