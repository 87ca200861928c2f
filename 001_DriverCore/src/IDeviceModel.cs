/*
 * Contract for the device's identity and app details: the ID, make, model, app and SDK versions
 * and version code are settable, while the online state, app version and OS are read-only.
 */
namespace Driver.Core
{
    public interface IDeviceModel
    {
        string DeviceID { get; set; }

        bool IsOnline { get; }

        string DeviceMake { get; set; }

        string DeviceModelType { get; set; }

        string ApplicationVersion { get; set; }

        string SdkVersion { get; set; }

        int ApplicationVersionCode { get; set; }

        AppVersion AppVersion { get; }

        OS OS { get; }
    }
}
