/*
 * Reports form factor, screen size in density-independent pixels, orientation, uptime and GPS
 * state for IDeviceInfo, computing each value afresh on every read. The screen readers catch any
 * failure and return Unknown or -1, but the GPS check does not. Orientation reuses Height and
 * Width, so it inherits their -1 fallbacks.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Locations;
using Driver.Core;
using MelreNex.Droid.NZ;
using Environment = Android.OS.Environment;
using OS = Android.OS;
using Plugin.CurrentActivity;

namespace MelreNex.Droid.NZ.Device
{
    public class DeviceInfo : IDeviceInfo
    {
        public DeviceType DeviceType => GetDeviceType();

        public int Height => GetHeight();

        public int Width => GetWidth();

        public int ScreenDensity => GetScreenDensity();

        public Driver.Core.Orientation Orientation => GetOrientation();

        public int UptimeMinutes => GetUptimeInMinutes();

        public bool IsGpsEnabled() => GetGpsStatus();

        private DeviceType GetDeviceType()
        {
            try
            {
                var activity = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;
                // Resource qualifiers decide the is_tablet value; a missing current activity
                // throws and ends in the catch.
                var isTablet = activity.Resources.GetBoolean(Resource.Boolean.is_tablet);
                return isTablet ? DeviceType.Tablet : DeviceType.Mobile;
            }
            catch
            {
                return DeviceType.Unknown;
            }
        }

        private int GetHeight()
        {
            try
            {
                // Dividing pixels by density gives dp: 1920 px at density 2.625 is 731.4, which
                // Convert rounds to 731.
                return Convert.ToInt32(Resources.System.DisplayMetrics.HeightPixels / Resources.System.DisplayMetrics.Density);
            }
            catch
            {
                return -1;
            }
        }

        private int GetWidth()
        {
            try
            {
                return Convert.ToInt32(Resources.System.DisplayMetrics.WidthPixels / Resources.System.DisplayMetrics.Density);
            }
            catch
            {
                return -1;
            }
        }

        private int GetScreenDensity()
        {
            try
            {
                var activity = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;
                var displayMetrics = activity.Resources.DisplayMetrics;

                var width = Convert.ToInt32(displayMetrics.WidthPixels / displayMetrics.Density);
                var height = Convert.ToInt32(displayMetrics.HeightPixels / displayMetrics.Density);

                // Taking the smaller side makes the result the same in either rotation: 1080x1920
                // px at 2.625 gives min(411, 731) = 411.
                return Math.Min(width, height);
            }
            catch
            {
                return -1;
            }
        }

        private Driver.Core.Orientation GetOrientation()
        {
            // Equal sides give Landscape, and so do both readers returning -1.
            if (Height > Width)
            {
                return Driver.Core.Orientation.Portrait;
            }
            return Driver.Core.Orientation.Landscape;
        }

        private int GetUptimeInMinutes()
        {
            // Integer division truncates: 185000 ms is 185 s, then 3 minutes.
            return (int)(OS.SystemClock.UptimeMillis() / 1000 / 60);
        }

        private bool GetGpsStatus()
        {
            // There is no try block here, so a null current activity throws to the caller.
            var service = (LocationManager)Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.GetSystemService(Context.LocationService);
            return service.IsProviderEnabled(LocationManager.GpsProvider);
        }
    }
}
