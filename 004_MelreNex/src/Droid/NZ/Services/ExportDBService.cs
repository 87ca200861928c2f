using Android.App;
using Android.Content;
using MelreNex.Droid.NZ.ViewControllers;

namespace MelreNex.Droid.NZ.Services
{
    /// <summary>
    /// The database export a push message asks for: sent to the depot for the address it names,
    /// encrypted with the password it carries.
    /// </summary>
    [Service(Exported = false)]
    public class ExportDBService : IntentService
    {
        protected override void OnHandleIntent(Intent intent)
        {
            new ExportDBTask(intent.GetStringExtra(AndroidConstants.GCMIntentExportDBEmailTo), intent.GetStringExtra(AndroidConstants.GCMIntentExportDBPassword), true).Export();
        }
    }
}
