// Stand-in for Microsoft.AppCenter (App Center SDK: AppCenter, Analytics, Crashes). Nothing is sent
// anywhere: starts, events and reported errors are written to the app's log (standard error), and the
// install id is a GUID made once and kept in a file of the stand-in device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        static readonly object Lock = new object();

        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            Configured = true;
            Log("start", string.Join(", ", services.Select(s => s.Name)));
        }

        public static Task<Guid?> GetInstallIdAsync()
        {
            return Task.Run<Guid?>(() =>
            {
                lock (Lock)
                {
                    var file = Path.Combine(StandIn.DeviceState.EnsureDataFolder(), "appcenter-install-id");
                    Guid id;
                    if (File.Exists(file) && Guid.TryParse(File.ReadAllText(file).Trim(), out id))
                        return id;
                    id = Guid.NewGuid();
                    File.WriteAllText(file, id.ToString());
                    return id;
                }
            });
        }

        internal static void Log(string kind, string text, IDictionary<string, string> properties = null)
        {
            var props = properties == null || properties.Count == 0 ? ""
                : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
            Console.Error.WriteLine("[AppCenter] " + kind + ": " + text + props);
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            AppCenter.Log("event", name, properties);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            AppCenter.Log("error", exception == null ? "(null)" : exception.GetType().Name + ": " + exception.Message, properties);
        }
    }
}
