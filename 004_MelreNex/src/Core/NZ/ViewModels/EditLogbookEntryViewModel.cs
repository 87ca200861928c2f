/*
 * Backs the screen that edits one logbook entry of a day or adds a new one. Init loads the entry
 * behind the day-list row, copies its fields into the backing fields and sets the allowed time
 * range. Each setter then raises notices for its own value and for the values derived from it.
 * Added and removed remarks are only queued. SubmitCommand either writes the queues through the
 * note manager or wraps every change in a PendingEntryUpdate and publishes it on the messenger.
 * CancelCommand empties the queues and runs Init again, so Init has to run before the commands are
 * used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Core.Shared.ViewModels.Model;

namespace MelreNex.Core.NZ.ViewModels
{
    /// <summary>
    /// Edits one logbook entry of a day, or adds one. Remarks are saved on submit; a changed time,
    /// type, location or odometer goes to the day view as a pending update.
    /// </summary>
    public class EditLogbookEntryViewModel : MvxViewModel
    {
        /// <summary>
        /// Shown as the limit in WordCountText; for example, five typed characters read "5/250".
        /// </summary>
        public const int MaxNoteCharacters = 250;

        private readonly IMvxMessenger _mvxMessenger;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ILogbookNoteManager _logbookNoteManager;
        private readonly ITimeManager _timeManager;
        private readonly ICommonFunctions _commonFunctions;

        /// <summary>
        /// The day-list row being edited; Init, CancelCommand and PublishPendingUpdate all read it.
        /// </summary>
        private LogbookDayListViewItem _item;
        /// <summary>
        /// Null means a new entry is being added; IsAddingNewEntry, HasEntryChanged and
        /// SubmitCommand choose their path on this.
        /// </summary>
        private LogbookEntry _entry;
        /// <summary>
        /// Remarks typed in this session and not yet saved; SubmitCommand writes them or hands over
        /// a copy, then clears the list.
        /// </summary>
        private readonly List<LogbookNote> _notesToAdd = new List<LogbookNote>();
        /// <summary>
        /// Saved remarks the user removed; they are deleted only on submit.
        /// </summary>
        private readonly List<LogbookNote> _notesToRemove = new List<LogbookNote>();
        private LogbookEventType _selectedEventType = LogbookEventType.Work;
        private DateTime _time;
        private string _locationText;
        private double? _startOdometer;
        private double? _endOdometer;
        private string _editNoteText;
        /// <summary>
        /// The list the view shows: the saved notes with the queued additions added and the
        /// removals taken out.
        /// </summary>
        private List<LogbookNote> _entryNotes = new List<LogbookNote>();

        public EditLogbookEntryViewModel(IMvxMessenger mvxMessenger, ILogbookEntryManager logbookEntryManager, ILogbookNoteManager logbookNoteManager,
            ITimeManager timeManager, ICommonFunctions commonFunctions)
        {
            _mvxMessenger = mvxMessenger;
            _logbookEntryManager = logbookEntryManager;
            _logbookNoteManager = logbookNoteManager;
            _timeManager = timeManager;
            _commonFunctions = commonFunctions;
        }

        public void Init(LogbookDayListViewItem item)
        {
            _item = item;
            // A row with no ModelId is an add, so _entry stays null.
            _entry = item.ModelId != null ? _logbookEntryManager.GetLogbookEntry(item.ModelId) : null;
            var day = item.DayDateTimeLocal.Date;
            LowerLimit = day;
            // The later limit is the earlier of the day's last minute and now; for example,
            // editing today at 14:05 gives 14:05, and a past day gives 23:59 of that day.
            UpperLimit = new[] { day.AddDays(1).AddMinutes(-1), _timeManager.CurrentDateTimeLocal }.Min();
            if (_entry != null)
            {
                _selectedEventType = _entry.EventType;
                // If the conversion gives null, the time becomes DateTime.MinValue.
                _time = _timeManager.ToLocalDateTime(_entry.EntryTimeStamp).GetValueOrDefault();
                _locationText = _entry.Address;
                _startOdometer = _entry.Odo;
                // The end reading comes from the row's model, not from the entry itself.
                _endOdometer = item.Model?.OdoReadingEnd;
                _entryNotes = _logbookNoteManager.GetNotesForLogbookEntry(_entry, null, false);
            }
            else
            {
                // A new entry starts at the upper limit, which is now or the end of the day.
                _time = UpperLimit;
            }
            Initialised = true;
        }

        public int MaxNoteLength => MaxNoteCharacters;
        public bool Initialised { get; private set; }
        public DateTime LowerLimit { get; private set; }
        public DateTime UpperLimit { get; private set; }
        public bool IsAddingNewEntry => _entry == null;
        public bool IsEditModeActive => _item?.IsEditModeActive ?? false;
        public bool IsDriveEvent => SelectedEventType == LogbookEventType.Drive;
        public bool ShouldShowEntryDuration => !IsAddingNewEntry;
        public string Title => IsAddingNewEntry ? "Add entry" : LabelUtil.GetEventTypeLabel(SelectedEventType);
        public string PreviousEntryTitleLabel => IsAddingNewEntry ? string.Empty : LabelUtil.GetEventTypeLabel(_entry.EventType);
        public string AssociatedEntryTitleLabel => LabelUtil.GetEventTypeLabel(SelectedEventType);
        /// <summary>
        /// Zero while adding, because there is no entry time to measure from.
        /// </summary>
        public double PreviousEntryDuration => Duration(_entry?.EntryTimeStamp);
        public double AssociatedEntryDuration => Duration(_timeManager.ToUniversalTime(Time));
        public List<LogbookEventType> EntryTypeOptions => new List<LogbookEventType> { LogbookEventType.Work, LogbookEventType.Drive, LogbookEventType.Rest };
        public List<LogbookNote> EntryNotes => _entryNotes;
        public bool HasNotesToEdit => _entryNotes.Count > 0;
        /// <summary>
        /// Counts characters, not words.
        /// </summary>
        public string WordCountText => $"{(EditNoteText ?? string.Empty).Length}/{MaxNoteLength}";
        public string EditNoteTextHint => "Add a remark";
        public string RemarksValidationErrorMessage { get; private set; }
        /// <summary>
        /// Only new entries must have a location; edits may leave it blank.
        /// </summary>
        public string LocationError => IsAddingNewEntry && string.IsNullOrWhiteSpace(LocationText) ? "Enter a location" : null;
        /// <summary>
        /// A null reading compares false, so an empty odometer raises no error.
        /// </summary>
        public string StartOdoValidationErrorMessage => IsDriveEvent && StartOdometer < 0 ? "Enter a valid odometer reading" : null;
        /// <summary>
        /// If either reading is null the comparison is false and no error is shown.
        /// </summary>
        public string EndOdoValidationErrorMessage => IsDriveEvent && EndOdometer < StartOdometer ? "The end reading is below the start reading" : null;

        public bool HasEntryBeenModified => _notesToAdd.Count > 0 || _notesToRemove.Count > 0 || HasEntryChanged;

        /// <summary>
        /// Always true while adding. For an existing entry it compares each editable field with the
        /// stored entry and the row's end odometer.
        /// </summary>
        private bool HasEntryChanged => _entry == null
            || _entry.EventType != SelectedEventType || _timeManager.ToLocalDateTime(_entry.EntryTimeStamp) != Time
            || _entry.Address != LocationText || _entry.Odo != StartOdometer || _item.Model?.OdoReadingEnd != EndOdometer;

        public LogbookEventType SelectedEventType
        {
            get { return _selectedEventType; }
            set { _selectedEventType = value; Changed(nameof(SelectedEventType), nameof(IsDriveEvent), nameof(AssociatedEntryTitleLabel), nameof(Title)); }
        }

        public DateTime Time
        {
            get { return _time; }
            set { _time = value; Changed(nameof(Time), nameof(AssociatedEntryDuration)); }
        }

        public string LocationText
        {
            get { return _locationText; }
            set { _locationText = value; Changed(nameof(LocationText), nameof(LocationError)); }
        }

        public double? StartOdometer
        {
            get { return _startOdometer; }
            // Also refreshes the end-reading error, because that check compares against the start
            // reading.
            set { _startOdometer = value; Changed(nameof(StartOdometer), nameof(StartOdoValidationErrorMessage), nameof(EndOdoValidationErrorMessage)); }
        }

        public double? EndOdometer
        {
            get { return _endOdometer; }
            set { _endOdometer = value; Changed(nameof(EndOdometer), nameof(EndOdoValidationErrorMessage)); }
        }

        public string EditNoteText
        {
            get { return _editNoteText; }
            set { _editNoteText = value; Changed(nameof(EditNoteText), nameof(WordCountText)); }
        }

        /// <summary>
        /// The typed remark joins the entry's notes; it is saved on submit.
        /// </summary>
        public IMvxCommand SaveNoteCommand => new MvxCommand(() =>
        {
            if (string.IsNullOrWhiteSpace(EditNoteText))
            {
                RemarksValidationErrorMessage = "Enter a remark";
                Changed(nameof(RemarksValidationErrorMessage));
                return;
            }

            // A new entry gives a null entry id here; the note is marked pending until it is
            // saved.
            var note = new LogbookNote(_entry?.Id, EditNoteText.Trim()) { CreatedTimeStamp = _timeManager.CurrentDateTime, IsPending = true };
            _notesToAdd.Add(note);
            // The queued note is kept both here for display and in _notesToAdd for saving.
            _entryNotes = _entryNotes.Concat(new[] { note }).ToList();
            RemarksValidationErrorMessage = null;
            EditNoteText = string.Empty;
            Changed(nameof(EntryNotes), nameof(HasNotesToEdit), nameof(RemarksValidationErrorMessage), nameof(HasEntryBeenModified));
        });

        public void RemoveNote(LogbookNote note)
        {
            // Removing a remark that was only queued just takes it out of the queue; a saved
            // remark is queued for deletion instead.
            if (!_notesToAdd.Remove(note))
            {
                _notesToRemove.Add(note);
            }
            _entryNotes = _entryNotes.Where(i => i != note).ToList();
            Changed(nameof(EntryNotes), nameof(HasNotesToEdit), nameof(HasEntryBeenModified));
        }

        public IMvxCommand CancelCommand => new MvxCommand(() =>
        {
            _notesToAdd.Clear();
            _notesToRemove.Clear();
            if (_item != null)
            {
                // Reloads the entry, which puts every field back to its stored value.
                Init(_item);
            }
            // Init sets backing fields without raising notices, so every binding is refreshed
            // here.
            RaiseAllPropertiesChanged();
        });

        public IMvxCommand SubmitCommand => new MvxCommand(() =>
        {
            // Does nothing when nothing changed or any location or odometer error is showing.
            if (!HasEntryBeenModified || LocationError != null || StartOdoValidationErrorMessage != null || EndOdoValidationErrorMessage != null)
            {
                return;
            }

            // Only the notes are saved when the entry's fields are unchanged or the row is in
            // RemarkAdjust mode; in that mode any field edits are dropped.
            if (_entry != null && (!HasEntryChanged || _item.ManualEntryMode == ManualEntryMode.RemarkAdjust))
            {
                _logbookNoteManager.SaveNewEntryNotes(_entry.Id, _notesToAdd);
                _logbookNoteManager.DeleteLogbookNotes(_notesToRemove);
            }
            else
            {
                PublishPendingUpdate();
            }

            // Both paths empty the queues, so HasEntryBeenModified then depends only on
            // HasEntryChanged.
            _notesToAdd.Clear();
            _notesToRemove.Clear();
            Changed(nameof(HasEntryBeenModified));
        });

        public void Destroy()
        {
            _notesToAdd.Clear();
            _notesToRemove.Clear();
        }

        private void PublishPendingUpdate()
        {
            var now = _timeManager.CurrentDateTime;
            // An edit clones the stored entry with the current time; an add starts a manual entry
            // stamped now.
            var newEntry = _entry != null ? _commonFunctions.CloneLogbookEntry(_entry, now) : new LogbookEntry { EntryType = LogbookEntryType.Manual, TimeStamp = now };
            newEntry.EventType = SelectedEventType;
            // Time is held in local time and is stored as universal time.
            newEntry.EntryTimeStamp = _timeManager.ToUniversalTime(Time);
            newEntry.Address = LocationText;
            newEntry.Odo = StartOdometer;
            var revisionType = _entry == null ? RevisionType.Add : RevisionType.Edit;
            // The note queues are copied with ToList, so clearing them after submit does not empty
            // the update.
            var update = new PendingEntryUpdate(_entry, newEntry, _item.ManualEntryMode, revisionType)
            {
                StartOdo = StartOdometer,
                EndOdo = EndOdometer,
                OriginalEndOdo = _item.Model?.OdoReadingEnd,
                Location = LocationText,
                EntryDateTime = newEntry.EntryTimeStamp.GetValueOrDefault(),
                LogbookEventType = SelectedEventType,
                CreatedDateTime = now,
                NotesToAdd = _notesToAdd.ToList(),
                NotesToRemove = _notesToRemove.ToList()
            };

            _mvxMessenger.Publish(new PendingEditedEntryMessage(this)
            {
                PendingEntryUpdate = update,
                ManualEntryMode = _item.ManualEntryMode,
                RevisionType = revisionType,
                IsUpdateToExistingPendingUpdate = _item.Model?.IsPendingEntry ?? false
            });
        }

        private double Duration(DateTime? start)
        {
            // Measured up to the row model's end time, or to now if there is none. The result is
            // in seconds and never below zero; for example, a start of 10:00 and an end of 11:30
            // give 5400.
            var end = _item?.Model?.EndTime ?? _timeManager.CurrentDateTime;
            return start.HasValue ? Math.Max(0, (end - start.Value).TotalSeconds) : 0;
        }

        /// <summary>
        /// Raises one notice for each name, in the order given.
        /// </summary>
        private void Changed(params string[] properties)
        {
            foreach (var property in properties)
            {
                RaisePropertyChanged(property);
            }
        }
    }
}
