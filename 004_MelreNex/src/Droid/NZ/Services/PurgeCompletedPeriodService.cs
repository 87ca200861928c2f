using System;
using Android.App;
using Android.Content;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.NZ.Services;

namespace MelreNex.Droid.NZ.Services
{
    /// <summary>
    /// Removes, off the UI thread, the logbook data the device no longer needs once a period is
    /// completed.
    /// </summary>
    [Service(Exported = false)]
    public class PurgeCompletedPeriodService : IntentService
    {
        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                Mvx.Resolve<ILogbookPurgeService>().PurgeOldLogbookData();
            }
            catch (Exception ex)
            {
                Mvx.Resolve<ILogger>().LogMessage($"Purge of completed periods failed: {ex.Message}", LogLevel.Error, "GARROTODriver.PurgeCompletedPeriodService");
            }
        }
    }
}
