/*
 * Notes editor for a logbook entry wrapper that is handed over through a static slot rather than
 * through intent extras. A caller stores the wrapper with PushModelInEditingContext before the
 * activity is created, and OnActivityCreate pops it into currentEditingContext, which empties the
 * slot. The notes to edit and the associated model both come from that instance field. Adding and
 * deleting a note report success at once with the same note, and closing hides the keyboard and
 * returns Ok only when the base flag isUpdated is set.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Content.PM;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Enums;
using Driver.Core;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Controls;

using Android.Views.InputMethods;

using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Edit Notes", Theme = "@style/eroadinputdialog")]
    public class LogbookEditNotesForManualEntryScreenActivity : AbstractLogbookEditNotesScreenActivity
    {
        /// <summary>
        /// Shared by every instance; a second push before a pop replaces the first wrapper.
        /// </summary>
        private static LogbookEntryWrapper editingContext;

        /// <summary>
        /// Stays null when nothing was pushed, and then GetNotesToEdit returns null.
        /// </summary>
        private LogbookEntryWrapper currentEditingContext;

        /// <summary>
        /// Pushes the in editing context.
        /// </summary>
        public static void PushModelInEditingContext(LogbookEntryWrapper modelWithNotes)
        {
            if (modelWithNotes == null)
            {
                throw new ArgumentNullException("The specified model with notes for editing cannot be null.");
            }
            editingContext = modelWithNotes;
        }

        /// <summary>
        /// Pops the in editing context.
        /// </summary>
        /// <returns>The in editing context.</returns>
        public static LogbookEntryWrapper PopModelInEditingContext()
        {
            // Reading and then clearing hands each pushed wrapper out once; a second pop returns
            // null.
            var modelInEditingContext = editingContext;
            editingContext = null;
            return modelInEditingContext;
        }

        protected override List<LogbookNote> GetNotesToEdit()
        {
            if (currentEditingContext == null)
            {
                return null;
            }
            return currentEditingContext.AssociatedNotes;
        }

        protected override LogbookEntryWrapper GetAssociatedModel()
        {
            return currentEditingContext;
        }

        public override EditNoteTaskResponse OnAddNoteTaskBackground(LogbookNote noteToAdd)
        {
            // No background work is done here: the note comes back unchanged with a success flag.
            return new EditNoteTaskResponse(true, noteToAdd);
        }

        public override EditNoteTaskResponse OnDeleteNoteTaskBackground(LogbookNote noteToDelete)
        {
            return new EditNoteTaskResponse(true, noteToDelete);
        }

        protected override Result OnClose()
        {
            InputMethodManager inputManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
            // Removes focus on edit text & keyboard in device
            var editText = FindViewById<TextView>(Resource.Id.new_note_edit_text);
            // A flags value of 0 hides the keyboard without extra conditions.
            inputManager.HideSoftInputFromWindow(editText.WindowToken, 0);

            if (this.isUpdated)
            {
                return Result.Ok;
            }
            else
            {
                return Result.Canceled;
            }
        }

        protected override void OnActivityCreate(Bundle bundle)
        {
            currentEditingContext = PopModelInEditingContext();
        }
    }
}
