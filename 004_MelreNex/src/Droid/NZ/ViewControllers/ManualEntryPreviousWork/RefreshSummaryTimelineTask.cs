/*
 * Runs the activity's summary-timeline refresh through Android's AsyncTask.
 * OnCompleteRefreshPreExecute runs on the UI thread and OnCompleteRefreshBackground on a worker
 * thread. The resulting ValidationAndProcessingContext then goes back to the UI thread.
 */
using Android.OS;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Activities;

namespace MelreNex.Droid.NZ.ViewControllers.ManualEntryPreviousWork
{
    public class RefreshSummaryTimelineTask : AsyncTask
    {
        private LogbookManualEntryPreviousWorkActivity context;
        private Java.Util.Date selectedEarliestDate;

        public RefreshSummaryTimelineTask(LogbookManualEntryPreviousWorkActivity context, Java.Util.Date selectedEarliestDate)
        {
            this.context = context;
            this.selectedEarliestDate = selectedEarliestDate;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            this.context.OnCompleteRefreshPreExecute();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            return this.context.OnCompleteRefreshBackground();
        }

        protected override void OnPostExecute(Java.Lang.Object param)
        {
            var validationContext = (ValidationAndProcessingContext)param;
            // The refresh result is handled by the same post-execute hook as add and delete.
            this.context.OnAddOrDeleteManualWorkPostExecute(validationContext);
        }
    }
}
