/*
 * Contract for reading the device's screen size, orientation, type, density, uptime in minutes and
 * GPS state.
 */
using Driver.Core;

namespace Driver.Core
{
    public interface IDeviceInfo
    {
		int Height { get; }
		int Width { get; }
		Orientation Orientation { get; }
		DeviceType DeviceType { get; }
		int ScreenDensity { get; }
		int UptimeMinutes { get; }
        bool IsGpsEnabled();
    }
}
