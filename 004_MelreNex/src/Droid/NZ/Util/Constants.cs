/*
 * Holds string names used as keys. They cover shared preferences for the last location, a dialog
 * flag and the app-version update state, plus intent extras. Changing a value leaves any data
 * saved under the old name unreachable.
 */
namespace MelreNex.Droid.NZ.Util
{
    public class Constants
    {
        // Preference keys
        public const string PREF_LOCATION_LAT = "location_lat";
        public const string PREF_LOCATION_LNG = "location_lng";
        public const string PREF_LOCATION_TIME = "location_time";
        public const string PREF_LOCATION_TEXT = "location_text";
        public const string PREF_IS_DO_NOT_SHOW_GMS_UPDATE_REQUIRED_DIALOG = "isGmsUpdateRequired";

        // App Version Preference Keys
        public const string PREF_APP_VERSION_STATUS = "appVersionStatus";
        public const string PREF_APP_VERSION_DEADLINE = "appVersionDeadline";
        public const string PREF_APP_VERSION_UPDATE_REMINDER_DATE = "appVersionReminderDate";

        // Intent extras
        public const string EXTRA_REQUESTED_BY = "requested_by";
        public const string EXTRA_LOCATION = "location";
        public const string EXTRA_GPS_TIME = "gps_time";
        public const string EXTRA_VALID_TIME = "valid_time";
    }
}
