// Stand-in device runtime: SharedPreferences kept as a JSON file in the device's data folder
// (shared_prefs/<name>.json), written on Commit/Apply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content;

namespace StandIn.Host
{
    public sealed class SharedPreferencesFile : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferencesFile> open = new Dictionary<string, SharedPreferencesFile>();
        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();

        SharedPreferencesFile(string path)
        {
            this.path = path;
            if (!File.Exists(path))
                return;
            foreach (var property in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
            {
                var value = property.Value;
                switch (value.ValueKind)
                {
                    case JsonValueKind.True:
                    case JsonValueKind.False: values[property.Name] = value.GetBoolean(); break;
                    case JsonValueKind.Number: values[property.Name] = value.TryGetInt64(out var l) ? (object)l : value.GetDouble(); break;
                    case JsonValueKind.Array: values[property.Name] = value.EnumerateArray().Select(e => e.GetString()).ToList(); break;
                    case JsonValueKind.String: values[property.Name] = value.GetString(); break;
                }
            }
        }

        /// <summary>The preferences file of a name, one instance per name as on Android.</summary>
        public static SharedPreferencesFile Get(string name)
        {
            lock (open)
            {
                var folder = Path.Combine(DeviceState.EnsureDataFolder(), "shared_prefs");
                var path = Path.Combine(folder, name + ".json");
                SharedPreferencesFile file;
                if (!open.TryGetValue(path, out file))
                    open[path] = file = new SharedPreferencesFile(path);
                return file;
            }
        }

        object Value(string key) { lock (values) return values.TryGetValue(key, out var value) ? value : null; }

        /// <summary>
        /// A stored value of another type gives defValue here, whereas Android's GetBoolean and
        /// GetString throw ClassCastException when the key holds a different type.
        /// </summary>
        public bool GetBoolean(string key, bool defValue) { return Value(key) is bool v ? v : defValue; }
        public string GetString(string key, string defValue) { return Value(key) as string ?? defValue; }

        public ISharedPreferencesEditor Edit() { return new Editor(this); }

        void Save(Dictionary<string, object> changes, HashSet<string> removed, bool clear)
        {
            lock (values)
            {
                if (clear) values.Clear();
                foreach (var key in removed) values.Remove(key);
                foreach (var pair in changes) values[pair.Key] = pair.Value;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
            }
            foreach (var key in changes.Keys.Concat(removed))
                foreach (var listener in listeners.ToArray())
                    UiThread.Run(() => listener.OnSharedPreferenceChanged(this, key));
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferencesFile file;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly HashSet<string> removed = new HashSet<string>();
            bool clear;

            public Editor(SharedPreferencesFile file) { this.file = file; }

            ISharedPreferencesEditor Put(string key, object value) { removed.Remove(key); changes[key] = value; return this; }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) { return Put(key, value); }
            public ISharedPreferencesEditor PutString(string key, string value) { return value == null ? Remove(key) : Put(key, value); }
            public ISharedPreferencesEditor Remove(string key) { changes.Remove(key); removed.Add(key); return this; }
            /// <summary>
            /// Returns true or throws when the file cannot be written, whereas Android's commit
            /// returns false on a failed write.
            /// </summary>
            public bool Commit() { file.Save(changes, removed, clear); return true; }
            /// <summary>
            /// Writes the file and notifies listeners before returning, whereas Android's apply
            /// writes to disk asynchronously.
            /// </summary>
            public void Apply() { Commit(); }
        }
    }
}
