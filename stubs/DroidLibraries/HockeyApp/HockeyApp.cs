// Stand-in for HockeyApp for Xamarin.Android (HockeyApp.Android, HockeyApp.Android.Metrics): nothing is sent
// anywhere; registering the crash and metrics managers is written to the app's log.
using Android.App;
using Android.Content;
using StandIn.Host;

namespace HockeyApp.Android
{
    public class CrashManagerListener : Java.Lang.Object
    {
        public virtual bool ShouldAutoUploadCrashes() { return false; }
    }

    public static class CrashManager
    {
        public static void Register(Context context, string appIdentifier, CrashManagerListener listener)
        {
            Phone.WriteLog("[HockeyApp] crash manager registered for " + appIdentifier + (listener?.ShouldAutoUploadCrashes() == true ? " (crashes sent without asking)" : ""));
        }
    }
}

namespace HockeyApp.Android.Metrics
{
    public static class MetricsManager
    {
        public static void Register(Application application, string appIdentifier)
        {
            Phone.WriteLog("[HockeyApp] metrics manager registered for " + appIdentifier);
        }

        public static void EnableUserMetrics()
        {
            Phone.WriteLog("[HockeyApp] user metrics enabled");
        }
    }
}
