/*
 * Runs the activity's confirmation of manually entered previous work through Android's AsyncTask.
 * OnConfirmationPreExecute runs on the UI thread and OnConfirmationBackground on a worker thread.
 * OnConfirmationPostExecute then gets the returned ValidationAndProcessingContext back on the UI
 * thread.
 */
using Android.OS;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Activities;

namespace MelreNex.Droid.NZ.ViewControllers.ManualEntryPreviousWork
{
    public class ConfirmManualWorkTask : AsyncTask
    {
        private LogbookManualEntryPreviousWorkActivity context;

        public ConfirmManualWorkTask(LogbookManualEntryPreviousWorkActivity context)
        {
            this.context = context;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            this.context.OnConfirmationPreExecute();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            return this.context.OnConfirmationBackground();
        }

        protected override void OnPostExecute(Java.Lang.Object param)
        {
            var validationContext = (ValidationAndProcessingContext)param;
            this.context.OnConfirmationPostExecute(validationContext);
        }
    }
}
