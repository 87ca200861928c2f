// Stand-in for Plugin.Connectivity (Xam.Plugin.Connectivity): whether the device is online, answered
// from the stand-in device's network switch (StandIn.DeviceState.NetworkAvailable).
using System;
using StandIn;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    public static class CrossConnectivity
    {
        static readonly Lazy<IConnectivity> current = new Lazy<IConnectivity>(() => new DeviceConnectivity());

        public static IConnectivity Current => current.Value;

        sealed class DeviceConnectivity : IConnectivity
        {
            public bool IsConnected => DeviceState.NetworkAvailable;
        }
    }
}
