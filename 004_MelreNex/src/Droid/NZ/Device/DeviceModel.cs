using Android.App;
using Android.OS;
using Android.Provider;
using Driver.Core;
using Plugin.Connectivity;

namespace MelreNex.Droid.NZ.Device
{
    /// <summary>
    /// This handset as the depot knows it. The device id is the Android ID and the build serial
    /// joined by a hyphen, the key the association is stored under; the version is the app's
    /// VersionNumber.
    /// </summary>
    public class DeviceModel : IDeviceModel
    {
        public DeviceModel()
        {
            var context = Application.Context;
            DeviceID = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId) + "-" + Build.Serial;
            DeviceModelType = Build.Model;
            SdkVersion = ((int)Build.VERSION.SdkInt).ToString();
            ApplicationVersion = context.GetString(Resource.String.VersionNumber);
        }

        public string DeviceID { get; set; }

        public bool IsOnline => CrossConnectivity.Current.IsConnected;

        public string DeviceMake { get; set; }

        public string DeviceModelType { get; set; }

        public string ApplicationVersion { get; set; }

        public string SdkVersion { get; set; }

        public int ApplicationVersionCode { get; set; }

        public AppVersion AppVersion => AppVersion.NewAppVersion(ApplicationVersion);

        public OS OS => OS.NewOS("ANDROID");
    }
}
