/*
 * Reads and writes two persisted values through the cross-platform settings plugin: a database
 * version number and whether the terms were accepted. Each property goes through
 * CrossSettings.Current on every access and caches nothing itself.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace MelreNex.Core.Shared
{
    public static class AppSettings
    {
        const string KeyDatabaseVersionNumber = "database_version_number_key";

        const string KeyTermsHadBeenAccepted = "terms_had_been_accepted";

        /// <summary>
        /// Returned when no version has been stored yet, so a fresh install reads 1.
        /// </summary>
        static readonly int DefaultDatabaseVersionNumber = 1;

        static ISettings Settings => CrossSettings.Current;

        public static int DatabaseVersionNumber
        {
            get { return Settings.GetValueOrDefault(KeyDatabaseVersionNumber, DefaultDatabaseVersionNumber); }
            set { Settings.AddOrUpdateValue(KeyDatabaseVersionNumber, value); }
        }

        public static bool TermsHadBeenAccepted
        {
            get { return Settings.GetValueOrDefault(KeyTermsHadBeenAccepted, false); }
            set { Settings.AddOrUpdateValue(KeyTermsHadBeenAccepted, value); }
        }
    }
}
