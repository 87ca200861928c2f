/*
 * Gives the base edit-notes dialog the notes and the logbook entry for the one entry id passed in
 * the launching intent, and saves or deletes notes through the note manager. OnActivityCreate
 * loads the local notes for that id and finds the matching entry in the driver state's period
 * list, wrapping it with the current time. The base class reads these back through GetNotesToEdit
 * and GetAssociatedModel. The add and delete handlers catch every exception and return a failed
 * response with a null note. OnClose starts an events push only when the base class's isUpdated
 * flag is set.
 */
using Android.App;
using Android.OS;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Converters;
using Driver.Core;
using System;
using System.Collections.Generic;
using Cirrious.CrossCore;
using MelreNex.Droid.NZ.JobScheduler;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Edit Notes", Theme = "@style/eroadinputdialog", WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class LogbookEditNotesScreenActivity : AbstractLogbookEditNotesScreenActivity
    {
        #region Fields

        /// <summary>
        /// Intent extra key under which the caller passes the id of the logbook entry whose notes
        /// are edited.
        /// </summary>
        public const string INTENT_PARAM_ENTRY_ID = "entry_id";

        private List<LogbookNote> notesToEdit = new List<LogbookNote>();
        private ILogger _logger;
        private string entryId;
        private LogbookEntryWrapper associatedModel;

        #endregion

        #region AbstractLogbookEditNotesScreenActivity Implementation

        protected override void OnActivityCreate(Bundle bundle)
        {
            _logger = Mvx.Resolve<ILogger>();

            _logger.LogMessage("Starting Edit Notes Activity - OnCreate.", LogLevel.Verbose, "GARROTODriver.LogbookEditNotesScreen");

            SetContentView(Resource.Layout.DialogEditNotes);
            SetFinishOnTouchOutside(false);

            var logbookNoteManager = Mvx.Resolve<ILogbookNoteManager>();
            var driverManager = Mvx.Resolve<ITimeManager>();

            entryId = Intent.GetStringExtra(INTENT_PARAM_ENTRY_ID);

            // The as cast keeps the result only when it is a List<LogbookNote>; any other
            // collection type leaves notesToEdit null.
            notesToEdit = logbookNoteManager.GetAllLocalLogbookNotesByEntryId(entryId) as List<LogbookNote>;

            var driverStateEvents = Main.Current.DriverState.PeriodEntryList;
            // Find returns null when no period entry has this id, and that null is passed to the
            // converter unchanged.
            var unwrappedAssociatedModel = driverStateEvents.Find(i => i.Id == entryId);
            var wrappedAssociatedModel = LogbookEntryConverter.Convert(unwrappedAssociatedModel, driverManager.CurrentDateTime);

            associatedModel = wrappedAssociatedModel;
        }

        protected override List<LogbookNote> GetNotesToEdit()
        {
            return notesToEdit;
        }

        protected override LogbookEntryWrapper GetAssociatedModel()
        {
            return associatedModel;
        }

        public override EditNoteTaskResponse OnAddNoteTaskBackground(LogbookNote noteToAdd)
        {
            try
            {
                var logbookNoteManager = Mvx.Resolve<ILogbookNoteManager>();

                // Apply changes and save.
                var id = logbookNoteManager.SaveLogbookEntryNote(noteToAdd.LogId, noteToAdd.Note, noteToAdd.NoteType);

                // The note takes the id returned by the save, so the response carries the stored
                // note's id.
                noteToAdd.ID = id;

                return new EditNoteTaskResponse(true, noteToAdd);
            }
            catch (Exception)
            {
                // Any failure in resolving the manager or saving becomes a failed response with no
                // note.
                return new EditNoteTaskResponse(false, null);
            }
        }

        public override EditNoteTaskResponse OnDeleteNoteTaskBackground(LogbookNote noteToDelete)
        {
            try
            {
                var logbookNoteManager = Mvx.Resolve<ILogbookNoteManager>();

                logbookNoteManager.DeleteLogbookNote(noteToDelete);

                return new EditNoteTaskResponse(true, noteToDelete);
            }
            catch (Exception)
            {
                return new EditNoteTaskResponse(false, null);
            }
        }

        protected override Result OnClose()
        {
            // The events push job is scheduled only when notes changed, and the result code
            // follows the same flag: Ok when updated, Canceled otherwise.
            if (isUpdated)
            {
                EventsPushJobSchduler.RunJob(this);
            }
            if (isUpdated == false)
                return Result.Canceled;

            return Result.Ok;
        }

        #endregion
    }
}
