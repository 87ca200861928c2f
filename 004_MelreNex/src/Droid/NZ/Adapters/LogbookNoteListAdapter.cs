/*
 * Adapts the notes list handed in by the edit notes screen. The adapter holds that list and
 * changes it in place through AddNote and deleteNote, notifying the ListView after each change.
 * Each row's Delete button starts a DeleteNoteTask with the screen, this adapter, the row and the
 * note.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.Activities;

namespace MelreNex.Droid.NZ.Adapters
{
    /// <summary>
    /// The notes of the edit notes screen, one row each (text, time, delete button). Delete runs
    /// the screen's DeleteNoteTask, which removes the row through deleteNote once it is gone.
    /// Automatic odometer notes cannot be deleted.
    /// </summary>
    public class LogbookNoteListAdapter : BaseAdapter<LogbookNote>
    {
        private readonly AbstractLogbookEditNotesScreenActivity _activity;
        private readonly List<LogbookNote> _notes;
        private readonly ITimeManager _timeManager;

        public LogbookNoteListAdapter(AbstractLogbookEditNotesScreenActivity activity, List<LogbookNote> notes)
        {
            _activity = activity;
            // A null list becomes an empty one, so Count is 0 rather than failing.
            _notes = notes ?? new List<LogbookNote>();
            _timeManager = Mvx.Resolve<ITimeManager>();
        }

        public override int Count => _notes.Count;

        public override LogbookNote this[int position] => _notes[position];

        /// <summary>
        /// Rows are read through the typed indexer; this GetItem gives no Java object.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // Ids are positions, so after a delete the later rows take new ids.
            return position;
        }

        public void AddNote(LogbookNote note)
        {
            _notes.Add(note);
            NotifyDataSetChanged();
        }

        public void deleteNote(LogbookNote note)
        {
            // Removes the first note equal to the given one. A note not in the list leaves it
            // unchanged, though the view is still notified.
            _notes.Remove(note);
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var note = _notes[position];
            // A new row is built on every call and convertView is not reused, so each click
            // handler captures its own note and row.
            var row = new LinearLayout(_activity);
            var noteText = new TextView(_activity) { Id = Resource.Id.tvNoteText, Text = note.Note };
            var noteTime = new TextView(_activity) { Id = Resource.Id.tvNoteTime, Text = _timeManager.ToLocalDateTime(note.CreatedTimeStamp).ToString() };
            var deleteButton = new Button(_activity) { Id = Resource.Id.list_item_text_delete_note, Text = "Delete" };
            // Automatic odometer notes show a disabled Delete button.
            deleteButton.Enabled = note.NoteType != LogbookNoteType.OdometerAutomatic;
            deleteButton.Click += (sender, e) => new DeleteNoteTask(_activity, this, row, note).Execute();
            row.AddView(noteText);
            row.AddView(noteTime);
            row.AddView(deleteButton);
            return row;
        }
    }
}
