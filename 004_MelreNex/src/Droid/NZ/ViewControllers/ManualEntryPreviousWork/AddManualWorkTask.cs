/*
 * Runs the activity's add-previous-work step through Android's AsyncTask. The activity's
 * pre-execute hook runs on the UI thread. OnAddManualWorkBackground then handles the form data on
 * a worker thread. The resulting ValidationAndProcessingContext goes to the post-execute hook back
 * on the UI thread.
 */
using Android.OS;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Activities;

namespace MelreNex.Droid.NZ.ViewControllers.ManualEntryPreviousWork
{
    public class AddManualWorkTask : AsyncTask
    {
        private ManualWorkFormEntryData formData;
        private LogbookManualEntryPreviousWorkActivity context;

        public AddManualWorkTask(LogbookManualEntryPreviousWorkActivity context, ManualWorkFormEntryData formData)
        {
            this.context = context;
            this.formData = formData;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            this.context.OnAddOrDeleteManualWorkPreExecute();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            return context.OnAddManualWorkBackground(formData);
        }

        protected override void OnPostExecute(Java.Lang.Object param)
        {
            // A null result passes through the cast as null.
            var validationContext = (ValidationAndProcessingContext)param;
            this.context.OnAddOrDeleteManualWorkPostExecute(validationContext);
        }
    }
}
