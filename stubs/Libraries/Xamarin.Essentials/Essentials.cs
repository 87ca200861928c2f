// Stand-in for the Android half of Xamarin.Essentials (the served package throws off a phone):
// SecureStorage keeps its values in a file in the stand-in device's data folder, and Connectivity answers
// from the device's network switch (StandIn.DeviceState).
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Text.Json;
using StandIn;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public enum ConnectionProfile
    {
        Unknown,
        Bluetooth,
        Cellular,
        Ethernet,
        WiFi
    }

    public static class Connectivity
    {
        /// <summary>
        /// This gives only Internet or None, from the device switch; the library also reports
        /// Unknown, Local and ConstrainedInternet.
        /// </summary>
        public static NetworkAccess NetworkAccess => DeviceState.NetworkAvailable ? NetworkAccess.Internet : NetworkAccess.None;

        public static IEnumerable<ConnectionProfile> Profiles =>
            DeviceState.NetworkAvailable ? new[] { ConnectionProfile.WiFi } : new ConnectionProfile[0];
    }

    public static class SecureStorage
    {
        static readonly object gate = new object();

        static string FilePath => Path.Combine(DeviceState.EnsureDataFolder(), "securestorage.json");

        public static Task<string> GetAsync(string key)
        {
            lock (gate)
            {
                string value;
                return Task.FromResult(Read().TryGetValue(key, out value) ? value : null);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (gate)
            {
                var values = Read();
                values[key] = value;
                // This writes the values as plain JSON, where the library encrypts them with the
                // Android keystore.
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            }
            return Task.CompletedTask;
        }

        static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }
    }
}
