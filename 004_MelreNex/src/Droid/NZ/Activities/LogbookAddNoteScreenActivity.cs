/*
 * Shows a dialog where the driver types a note for one logbook entry and saves it off the UI
 * thread. The activity reads the entry id from its intent and limits input to 200 characters with
 * a live remaining count. On Add it hands a LogbookNote to AddNoteMainTask. That task disables the
 * Add button, saves through the note manager in the background and wraps the outcome in
 * AddNoteTaskResponse. It then re-enables the button and either returns Result.Ok and closes the
 * dialog, or shows a toast and stays open for another try.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.ViewControllers;
using Object = Java.Lang.Object;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Add Note", Theme = "@style/eroadinputdialog", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class LogbookAddNoteScreenActivity : TrackedActivity
    {
        /// <summary>
        /// Intent extra key that callers set to the logbook entry id; if it is absent, entryId is
        /// null and is passed on as the note's LogId.
        /// </summary>
        public const string INTENT_PARAM_ENTRY_ID = "entry_id";

        private string entryId;

        private ILogger _logger;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();

            _logger.LogMessage("Starting Add Note Activity - OnCreate.", LogLevel.Information ,"GARROTODriver.LogbookAddNoteScreen");

            SetContentView(Resource.Layout.AddNote);
            // Keeps the dialog open when the user taps outside it, so it closes through Cancel or
            // a successful save rather than a stray tap.
            SetFinishOnTouchOutside(false);

			var labels = Main.Current.LogbookRulesStrategy.LogbookLabels;
            var addNoteTitle = FindViewById<TextView>(Resource.Id.addNoteTitle);
            addNoteTitle.Text = string.Format("Add {0}", labels.GetNotesText());

            var wordCountTextView = FindViewById<TextView>(Resource.Id.wordCount);
            var noteTextView = FindViewById<TextView>(Resource.Id.noteTextview);
            // The length filter and the counter share this limit, and the counter shows characters
            // left: 13 typed gives 187, and it reaches 0 when the filter stops further input.
            var maxLength = 200;
            wordCountTextView.Text = string.Format("{0}", maxLength);
            noteTextView.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(maxLength) });
            noteTextView.AfterTextChanged += (sender, e) =>
            {
                wordCountTextView.Text = string.Format("{0}", maxLength - noteTextView.Text.Length);
            };

            var cancelButton = FindViewById<Button>(Resource.Id.cancelbutton);
            cancelButton.Click += (sender, e) =>
            {
                SetResult(Result.Canceled, null);
                Finish();
            };

            entryId = Intent.GetStringExtra(INTENT_PARAM_ENTRY_ID);

            var addButton = FindViewById<Button>(Resource.Id.addbutton);
            addButton.Text = string.Format("Add {0}", labels.GetNotesText());
            addButton.Click += (sender, e) =>
            {
                // Whitespace-only input is rejected and the field cleared; otherwise the untrimmed
                // text is what gets saved.
                if (!string.IsNullOrWhiteSpace(noteTextView.Text.Trim()))
                {
                    double latitude = 0.0;
                    double longitude = 0.0;
                    AddNoteMainTask addNoteTask = new AddNoteMainTask(
                        this,
                        addButton,
						new Core.Shared.Models.LogbookNote(entryId, noteTextView.Text, latitude, longitude, LogbookNoteType.Note)
                    );
                    addNoteTask.Execute();
                }
                else
                {
                    noteTextView.Text = string.Empty;
                }
            };
        }
    }

    public class AddNoteMainTask : AsyncTask
    {
        private LogbookAddNoteScreenActivity _activity;
        private LogbookNote _noteToAdd;
        private Button _saveButton;

        public AddNoteMainTask(LogbookAddNoteScreenActivity activity, Button saveButton, LogbookNote noteToAdd)
        {
            _activity = activity;
            _noteToAdd = noteToAdd;
            _saveButton = saveButton;
        }

        /// <summary>
        /// Disabling the button before the background save stops repeat taps from starting a second
        /// save of the same note; OnPostExecute enables it again.
        /// </summary>
        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            _saveButton.Enabled = false;
        }

        /// <summary>
        /// Runs off the UI thread. Any exception from the save becomes a false response instead of
        /// escaping, and on success the id returned by the manager is stored on the note.
        /// </summary>
        protected override Object DoInBackground(params Object[] param)
        {
            try
            {
                var id = Mvx.Resolve<MelreNex.Core.Shared.Managers.Interfaces.ILogbookNoteManager>().SaveLogbookEntryNote(_noteToAdd.LogId, _noteToAdd.Note, _noteToAdd.NoteType);
                _noteToAdd.ID = id;

                return new AddNoteTaskResponse(true);
            }
            catch (Exception)
            {
                return new AddNoteTaskResponse(false);
            }
        }

        /// <summary>
        /// Runs on the UI thread with the object returned by DoInBackground, which in both of its
        /// paths is an AddNoteTaskResponse.
        /// </summary>
        protected override void OnPostExecute(Object param)
        {
            var addNoteTaskResponse = (AddNoteTaskResponse)param;
            _saveButton.Enabled = true;

            if (addNoteTaskResponse.Success)
            {
                _activity.SetResult(Result.Ok, null);
                _activity.Finish();
            }
            else
            {
                Toast.MakeText(_activity, "Failed to add a note.", ToastLength.Long).Show();
            }
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object because the non-generic AsyncTask passes results between its
    /// steps as Java objects.
    /// </summary>
    public class AddNoteTaskResponse : Object
    {
        public AddNoteTaskResponse(bool result)
        {
            Success = result;
        }

        public bool Success { get; set; }
    }
}
