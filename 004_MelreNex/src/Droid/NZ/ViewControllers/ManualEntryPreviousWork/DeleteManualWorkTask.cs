/*
 * Runs the activity's delete-previous-work step through Android's AsyncTask. The pre-execute and
 * post-execute hooks run on the UI thread and are the same ones the add task uses.
 * OnDeleteManualWorkBackground runs on a worker thread and returns a
 * ValidationAndProcessingContext.
 */
using Android.OS;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Activities;

namespace MelreNex.Droid.NZ.ViewControllers.ManualEntryPreviousWork
{
    public class DeleteManualWorkTask : AsyncTask
    {
        /// <summary>
        /// Passed unchanged to OnDeleteManualWorkBackground to pick the entry to remove.
        /// </summary>
        private short entryToDelete;
        private LogbookManualEntryPreviousWorkActivity context;

        public DeleteManualWorkTask(LogbookManualEntryPreviousWorkActivity context, short entryToDelete)
        {
            this.context = context;
            this.entryToDelete = entryToDelete;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            this.context.OnAddOrDeleteManualWorkPreExecute();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            return this.context.OnDeleteManualWorkBackground(entryToDelete);
        }

        protected override void OnPostExecute(Java.Lang.Object param)            
        {
            var validationContext = (ValidationAndProcessingContext)param;
            this.context.OnAddOrDeleteManualWorkPostExecute(validationContext);
        }
    }
}
