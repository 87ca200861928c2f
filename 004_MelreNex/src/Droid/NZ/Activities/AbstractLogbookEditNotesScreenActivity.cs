/*
 * Builds an editing screen for the notes attached to one logbook entry, together with the
 * background tasks and the touch and animation listeners it uses. OnCreate asks the subclass for
 * the visible notes and the anchor entry, and binds the notes to a list adapter. It limits new
 * note text to 200 characters with a live remaining count and titles the screen from the entry's
 * type and times. Adding goes through AddNoteTask, whose background step calls
 * OnAddNoteTaskBackground and whose result updates the adapter on the UI thread. DeleteNoteTask
 * does the same for deletion and removes the row only after a slide-out animation ends. Either
 * success sets isUpdated.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Cirrious.CrossCore;
using Driver.Core;
using System.Collections.Generic;
using Android.Content;
using MelreNex.Droid.NZ.Adapters;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Enums;
using Android.Views.InputMethods;
using Android.Text;
using MelreNex.Droid.NZ.ViewControllers;
using MelreNex.Droid.NZ.Listeners;

namespace MelreNex.Droid.NZ.Activities
{
    public abstract class AbstractLogbookEditNotesScreenActivity : TrackedActivity
    {
        /// <summary>
        /// When this extra is true, added notes get type System instead of Driver.
        /// </summary>
        public const string INTENT_PARAM_SYSTEM_NOTES_ONLY = "system_notes_only";

        ILogger _logger;
        /// <summary>
        /// Set to true by AddNoteTask and DeleteNoteTask after any successful change; it is public
        /// so those tasks can write it.
        /// </summary>
        public bool isUpdated = false;

        ListView noteListView;
        LogbookNoteListAdapter noteListAdapter;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();

            // Runs before any view setup, so subclass state is ready for GetNotesToEdit and
            // GetAssociatedModel below.
            OnActivityCreate(bundle);

            _logger.LogMessage("Starting Edit Notes Activity - OnCreate.", LogLevel.Minimal, "GARROTODriver.LogbookEditNotesScreen");

            SetContentView(Resource.Layout.LogbookNoteEdit);

            // Outside touches do not close the screen, so only the Close button finishes it with a
            // result.
            this.SetFinishOnTouchOutside(false);

            List<LogbookNote> workingNotes = GetNotesToEdit();

            noteListView = FindViewById<ListView>(Resource.Id.lvEditNotesList);
            noteListAdapter = new LogbookNoteListAdapter(this, workingNotes);
            noteListView.Adapter = noteListAdapter;

            ScrollView screenScrollView = FindViewById<ScrollView>(Resource.Id.scvEditNoteScreen);
            // The two listeners split scrolling. A touch on the list asks its parent to stop
            // intercepting, so the list scrolls itself. A touch on the outer scroll view releases
            // that request again.
            screenScrollView.SetOnTouchListener(new MainScrollTouchListener(screenScrollView, noteListView));
            noteListView.SetOnTouchListener(new ChildScrollingViewTouchListener());

            TextView txtWordCount = FindViewById<TextView>(Resource.Id.txtWordCount);
            TextView etNote = FindViewById<TextView>(Resource.Id.etNote);

            // Cap on note length: the filter enforces it and the counter shows what remains, e.g.
            // 37 characters typed shows 163.
            int maxLength = 200;
            txtWordCount.Text = string.Format("{0}", maxLength);
            etNote.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(maxLength) });
            etNote.SetOnKeyListener(new InputTextKeyListener());

            etNote.AfterTextChanged += (object sender, AfterTextChangedEventArgs e) =>
            {
                txtWordCount.Text = string.Format("{0}", (maxLength - etNote.Text.Length));
            };

            LogbookLabels labels = Main.Current.LogbookRulesStrategy.LogbookLabels;
            FindViewById<TextView>(Resource.Id.txtCurrentNoteTitle).Text = labels.GetNotesText();

            var buttonAdd = FindViewById<Button>(Resource.Id.btnEditNotesSave);
            buttonAdd.Text = string.Format("Add {0}", labels.GetNotesText());

            buttonAdd.Click += (object sender, System.EventArgs e) =>
            {
                // Notes made only of spaces are not added, yet the field is still cleared and the
                // keyboard hidden. An anchor entry is required because the new note carries its
                // ID.
                if (!string.IsNullOrWhiteSpace(etNote.Text.Trim()) && GetAssociatedModel() != null)
                {
                    var systemNotesOnly = Intent.GetBooleanExtra(INTENT_PARAM_SYSTEM_NOTES_ONLY, false);
                    var noteToAdd = new LogbookNote(GetAssociatedModel().ID, etNote.Text, 0.00, 0.00, systemNotesOnly ? LogbookNoteType.System : LogbookNoteType.Driver);

                    // The task disables the add button until the background step finishes.
                    new AddNoteTask(this, noteListAdapter, buttonAdd, noteToAdd).Execute();
                }

                etNote.Text = string.Empty;

                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(etNote.WindowToken, 0);
            };

            var closeButton = FindViewById<Button>(Resource.Id.btnEditNotesClose);
            closeButton.Click += (object sender, System.EventArgs e) =>
            {
                // The subclass chooses the result code returned to the caller.
                SetResult(OnClose());
                Finish();
            };

            // The title is set only when an anchor entry exists; otherwise the layout's default
            // text stays.
            var note = GetAssociatedModel();
            if (note != null)
            {
                var eventTypeText = labels.GetEventTypeLabel(note.EventType);

                string times = string.Empty;
                // Work and rest entries show a start-to-end range and other events show only the
                // start. StartTime must have a value, and EndTime too for ranges, or .Value
                // throws.
                if (note.EventType.IsWork() || note.EventType.IsRest())
                {
                    times = " (" + note.StartTime.Value.ToString(Main.TIME_FORMAT) + " - " + note.EndTime.Value.ToString(Main.TIME_FORMAT) + ")";
                }
                else
                {
                    times = " (" + note.StartTime.Value.ToString(Main.TIME_FORMAT) + ")";
                }

                string manualString = (note.EntryType == LogbookEntryType.Manual) ? "Manual / " : "";
                string notesText = labels.GetNotesText();

                // The title holds the notes label, an optional "Manual / " marker, the event label
                // and the times; violations use a fixed title without the marker and times.
                if (note.EventType == LogbookEventType.Violation)
                {
                    FindViewById<TextView>(Resource.Id.tvNoteScreenTitle).Text = string.Format("Edit {0} - Violation", notesText);
                }

                else
                {
                    FindViewById<TextView>(Resource.Id.tvNoteScreenTitle).Text = string.Format("Edit {0} - {1}{2}{3}", notesText, manualString, eventTypeText, times);
                }
            }
        }

        //This list is the visible notes
        protected abstract List<LogbookNote> GetNotesToEdit();
        // This is the anchor
        protected abstract LogbookEntryWrapper GetAssociatedModel();


        //This operation performs a background task of preparing the note to be added.
        public abstract EditNoteTaskResponse OnAddNoteTaskBackground(LogbookNote noteToAdd);

        //This operation performs a background task of preparing the note to be deleted.
        public abstract EditNoteTaskResponse OnDeleteNoteTaskBackground(LogbookNote noteToDelete);

        /// <summary>
        /// Supplies the result passed to SetResult when Close is pressed.
        /// </summary>
        protected abstract Result OnClose();

        //Each subclass must initialize their own way
        protected abstract void OnActivityCreate(Bundle bundle);
    }

    /// <summary>
    /// Runs the subclass's deletion off the UI thread. On success it strikes through the row's
    /// text, slides the row out and removes the note from the adapter when the animation ends. On
    /// failure it shows a toast.
    /// </summary>
    public class DeleteNoteTask : AsyncTask
    {
        LogbookNoteListAdapter adapter;
        AbstractLogbookEditNotesScreenActivity activity;
        LogbookNote noteToDelete;

        /// <summary>
        /// This row view is animated, so it must be the row that shows noteToDelete.
        /// </summary>
        View rowToDelete;

        public DeleteNoteTask(AbstractLogbookEditNotesScreenActivity activity, LogbookNoteListAdapter adapter, View rowToDelete, LogbookNote noteToDelete)
        {
            this.adapter = adapter;
            this.activity = activity;
            this.noteToDelete = noteToDelete;
            this.rowToDelete = rowToDelete;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            // Runs on a worker thread, so OnDeleteNoteTaskBackground must not touch views.
            return activity.OnDeleteNoteTaskBackground(noteToDelete);
        }

        protected override void OnPostExecute(Java.Lang.Object param)
        {
            // Both background methods must return a non-null EditNoteTaskResponse, or this cast
            // and the Success check fail.
            var response = (EditNoteTaskResponse)param;

            if (response.Success)
            {
                // The adapter later removes the note returned in the response, not the note passed
                // to the task.
                var listener = new DeleteNoteAnimationListener(adapter, response.NoteEntity);

                activity.isUpdated = true;

                TextView txtNoteNameView = (TextView)rowToDelete.FindViewById(Resource.Id.tvNoteText);
                txtNoteNameView.PaintFlags |= Android.Graphics.PaintFlags.StrikeThruText;
                TextView txtNoteTimeView = (TextView)rowToDelete.FindViewById(Resource.Id.tvNoteTime);
                txtNoteTimeView.PaintFlags = txtNoteNameView.PaintFlags | Android.Graphics.PaintFlags.StrikeThruText;

                // The row stays visible while it slides out, because the adapter drops it only in
                // OnAnimationEnd.
                Animation deleteAnimation = AnimationUtils.LoadAnimation(activity, Resource.Animation.slide_out_right_delete);
                deleteAnimation.SetAnimationListener(listener);
                rowToDelete.StartAnimation(deleteAnimation);
            }
            else
            {
                Toast.MakeText(activity, "Failed to delete the note.", ToastLength.Long).Show();
            }
        }
    }

    /// <summary>
    /// Disables the save button before work starts and runs the subclass's add on a worker thread.
    /// It re-enables the button whatever the outcome and adds the returned note to the list on
    /// success.
    /// </summary>
    public class AddNoteTask : AsyncTask
    {
        LogbookNoteListAdapter adapter;
        AbstractLogbookEditNotesScreenActivity activity;
        LogbookNote noteToAdd;
        Button saveButton;

        public AddNoteTask(AbstractLogbookEditNotesScreenActivity activity, LogbookNoteListAdapter adapter, Button saveButton, LogbookNote noteToAdd)
        {
            this.adapter = adapter;
            this.activity = activity;
            this.noteToAdd = noteToAdd;
            this.saveButton = saveButton;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            // Keeps a second click from starting another add while one is still running.
            this.saveButton.Enabled = false;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            return activity.OnAddNoteTaskBackground(noteToAdd);
        }

        protected override void OnPostExecute(Java.Lang.Object param)
        {
            var response = (EditNoteTaskResponse)param;
            this.saveButton.Enabled = true;

            if (response.Success)
            {
                // The note from the response is added, so any values the subclass set on it are
                // the ones shown.
                adapter.AddNote(response.NoteEntity);
                activity.isUpdated = true;
            }
            else
            {
                Toast.MakeText(activity, "Failed to add a note.", ToastLength.Long).Show();
            }
        }

    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can pass through the AsyncTask's Java object result.
    /// </summary>
    public class EditNoteTaskResponse : Java.Lang.Object
    {
        public EditNoteTaskResponse(bool result, LogbookNote note)
        {
            Success = result;
            NoteEntity = note;
        }

        public bool Success
        {
            get;
            set;
        }

        public LogbookNote NoteEntity
        {
            get;
            set;
        }
    }

    class DeleteNoteAnimationListener : Java.Lang.Object, Android.Views.Animations.Animation.IAnimationListener
    {
        LogbookNote item;
        LogbookNoteListAdapter adapter;
        public DeleteNoteAnimationListener(LogbookNoteListAdapter adapter, LogbookNote item)
        {
            this.item = item;
            this.adapter = adapter;
        }

        public void OnAnimationEnd(Animation animation)
        {
            // Called on the UI thread once the slide-out finishes, which is when the row leaves
            // the list.
            adapter.deleteNote(item);
        }

        public void OnAnimationRepeat(Animation animation)
        {
        }

        public void OnAnimationStart(Animation animation)
        {
        }
    }

    class MainScrollTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        ScrollView scrollingParent;
        View scrollingChildView;

        public MainScrollTouchListener(ScrollView parent, View childScrollingView)
        {
            scrollingParent = parent;
            scrollingChildView = childScrollingView;
        }

        bool View.IOnTouchListener.OnTouch(View v, MotionEvent e)
        {
            // Clears the disallow request that ChildScrollingViewTouchListener set on the list's
            // parent, so the outer view can scroll again. Returning false lets the event continue
            // to normal handling.
            scrollingChildView.Parent.RequestDisallowInterceptTouchEvent(false);

            return false;
        }
    }

    class ChildScrollingViewTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        bool View.IOnTouchListener.OnTouch(View v, MotionEvent e)
        {
            // Stops ancestors from taking over the gesture so the list keeps the drag. Returning
            // false still lets the list handle the touch itself.
            v.Parent.RequestDisallowInterceptTouchEvent(true);
            return false;
        }
    }
}
