/*
 * Shows a logbook entry's notes as rows that cannot be selected, each with the note text, its
 * local creation time and a delete button. The row's position is stored in its Tag as a Java
 * Integer. The delete handler, wired once at inflation, reads that Tag at click time and passes
 * the note to the hosting EditLogbookEntryActivity's RemoveNote. Automatic odometer notes get a
 * disabled, faded delete button.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Binding.ExtensionMethods;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Enums;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Fragments;
using Main = MelreNex.Droid.NZ.Main;
using Java.Lang;

namespace MelreNex.Droid.NZ.Adapters
{
	public class LogbookNoteListAdapterUs : MvxAdapter
	{
		/// <summary>
		/// Context used to inflate rows; the delete handler also casts it to
		/// EditLogbookEntryActivity, so the adapter must be created with that activity.
		/// </summary>
		private readonly Context _context;
		private readonly ITimeManager _timeManager;

		public LogbookNoteListAdapterUs(Context context) : base(context)
		{
			this._context = context;
			this._timeManager = Mvx.Resolve<ITimeManager>();
		}

		public LogbookNoteListAdapterUs(Context context, IMvxAndroidBindingContext bindingContext)
			: base(context, bindingContext)
		{
			this._context = context;
			this._timeManager = Mvx.Resolve<ITimeManager>();
		}

		protected LogbookNoteListAdapterUs(System.IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
			this._timeManager = Mvx.Resolve<ITimeManager>();
		}

		/// <summary>
		/// Returning false for every position makes rows not clickable, though the buttons inside
		/// them still take clicks.
		/// </summary>
		public override bool IsEnabled(int position)
		{
			return false;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var note = (LogbookNote)GetRawItem(position);
			LayoutInflater inflater = LayoutInflater.From(this._context);
			Button buttonEditEntry = null;

			if (convertView == null)
			{
				convertView = inflater.Inflate(Resource.Layout.day_list_note_entry, parent, false);
				// The int is stored as a Java Integer, which the delete handler reads back with
				// IntValue.
				convertView.Tag = position;

				var noteEntryArea = convertView.FindViewById<RelativeLayout>(Resource.Id.list_item_note_view);

				buttonEditEntry = convertView.FindViewById<Button>(Resource.Id.list_item_text_delete_note);

				// Wired only once per inflated view, so it reads the Tag at click time to find
				// which note the row now shows.
				buttonEditEntry.Click += (sender, e) =>
				{
					if (this._context != null)
					{
						var taggedPosition = (convertView.Tag as Integer);
						var noteToRemove = (LogbookNote)ItemsSource.ElementAt(taggedPosition.IntValue());
						((EditLogbookEntryActivity)(this._context)).RemoveNote(noteToRemove);

					}
				};
			}
			else
			{
				// A recycled view gets its new position here so its existing delete handler
				// removes the right note.
				convertView.Tag = position;
			}

			// No view holder is used, so the button is looked up again on every bind.
			buttonEditEntry = convertView.FindViewById<Button>(Resource.Id.list_item_text_delete_note);

			if (note.NoteType == LogbookNoteType.OdometerAutomatic)
			{
				buttonEditEntry.Enabled = false;
				// Alpha 0.2 greys out the disabled button; other note types restore full opacity
				// because the row may be recycled.
				buttonEditEntry.Alpha = 0.2f;
			}
			else
			{
				buttonEditEntry.Enabled = true;
				buttonEditEntry.Alpha = 1f;
			}

			var noteLabel = convertView.FindViewById<TextView>(Resource.Id.list_item_text_note);

			noteLabel.Text = note.Note;
			// Clears only the strike-through bit, keeping the other paint flags.
			noteLabel.PaintFlags = noteLabel.PaintFlags & ~PaintFlags.StrikeThruText;

			var noteDateLabel = convertView.FindViewById<TextView>(Resource.Id.note_entry_text_timestamp);
			// The stored timestamp is converted to local time by the time manager and then
			// formatted with Main.DATETIME_FORMAT.
			noteDateLabel.Text = _timeManager.ToLocalDateTime(note.CreatedTimeStamp).ToString(Main.DATETIME_FORMAT);
			noteDateLabel.PaintFlags = noteDateLabel.PaintFlags & ~PaintFlags.StrikeThruText;

			return convertView;
		}


		public void deleteNote(LogbookNote note)
		{

		}

	}
}
