// LocationManager as the project builds it: its methods run the compiled closures of
// LocationClosures/LocationManagerClosures.cs. LocationManager.cs beside it, left out of the build, writes
// the same methods against an API that nothing here has (Driver.Model.Main, a 17-field DeviceLocation).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Messenger;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using Plugin.Connectivity.Abstractions;
using Plugin.Geolocator.Abstractions;
using Address = Plugin.Geolocator.Abstractions.Address;
using Position = Plugin.Geolocator.Abstractions.Position;

namespace Driver.Core.Location
{
	[Serializable]
	public class LocationManager : ILocationManager
	{
		internal IAppCenterTrackUtils metrics;
		internal IMvxMessenger messenger;
		internal ILogger logger;
		internal IHereMapsService hereMaps;
		internal IGeolocator geolocator;
		internal IGeocodingService geocoder;
		internal IDeviceInfo device;
		internal IDateTime dateTime;
		internal IConnectivity connectivity;
		internal ConcurrentDictionary<DevicePosition, string> fetchedLocations;
		internal TimeSpan primeLocationDuration;
		internal LocationStateManager positionUtil;
		internal LocationManagerState state;
		internal FSharpRef<LocationManager> @this;

		public LocationManager(IAppCenterTrackUtils metrics, IMvxMessenger messenger, ILogger logger, IHereMapsService hereMaps, IGeolocator geolocator,
			IGeocodingService geocoder, IDeviceInfo device, IDateTime dateTime, IConnectivity connectivity)
		{
			this.metrics = metrics;
			this.messenger = messenger;
			this.logger = logger;
			this.hereMaps = hereMaps;
			this.geolocator = geolocator;
			this.geocoder = geocoder;
			this.device = device;
			this.dateTime = dateTime;
			this.connectivity = connectivity;
			fetchedLocations = new ConcurrentDictionary<DevicePosition, string>();
			primeLocationDuration = TimeSpan.FromSeconds(30.0);
			positionUtil = new LocationStateManager();
			@this = new FSharpRef<LocationManager>(this);
		}

		/// <summary>
		/// > The reason we need to do this with adding the position to the list is the fact that it takes forever to get a position from gps. Allows us to call getGpsLocation with minimal delay. 
		/// > Also, associating it with the 'this' is bad because we want to get the position in the background and not block dri until we get a position
		/// </summary>
		Task<string> ILocationManager.GetCurrentLocation()
		{
			// Starts or restarts fast GPS listening in the background without awaiting it. This
			// call works from positions that are already cached, so the fresh fixes only help
			// later calls.
			Task.Run(() => primeLocation());
			var workflow = getCurrentLocation();
			return FSharpAsync.StartAsTask(workflow, null, null);
		}

		Task<DeviceLocation> ILocationManager.GetGpsLocation(bool wasChanged, string manualAddress)
		{
			// Same priming as GetCurrentLocation. The lookup below does not wait for it.
			Task.Run(() => primeLocation());
			var workflow = getGpsLocation(wasChanged, manualAddress);
			return FSharpAsync.StartAsTask(workflow, null, null);
		}

		void ILocationManager.SendSegmentTrackGps(Segment.Model.Properties props)
		{
			sendSegmentGpsMessage(this, props);
		}

		void ILocationManager.PrimeLocation()
		{
			primeLocation();
		}

		void ILocationManager.Init()
		{
			subscribeToLocationUpdatesAndIgnore();
		}

		FSharpAsync<FSharpList<Position>> ILocationManager.GetAllPositions()
		{
			return positionUtil.GetPositions();
		}

		/// <summary>
		/// Wraps a Task factory in an F# async. start() is not called until the workflow runs, and
		/// it runs again each time the workflow is started.
		/// </summary>
		private static FSharpAsync<T> Defer<T>(Func<Task<T>> start)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
				FSharpFunc<Unit, FSharpAsync<T>>.FromConverter(_ => FSharpAsync.AwaitTask(start())));
		}

		private static Task<T> AwaitAsync<T>(FSharpAsync<T> computation)
		{
			return FSharpAsync.StartAsTask(computation, null, null);
		}

		/// <summary>
		/// can be used to report gps metrics
		/// </summary>
		internal void reportGpsMetrics(ReverseGeocodeStatus gpsStatus, FSharpList<Position> positions, GpsRequestType requestType)
		{
			// Runs on the thread pool so callers never wait for analytics. Exceptions thrown in
			// here are not seen by the caller.
			Task.Run(() => new LocationClosures.LocationManagerClosures.ReportGpsMetricsAction { @this = this, gpsStatus = gpsStatus, positions = positions, requestType = requestType }.Invoke());
		}

		internal FSharpAsync<FSharpOption<Address>> reverseGeocodeWithHereMaps(Position position)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LocationClosures.LocationManagerClosures.ReverseGeocodeWithHereMapsBody { @this = this, position = position });
		}

		internal FSharpAsync<FSharpOption<Address>> getAddressForPosition(Position position)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LocationClosures.LocationManagerClosures.AddressForPositionBody { @this = this, position = position });
		}

		internal FSharpAsync<DeviceLocation> lookupAddress(bool useManualAddress, string manualAddress, Position position)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LocationClosures.LocationManagerClosures.LookupAddressBody { @this = this, useManualAddress = useManualAddress, manualAddress = manualAddress, position = position });
		}

		/// <summary>
		/// Returns the best position of the last two minutes, else a fresh fix from the geolocator.
		/// </summary>
		internal FSharpAsync<FSharpOption<Position>> getLocation()
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LocationClosures.LocationManagerClosures.GetLocationTryBody { @this = this });
		}

		/// <summary>
		/// Main Logic For GpsLocation
		/// </summary>
		internal FSharpAsync<DeviceLocation> getGpsLocation(bool useManualAddress, string manualAddress)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LocationClosures.LocationManagerClosures.GetGpsLocationBody { @this = this, useManualAddress = useManualAddress, manualAddress = manualAddress });
		}

		/// <summary>
		/// intended to be used with dispatch. 
		/// sends whatever we have received from the last known gps position to be reverse geocoded and back
		/// </summary>
		internal FSharpAsync<string> getCurrentLocation()
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LocationClosures.LocationManagerClosures.GetAddressTextBody { @this = this });
		}

		internal void sendSegmentGpsMessage<T>(T sender, Segment.Model.Properties props)
		{
			messenger.Publish(new SegmentTrackMessage(sender, SegmentEventNameEnum.RetrievedGps, props, false, false, false));
		}

		/// <summary>
		/// Invoke the positional listener to subscribe to things
		/// </summary>
		internal void subscribeToLocationUpdate(PrimingSpeed speed)
		{
			TimeSpan time;
			double distance;
			// Slow means one update a minute or every 100 m. Fast means every 100 ms or every 1 m.
			if (speed.IsSlow)
			{
				time = TimeSpan.FromMinutes(1.0);
				distance = 100.0;
			}
			else
			{
				time = TimeSpan.FromMilliseconds(100.0);
				distance = 1.0;
			}

			// Both branches make the same call, so the IsListening check changes nothing. The
			// returned tasks are not awaited.
			if (geolocator.IsListening)
			{
				geolocator.StartListeningAsync(
					time,
					distance,
					true,
					new ListenerSettings
					{
						ActivityType = ActivityType.AutomotiveNavigation,
						AllowBackgroundUpdates = true,
						DeferLocationUpdates = true,
						DeferralTime = TimeSpan.FromMilliseconds(1.0),
						ListenForSignificantChanges = true,
						PauseLocationUpdatesAutomatically = false
					});
			}
			else
			{
				geolocator.StartListeningAsync(
					time,
					distance,
					true,
					new ListenerSettings
					{
						ActivityType = ActivityType.AutomotiveNavigation,
						AllowBackgroundUpdates = true,
						DeferLocationUpdates = true,
						DeferralTime = TimeSpan.FromMilliseconds(1.0),
						ListenForSignificantChanges = true,
						PauseLocationUpdatesAutomatically = false
					});
			}
		}

		internal void handleGpsUpdate(PositionEventArgs gpsUpdate)
		{
			// do we have a virgin fast state
			if (state != null && state.ActivityType.Equals(PrimingSpeed.Fast))
			{
				// Stops the listener before restarting it with the slow settings. The stop task is
				// not awaited.
				geolocator.StopListeningAsync();

				state = new LocationManagerState(state.PrimedAt, PrimingSpeed.Slow);
				logger.LogMessage("Location updates slowing down", LogLevel.Debug);
				subscribeToLocationUpdate(PrimingSpeed.Slow);
			}

			logger.LogMessage(
				string.Format(CultureInfo.InvariantCulture, "Received GPS update: {0:F6} {1:F6}", gpsUpdate.Position.Latitude, gpsUpdate.Position.Longitude),
				LogLevel.Debug);
			positionUtil.AddPosition(gpsUpdate.Position);
		}

		internal void subscribeToLocationUpdatesAndIgnore()
		{
			// Every call to Init adds one more handler, so calling it twice records each update
			// twice.
			geolocator.PositionChanged += (sender, gpsUpdate) => handleGpsUpdate(gpsUpdate);

			state = new LocationManagerState(dateTime.UtcNow, PrimingSpeed.Fast);
			subscribeToLocationUpdate(PrimingSpeed.Fast);
		}

		internal void primeLocation()
		{
			// Resets the state to Fast, so the next GPS update slows listening down again.
			state = new LocationManagerState(dateTime.UtcNow, PrimingSpeed.Fast);

			subscribeToLocationUpdate(PrimingSpeed.Fast);
		}
	}
}
