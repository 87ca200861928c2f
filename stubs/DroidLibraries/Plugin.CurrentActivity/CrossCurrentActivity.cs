// Stand-in for Plugin.CurrentActivity: the current activity is the stand-in device's top activity.
using Android.App;
using StandIn.Host;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; }
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new DeviceCurrentActivity();

        sealed class DeviceCurrentActivity : ICurrentActivity
        {
            public Activity Activity { get { return Phone.Top; } }
        }
    }
}
