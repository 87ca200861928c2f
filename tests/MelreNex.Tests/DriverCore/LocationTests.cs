/*
 * Checks Driver.Core's location manager and GPS metrics helper. Each test builds the services
 * against its own Depot by setting DEPOT_SERVER_URL to the Depot's Url first, fixes the device
 * position in StandIn.DeviceState, and clears the variable on Dispose. The class also serves as
 * the device info, clock and secure storage those services take, with fixed answers. The xUnit
 * collection keeps these tests from running in parallel with other classes that set the same
 * variable.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using Driver.Core.Http;
using Driver.Core.Location;
using Plugin.Connectivity;
using Plugin.Geolocator;
using Xunit;

namespace MelreNex.Tests.DriverCore
{
    /// <summary>LocationManager over the stand-in device's GPS, reverse geocoding against a geocoder on 127.0.0.1.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class LocationTests : IDisposable, IDeviceInfo, IDateTime, ISecureStorage
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a fresh Depot with its own
        /// Answer and Requests.
        /// </summary>
        readonly Depot depot = new Depot();
        readonly Device device = new Device();
        /// <summary>
        /// A real hub, so a test can subscribe to what the location manager publishes.
        /// </summary>
        readonly MvxMessengerHub messenger = new MvxMessengerHub();
        readonly ILocationManager locations;

        public LocationTests()
        {
            // Set before the services are built, so their requests go to this test's Depot.
            Environment.SetEnvironmentVariable("DEPOT_SERVER_URL", depot.Url);
            // The first two tests expect these coordinates back in the result, and in the geocode
            // query as -36.848000,174.763000.
            StandIn.DeviceState.SetPosition(-36.848, 174.763);
            var http = new HttpService(device, device);
            // The test class is passed wherever these constructors take an interface it
            // implements; the device is passed for several other dependencies.
            locations = new LocationManager(device, messenger, device, new HereMapsService(this), CrossGeolocator.Current,
                new GeocodingService(device, http, device, device), this, this, CrossConnectivity.Current);
            locations.Init();
        }

        public void Dispose()
        {
            depot.Dispose();
            // Cleared so a later class in the collection never sees the URL of a Depot that is
            // already disposed.
            Environment.SetEnvironmentVariable("DEPOT_SERVER_URL", null);
        }

        public int Height => 1280;
        public int Width => 720;
        public Orientation Orientation => Orientation.Portrait;
        public DeviceType DeviceType => DeviceType.Phone;
        public int ScreenDensity => 320;
        public int UptimeMinutes => 5;
        public bool IsGpsEnabled() => true;
        public DateTime UtcNow => DateTime.UtcNow;
        /// <summary>
        /// Nothing is stored: GetAsync always returns null, whatever SetAsync was given.
        /// </summary>
        public Task SetAsync(string key, string value) => Task.CompletedTask;
        public Task<string> GetAsync(string key) => Task.FromResult<string>(null);

        [Fact]
        public async Task TheDevicesPositionIsReverseGeocodedToItsAddress()
        {
            // Answer maps each request to (status, body); every request here gets 200 with a
            // single result, whose formatted_address the test expects as LocationText.
            depot.Answer = r => Tuple.Create(200, "{\"status\":\"OK\",\"results\":[{\"formatted_address\":\"Ponsonby, Auckland\",\"address_components\":[" +
                "{\"long_name\":\"Ponsonby\",\"short_name\":\"Ponsonby\",\"types\":[\"sublocality\"]},{\"long_name\":\"Auckland\",\"short_name\":\"Auckland\",\"types\":[\"locality\"]}]}]}");

            var location = await locations.GetGpsLocation(false, "");

            var geocoded = ((DeviceLocation.LocationGPSGeocoded)location).Item;
            Assert.Equal("Ponsonby, Auckland", geocoded.LocationText);
            Assert.Equal((-36.848, 174.763), (geocoded.Latitude, geocoded.Longitude));
            // The last recorded request is the geocode call, with latitude and longitude printed
            // to six decimals.
            Assert.StartsWith("GET maps/api/geocode/json?latlng=-36.848000,174.763000", depot.Requests.Last());
        }

        [Fact]
        public async Task AFailedReverseGeocodeGivesTheGpsPositionAndReportsTheFailure()
        {
            var published = new TaskCompletionSource<SegmentTrackMessage>();
            // A strong reference keeps the handler from being collected before the message
            // arrives.
            var token = messenger.Subscribe<SegmentTrackMessage>(m => published.TrySetResult(m), MvxReference.Strong);
            // Status 500 with an empty body makes every reverse geocode fail.
            depot.Answer = r => Tuple.Create(500, "");

            // The text passed here comes back as ManualAddress, since no address could be found.
            var location = await locations.GetGpsLocation(false, "By the depot");

            var gpsOnly = ((DeviceLocation.LocationGPSOnly)location).Item;
            Assert.Equal((-36.848, 174.763, "By the depot"), (gpsOnly.Latitude, gpsOnly.Longitude, gpsOnly.ManualAddress));
            // The 10-second limit makes a message that never arrives fail the test instead of
            // hanging it.
            var metrics = await published.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal("FailedReverseGeocode", metrics.Props["gps-status"]);
        }

        [Fact]
        public void TheGpsMetricsReportTheSmallestDistanceBetweenAccuracies()
        {
            // The expected 5.0 is the smallest gap between neighbouring accuracies, 35 − 30; every
            // other gap is 10 or more.
            var accuracies = new[] { 10.0, 30, 35, 60, 70, 100, 110, 150, 160, 200 };
            // Same coordinates for all ten positions, timestamps one second apart, turned into the
            // F# list reportGpsMetrics takes.
            var positions = Microsoft.FSharp.Collections.ListModule.OfSeq(accuracies.Select((accuracy, i) =>
                new Plugin.Geolocator.Abstractions.Position(-36.848, 174.763) { Accuracy = accuracy, Timestamp = DateTimeOffset.UtcNow.AddSeconds(i) }));

            var metrics = LocationMetricsHelper.reportGpsMetrics(this, this, ReverseGeocodeStatus.ReverseGeocodeNotApplicable, positions, GpsRequestType.NotApplicable, AddressChange.NotApplicable);

            Assert.Equal(5.0, metrics.Props["distance-min"]);
        }
    }
}
