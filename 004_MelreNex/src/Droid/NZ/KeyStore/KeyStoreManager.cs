/*
 * Stores, reads and removes string values by key through KeyChainHelper, building a new helper
 * over the application context on every call. Only reads are guarded: GetValue logs any exception
 * and falls back to the caller's default. Writes and deletes return the helper's result unchanged.
 */
using Android.App;
using Android.Content;
using Android.Util;
using Driver.Core;
using KeyChain.Net.XamarinAndroid;
using System;

namespace MelreNex.Droid.NZ.KeyStore
{
    public class KeyStoreManager : IKeyStoreManager
    {
        private const string TAG = "KeyStoreManager";

        public bool InsertKeyValue(string key, string value)
        {
            return new KeyChainHelper(() => Application.Context).SetKey(key, value);
        }

        public string GetValue(string key, string defaultValue)
        {
            var keyChainHelper = new KeyChainHelper(() => Application.Context);

            try
            {
                var value = keyChainHelper.GetKey(key);

                // An empty stored value counts as missing, so the caller's default is returned for
                // it too.
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }
            }
            catch (Exception e)
            {
                Log.Error(TAG, e.Message);
            }

            return defaultValue;
        }

        public bool DeleteKey(string key)
        {
            return new KeyChainHelper(() => Application.Context).DeleteKey(key);
        }
    }
}
