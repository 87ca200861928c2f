using HockeyApp.Android;

namespace MelreNex.Droid.NZ
{
    /// <summary>
    /// Crash reports are sent without asking the driver.
    /// </summary>
    public class CrashListener : CrashManagerListener
    {
        public override bool ShouldAutoUploadCrashes()
        {
            return true;
        }
    }
}
