/*
 * Connectivity modes: Demo 1, Offline 2, Online 3; zero matches none.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum DeviceConnectivityEnum
    {
        Demo = 1,
        Offline = 2,
        Online = 3
    }
}
