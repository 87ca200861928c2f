// Stand-in for Plugin.Geolocator (Xam.Plugin.Geolocator): the phone's GPS, answered from the stand-in
// device's position (StandIn.DeviceState, set by the device program's `gps` command or by a test). The
// device has no platform geocoder, so looking up addresses for a position finds none.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using StandIn;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {

        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public DateTimeOffset Timestamp { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Accuracy { get; set; }
        public double Speed { get; set; }
    }

    public class Address
    {
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string FeatureName { get; set; }
        public string PostalCode { get; set; }
        public string SubLocality { get; set; }
        public string Thoroughfare { get; set; }
        public string SubThoroughfare { get; set; }
        public string Locality { get; set; }
        public string AdminArea { get; set; }
        public string SubAdminArea { get; set; }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position;
        }

        public Position Position { get; private set; }
    }

    public enum ActivityType
    {
        Other,
        AutomotiveNavigation
    }

    public class ListenerSettings
    {
        public bool AllowBackgroundUpdates { get; set; }
        public bool PauseLocationUpdatesAutomatically { get; set; }
        public ActivityType ActivityType { get; set; }
        public bool ListenForSignificantChanges { get; set; }
        public bool DeferLocationUpdates { get; set; }
        public TimeSpan? DeferralTime { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsListening { get; }
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }
        event EventHandler<PositionEventArgs> PositionChanged;
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
        Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null);
        Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null);
        Task<bool> StopListeningAsync();
    }
}

namespace Plugin.Geolocator
{
    using Plugin.Geolocator.Abstractions;

    public static class CrossGeolocator
    {
        static readonly Lazy<IGeolocator> current = new Lazy<IGeolocator>(() => new DeviceGeolocator());

        public static IGeolocator Current => current.Value;

        sealed class DeviceGeolocator : IGeolocator
        {
            public double DesiredAccuracy { get; set; } = 100;
            public bool IsListening { get; private set; }
            /// <summary>
            /// Always true here, whatever the device; the plugin reports whether the platform has a
            /// location provider and whether it is switched on.
            /// </summary>
            public bool IsGeolocationAvailable => true;
            public bool IsGeolocationEnabled => true;
            public event EventHandler<PositionEventArgs> PositionChanged;

            /// <summary>
            /// Accuracy is fixed at 5 and no heading is set, so DesiredAccuracy and includeHeading
            /// change nothing here.
            /// </summary>
            static Position Current() =>
                DeviceState.Latitude.HasValue && DeviceState.Longitude.HasValue
                    ? new Position(DeviceState.Latitude.Value, DeviceState.Longitude.Value) { Speed = DeviceState.Speed, Accuracy = 5, Timestamp = DeviceState.FixTime ?? DateTimeOffset.UtcNow }
                    : null;

            /// <summary>The device's fix; without one, waits for the next until the timeout (a cancelled task).</summary>
            public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
            {
                var position = Current();
                if (position != null)
                    return Task.FromResult(position);
                var fix = new TaskCompletionSource<Position>(TaskCreationOptions.RunContinuationsAsynchronously);
                Action onFix = () => fix.TrySetResult(Current());
                DeviceState.PositionChanged += onFix;
                var cancel = token.HasValue ? CancellationTokenSource.CreateLinkedTokenSource(token.Value) : new CancellationTokenSource();
                if (timeout.HasValue)
                    cancel.CancelAfter(timeout.Value);
                cancel.Token.Register(() => fix.TrySetCanceled());
                fix.Task.ContinueWith(_ => { DeviceState.PositionChanged -= onFix; cancel.Dispose(); });
                return fix.Task;
            }

            /// <summary>
            /// Always an empty list for any position, and mapKey is ignored, where the plugin asks
            /// the platform geocoder.
            /// </summary>
            public Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null) =>
                Task.FromResult<IEnumerable<Address>>(new Address[0]);

            /// <summary>Reports the device's current fix, then each new one while listening.</summary>
            public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null)
            {
                if (!IsListening)
                    DeviceState.PositionChanged += Report;
                IsListening = true;
                // Every position the device sets is reported: minimumTime, minimumDistance and
                // listenerSettings are ignored here, though the plugin uses them to space out
                // updates.
                Report();
                return Task.FromResult(true);
            }

            public Task<bool> StopListeningAsync()
            {
                DeviceState.PositionChanged -= Report;
                IsListening = false;
                return Task.FromResult(true);
            }

            void Report()
            {
                var position = Current();
                if (position != null)
                    PositionChanged?.Invoke(this, new PositionEventArgs(position));
            }
        }
    }
}
