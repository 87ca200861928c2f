// Stand-in for KeyChain.Net's Android helper (KeyChain.Net.XamarinAndroid.KeyChainHelper): the keys are kept in
// the device's keystore file, in the stand-in device's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.Content;

namespace KeyChain.Net.XamarinAndroid
{
    public class KeyChainHelper
    {
        static readonly object gate = new object();
        /// <summary>
        /// The context function is kept but never called. Keys go as plain JSON into a file in the
        /// data folder, not into an Android keystore reached through the context as KeyChain.Net
        /// does.
        /// </summary>
        readonly Func<Context> context;

        public KeyChainHelper(Func<Context> getContext) { context = getContext; }

        static string File { get { return Path.Combine(StandIn.DeviceState.EnsureDataFolder(), "keychain.keystore"); } }

        static Dictionary<string, string> Load()
        {
            return System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
        }

        static void Save(Dictionary<string, string> keys) { System.IO.File.WriteAllText(File, JsonSerializer.Serialize(keys)); }

        public bool SetKey(string name, string value)
        {
            lock (gate)
            {
                var keys = Load();
                keys[name] = value;
                Save(keys);
                return true;
            }
        }

        public string GetKey(string name)
        {
            lock (gate)
            {
                string value;
                return Load().TryGetValue(name, out value) ? value : null;
            }
        }

        public bool DeleteKey(string name)
        {
            lock (gate)
            {
                var keys = Load();
                if (!keys.Remove(name))
                    return false;
                Save(keys);
                return true;
            }
        }
    }
}
