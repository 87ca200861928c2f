using System.IO;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// Keeps the device's push notification id in its files folder; null until one is saved.
    /// </summary>
    public static class DeviceManager
    {
        static string NotificationIdFile => Path.Combine(StandIn.DeviceState.EnsureDataFolder(), "notification-id");

        public static string GetNotificationID()
        {
            return File.Exists(NotificationIdFile) ? File.ReadAllText(NotificationIdFile) : null;
        }

        public static void SaveNotificationID(string notificationId)
        {
            File.WriteAllText(NotificationIdFile, notificationId ?? string.Empty);
        }
    }
}
