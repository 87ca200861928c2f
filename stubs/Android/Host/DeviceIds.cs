// Stand-in device runtime: the stand-in phone's fixed ids (Android id, serial), from the
// environment or made once and kept in the device's data folder.
using System;
using System.IO;

namespace StandIn.Host
{
    public static class DeviceIds
    {
        public static string Get(string variable, string name)
        {
            var value = Environment.GetEnvironmentVariable(variable);
            if (!string.IsNullOrEmpty(value))
                return value;
            var path = Path.Combine(DeviceState.EnsureDataFolder(), "device-" + name);
            lock (typeof(DeviceIds))
            {
                if (!File.Exists(path))
                    File.WriteAllText(path, Guid.NewGuid().ToString("N").Substring(0, 16));
                return File.ReadAllText(path).Trim();
            }
        }
    }
}
