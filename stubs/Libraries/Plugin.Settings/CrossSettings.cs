// Stand-in for Plugin.Settings (Xam.Plugins.Settings): CrossSettings.Current keeps the app's settings
// in a file of the stand-in device (StandIn.DeviceState.DataFolder/app-settings.json), read and
// written on every access so values persist across launches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Only int and bool values here; the plugin's ISettings also has overloads for string, long,
    /// double, DateTime and others, plus Remove and Clear.
    /// </summary>
    public interface ISettings
    {
        int GetValueOrDefault(string key, int defaultValue, string fileName = null);
        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);
        bool AddOrUpdateValue(string key, int value, string fileName = null);
        bool AddOrUpdateValue(string key, bool value, string fileName = null);
    }
}

namespace Plugin.Settings
{
    using Plugin.Settings.Abstractions;

    public static class CrossSettings
    {
        static readonly Lazy<ISettings> settings = new Lazy<ISettings>(() => new FileSettings());

        public static ISettings Current => settings.Value;
    }

    class FileSettings : ISettings
    {
        static readonly object Lock = new object();

        static string PathOf(string fileName) =>
            Path.Combine(StandIn.DeviceState.EnsureDataFolder(), (fileName ?? "app-settings") + ".json");

        static Dictionary<string, string> Load(string fileName)
        {
            var path = PathOf(fileName);
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        static string Get(string key, string fileName)
        {
            lock (Lock)
            {
                string value;
                return Load(fileName).TryGetValue(key, out value) ? value : null;
            }
        }

        static bool Set(string key, string value, string fileName)
        {
            lock (Lock)
            {
                var values = Load(fileName);
                values[key] = value;
                File.WriteAllText(PathOf(fileName), JsonSerializer.Serialize(values));
                return true;
            }
        }

        public int GetValueOrDefault(string key, int defaultValue, string fileName = null)
        {
            int value;
            return int.TryParse(Get(key, fileName), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null)
        {
            bool value;
            return bool.TryParse(Get(key, fileName), out value) ? value : defaultValue;
        }

        public bool AddOrUpdateValue(string key, int value, string fileName = null) =>
            Set(key, value.ToString(CultureInfo.InvariantCulture), fileName);

        public bool AddOrUpdateValue(string key, bool value, string fileName = null) =>
            Set(key, value.ToString(), fileName);
    }
}
