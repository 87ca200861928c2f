// Stand-in: the state of the stand-in phone that the library and host stand-ins answer from (its GPS
// position, its network switch and its data folder). The device program (stubs/Device) and tests set it.
using System;
using System.IO;

namespace StandIn
{
    public static class DeviceState
    {
        static bool networkAvailable = true;

        /// <summary>The device's files folder: DEVICE_DATA_DIR, else a folder in the user's home.</summary>
        public static string DataFolder { get; set; } = Environment.GetEnvironmentVariable("DEVICE_DATA_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".melrenex-device");

        public static bool NetworkAvailable
        {
            get { return networkAvailable; }
            set { networkAvailable = value; NetworkChanged?.Invoke(value); }
        }

        public static event Action<bool> NetworkChanged;

        public static double? Latitude { get; private set; }
        public static double? Longitude { get; private set; }
        public static double Speed { get; private set; }
        /// <summary>The time the fix carries, when it is not the phone's clock.</summary>
        public static DateTimeOffset? FixTime { get; private set; }

        public static event Action PositionChanged;

        public static void SetPosition(double latitude, double longitude, double speed = 0, DateTimeOffset? fixTime = null)
        {
            FixTime = fixTime;
            Latitude = latitude;
            Longitude = longitude;
            Speed = speed;
            PositionChanged?.Invoke();
        }

        public static string EnsureDataFolder()
        {
            Directory.CreateDirectory(DataFolder);
            return DataFolder;
        }
    }
}
