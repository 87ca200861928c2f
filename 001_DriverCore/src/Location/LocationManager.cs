/*
 * Keeps a store of device GPS positions, fed by geolocator updates, and turns them into address
 * data through reverse geocoding, publishing the outcomes as tracking messages. Init attaches the
 * position handler and starts fast listening; the first update then switches to slow listening.
 * Each GetCurrentLocation or GetGpsLocation call restarts fast priming on a background task before
 * it reads the store. The public methods start F# async workflows as tasks, while Defer and
 * AwaitAsync bridge Task-based code and FSharpAsync so that each step stays lazy until it runs.
 * The state field and the position store are shared by the update handler and the readers, and no
 * lock is taken around state.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Model.Main;
using Driver.NZ;
using Driver.Utility;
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
		/// <summary>
		/// Maps a position, rounded to fixed decimals, to the JSON DeviceLocation returned for it;
		/// getCurrentLocation writes to it.
		/// </summary>
		internal ConcurrentDictionary<DevicePosition, string> fetchedLocations;
		internal TimeSpan primeLocationDuration;
		/// <summary>
		/// Holds the received positions; handleGpsUpdate adds to it, getLocation can clear it, and
		/// the readers take its Head as the newest entry.
		/// </summary>
		internal LocationStateManager positionUtil;
		/// <summary>
		/// Holds the priming speed and the time priming began. primeLocation and Init reset it to
		/// Fast, and handleGpsUpdate replaces it with Slow.
		/// </summary>
		internal LocationManagerState state;

		/// <summary>
		/// > The reason we need to do this with adding the position to the list is the fact that it takes forever to get a position from gps. Allows us to call getGpsLocation with minimal delay. 
		/// > Also, associating it with the 'this' is bad because we want to get the position in the background and not block dri until we get a position
		/// </summary>
		Task<string> ILocationManager.GetCurrentLocation()
		{
			// Priming runs on the thread pool and is not awaited, so the workflow below reads
			// whatever positions are already stored. An update that arrives later only helps a
			// later call.
			Task.Run(() => primeLocation());
			var workflow = getCurrentLocation();
			return FSharpAsync.StartAsTask(workflow, null, null);
		}

		Task<DeviceLocation> ILocationManager.GetGpsLocation(bool wasChanged, string manualAddress)
		{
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

		/// <summary>
		/// Hands back the store's workflow as it is; the caller decides when to run it.
		/// </summary>
		FSharpAsync<FSharpList<Position>> ILocationManager.GetAllPositions()
		{
			return positionUtil.GetPositions();
		}

		/// <summary>
		/// Wrapping the task factory in Delay means start is not called until the async runs, and
		/// it is called again on each run. Without this, the task would start as soon as the
		/// workflow was built.
		/// </summary>
		private static FSharpAsync<T> Defer<T>(Func<Task<T>> start)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
				FSharpFunc<Unit, FSharpAsync<T>>.FromConverter(_ => FSharpAsync.AwaitTask(start())));
		}

		/// <summary>
		/// Starts the computation with default task options and no cancellation token, so it can be
		/// awaited inside the async lambdas.
		/// </summary>
		private static Task<T> AwaitAsync<T>(FSharpAsync<T> computation)
		{
			return FSharpAsync.StartAsTask(computation, null, null);
		}

		/// <summary>
		/// Builds a location with every field None except the timestamp; lookupAddress passes null,
		/// so its empty result has no timestamp either.
		/// </summary>
		private static DeviceLocation EmptyDeviceLocation(FSharpOption<DateTimeOffset> timestamp)
		{
			return new DeviceLocation(
				null, // AddressLine
				null, // FeatureName
				null, // Locality
				null, // PostalCode
				null, // AdminArea
				null, // SubAdminArea
				null, // SubLocality
				null, // SubThoroughfare
				null, // CountryCode
				null, // Thoroughfare
				null, // Latitude
				null, // Longitude
				null, // IsFromMockProvider
				null, // Altitude
				null, // Accuracy
				null, // Speed
				timestamp);
		}

		/// <summary>
		/// can be used to report gps metrics
		/// </summary>
		internal void reportGpsMetrics(ReverseGeocodeStatus gpsStatus, FSharpList<Position> positions, GpsRequestType requestType)
		{
			// Runs as a fire-and-forget task, so the caller never waits on the tracking work or
			// sees its exceptions. positions must not be empty, because Head is read at once; each
			// call in getCurrentLocation passes a one-element list.
			Task.Run(() =>
			{
				string PositionString(Position position) =>
					string.Format(
						CultureInfo.InvariantCulture,
						"{0:F6} {1:F6} -- {2:F6} {3:F6} || {4:F6} || {5:F6} || {6:F6} || {7} ({8})",
						position.Latitude,
						position.Longitude,
						position.Speed,
						position.Accuracy,
						position.AltitudeAccuracy,
						position.Heading,
						position.Altitude,
						position.Timestamp.ToString(),
						position.IsFromMockProvider ? "true" : "false");

				double TimeDelta(Position positionA, Position positionB) =>
					(positionA.Timestamp - positionB.Timestamp).TotalSeconds;

				var head = positions.Head;
				var tail = positions.Tail;

				// Sums the gaps between neighbouring entries, which telescopes to the last
				// timestamp minus the first. For timestamps 10 s, 7 s and 3 s it gives
				// (7-10)+(3-7) = -7; a one-element list gives 0.
				double GetTotalDelta(Position a, FSharpList<Position> list) =>
					list.IsEmpty ? 0.0 : TimeDelta(list.Head, a) + GetTotalDelta(list.Head, list.Tail);

				// SEGMENT serialize the positions for the correct type
				if (gpsStatus.IsSuccess)
				{
					// When the status is neither success nor failure, neither branch runs and
					// nothing is published.
					var builder =
						new SegmentTrackMessageBuilder(this, SegmentEventNameEnum.General, null, false, false, false)
							.Init(SegmentEventNameEnum.GeocodingSuccess, null, false, false, false)
							.SetEventProperties("reverse-geocode-attempts", gpsStatus.GetAttemptCount())
							.SetEventProperties("total_requested_at_address", requestType.GetAttemptCount())
							.SetEventProperties("gps-delta-between-request_and-success", GetTotalDelta(head, tail))
							.SetEventProperties("gps-heading", head.Heading)
							.SetEventProperties("gps-altitude-accuracy", head.AltitudeAccuracy)
							.SetEventProperties("gps-is-mock-provider", head.IsFromMockProvider)
							.SetEventProperties("gps-latitude", head.Latitude)
							.SetEventProperties("gps-longitude", head.Longitude)
							.SetEventProperties("gps-speed", head.Speed)
							.SetEventProperties("addresses-as-string", PositionString(head));

					messenger.Publish(SegmentTrackMessageBuilderModule.toMessage(builder));
				}
				else if (gpsStatus.IsFailure)
				{
					// On failure, every position is reported, each with its gap from the head in
					// seconds. For example, a head at 12:00:10 and a position at 12:00:04 give 6.
					var builder =
						new SegmentTrackMessageBuilder(this, SegmentEventNameEnum.General, null, false, false, false)
							.Init(SegmentEventNameEnum.GeocodingFailure, null, false, false, false)
							.SetEventProperties(
								"gps-positions",
								ListModule.OfSeq(positions.Select(position =>
									new Segment.Model.Properties()
										.SetEventProperties("gps-delta-between-request-success", (head.Timestamp - position.Timestamp).TotalSeconds)
										.SetEventProperties("gps-heading", position.Heading)
										.SetEventProperties("gps-altitude-accuracy", position.AltitudeAccuracy)
										.SetEventProperties("gps-is-mock-provider", position.IsFromMockProvider)
										.SetEventProperties("gps-latitude", position.Latitude)
										.SetEventProperties("gps-longitude", position.Longitude)
										.SetEventProperties("gps-speed", position.Speed)
										.SetEventProperties("addresses-as-string", PositionString(position)))))
							.SetEventProperties("reverse-geocode-attempts", gpsStatus.GetAttemptCount())
							.SetEventProperties("total_requested_at_address", requestType.GetAttemptCount());

					messenger.Publish(SegmentTrackMessageBuilderModule.toMessage(builder));

					// A second copy of the per-position data, without the formatted string, is
					// stored under a new Guid as JSON through metrics as well as being published.
					var positionDictValue = new GpsPositionDictValue(
						Guid.NewGuid(),
						ListModule.OfSeq(positions.Select(position =>
							new Segment.Model.Properties()
								.SetEventProperties("gps-delta-between-request-success", (head.Timestamp - position.Timestamp).TotalSeconds)
								.SetEventProperties("gps-heading", position.Heading)
								.SetEventProperties("gps-altitude-accuracy", position.AltitudeAccuracy)
								.SetEventProperties("gps-is-mock-provider", position.IsFromMockProvider)
								.SetEventProperties("gps-latitude", position.Latitude)
								.SetEventProperties("gps-longitude", position.Longitude)
								.SetEventProperties("gps-speed", position.Speed))));

					metrics.StoreGpsFailures(JsonConvert.SerializeObject(positionDictValue));
				}
			});
		}

		/// <summary>
		/// Any error result from HereMaps becomes None, so callers treat a failed lookup and an
		/// address that was not found the same way.
		/// </summary>
		internal FSharpAsync<FSharpOption<Address>> reverseGeocodeWithHereMaps(Position position)
		{
			return Defer(async () =>
			{
				var reverseGeocodeResults = await AwaitAsync(hereMaps.Reverse(position));

				if (reverseGeocodeResults.IsError)
				{
					return FSharpOption<Address>.None;
				}

				return FSharpOption<Address>.Some(reverseGeocodeResults.Data);
			});
		}

		/// <summary>
		/// HereMaps is the only source consulted; a hit is logged with its coordinates and passed
		/// through unchanged.
		/// </summary>
		internal FSharpAsync<FSharpOption<Address>> getAddressForPosition(Position position)
		{
			return Defer(async () =>
			{
				var nzAddress = await AwaitAsync(reverseGeocodeWithHereMaps(position));

				if (OptionModule.IsSome(nzAddress))
				{
					logger.LogMessage(
						string.Format(CultureInfo.InvariantCulture, "found an address from HereMaps: {0:F6} {1:F6}", position.Latitude, position.Longitude),
						LogLevel.Debug);
					return nzAddress;
				}

				return FSharpOption<Address>.None;
			});
		}

		/// <summary>
		/// Always yields a DeviceLocation, never None. With no address it falls back to the empty
		/// one.
		/// </summary>
		internal FSharpAsync<DeviceLocation> lookupAddress(bool useManualAddress, string manualAddress, Position position)
		{
			return Defer(async () =>
			{
				FSharpOption<Address> addressesFound;
				if (useManualAddress)
				{
					// For a manual address, the text after the first comma becomes SubLocality,
					// untrimmed: "A, B, C" gives " B". The coordinates come from the given
					// position, not from geocoding. manualAddress must be non-null here.
					var split = manualAddress.Split(',');
					addressesFound = FSharpOption<Address>.Some(new Address
					{
						FeatureName = manualAddress,
						SubLocality = split.Length > 1 && !string.IsNullOrWhiteSpace(split[1]) ? split[1] : null,
						Latitude = position.Latitude,
						Longitude = position.Longitude,
					});
				}
				else
				{
					addressesFound = await AwaitAsync(getAddressForPosition(position));
				}

				if (OptionModule.IsSome(addressesFound))
				{
					var deviceLocation = addressesFound.Value.toDeviceLocation(position);
					return deviceLocation;
				}

				// Reached only when reverse geocoding found nothing.
				return EmptyDeviceLocation(null);
			});
		}

		/// <summary>
		/// Returns the most recent position that has been found, unless it is older than eight hours.
		/// </summary>
		internal FSharpAsync<FSharpOption<Position>> getLocation()
		{
			// Only the head entry's age is checked.
			return Defer(async () =>
			{
				var positions = await AwaitAsync(positionUtil.GetPositions());

				if (positions.IsEmpty)
				{
					return FSharpOption<Position>.None;
				}

				var positionHead = positions.Head;
				// For example, a head stamped 01:00 UTC is stale at 09:30 UTC, so the whole store
				// is cleared and None is returned.
				if (dateTime.UtcNow > positionHead.Timestamp.UtcDateTime.AddHours(8))
				{
					logger.LogMessage($"{positions.Length} positions being cleaned up.", LogLevel.Debug);
					await AwaitAsync(positionUtil.ClearPositions());
					return FSharpOption<Position>.None;
				}

				return FSharpOption<Position>.Some(positionHead);
			});
		}

		/// <summary>
		/// Main Logic For GpsLocation
		/// </summary>
		internal FSharpAsync<DeviceLocation> getGpsLocation(bool useManualAddress, string manualAddress)
		{
			// An empty store returns an empty location stamped now, without asking the geolocator.
			// When geolocation is unavailable, the newest stored position is looked up. Otherwise
			// the geolocator is asked, and its position, if any, is looked up.
			return Defer(async () =>
			{
				logger.LogMessage("Starting GPS location process");
				var positions = await AwaitAsync(positionUtil.GetPositions());

				if (positions.IsEmpty)
				{
					await AwaitAsync(logger.LogMessageAsync("Early return: No positions exist"));

					return EmptyDeviceLocation(FSharpOption<DateTimeOffset>.Some(DateTimeOffset.UtcNow));
				}

				var head = positions.Head;
				// This reads whether geolocation is unavailable, not whether the position is fresh.
				// When it is true, the newest cached position is used and the geolocator is not
				// asked.
				var isPositionUpToDate = !geolocator.IsGeolocationAvailable;

				if (isPositionUpToDate)
				{
					await AwaitAsync(logger.LogMessageAsync($"Found {positions.Length} stale position and last one is stale"));

					return await AwaitAsync(lookupAddress(useManualAddress, manualAddress, head));
				}

				// try to get the last position from the geolocator, we can also try to geocode that position
				var data = device.GetGpsData();
				// Counts the ';'-separated pieces of the device GPS data that contain "LOG", only
				// for the log text below.
				var logs = data.ToString().Split(';').Where(x => x.Contains("LOG")).ToArray();
				logger.LogMessage($@"
Expected progress:
----------------------
Positions cached:      {positions.Length}
Positions up-to-date:  {isPositionUpToDate}
Manual address set:    {useManualAddress}
----------------------
LOG: {logs.Length}

                       ");
				// Asks the geolocator for a position, and only when geolocation is reported
				// available. A null result falls through to an empty location.
				var staleGeolocatorPosition = await geolocator.GetPositionAsync();

				// Whether manual or geocoded, the address is tied to this fresh position rather
				// than to the stored head.
				if (staleGeolocatorPosition != null)
				{
					await AwaitAsync(logger.LogMessageAsync($"Found {positions.Length} stale positions"));
					return await AwaitAsync(lookupAddress(useManualAddress, manualAddress, staleGeolocatorPosition));
				}

				await AwaitAsync(logger.LogMessageAsync("No positions found"));
				var nullDeviceLocation = EmptyDeviceLocation(FSharpOption<DateTimeOffset>.Some(DateTimeOffset.UtcNow));

				return nullDeviceLocation;
			});
		}

		/// <summary>
		/// intended to be used with dispatch. 
		/// sends whatever we have received from the last known gps position to be reverse geocoded and back
		/// </summary>
		internal FSharpAsync<string> getCurrentLocation()
		{
			// Returns a JSON-serialized DeviceLocation in every case, empty when no usable
			// position or address exists, and reports metrics on each path.
			return Defer(async () =>
			{
				var currentPosition = await AwaitAsync(getLocation());
				var reverseGeocodeStatus = new ReverseGeocodeStatus();

				if (OptionModule.IsNone(currentPosition))
				{
					await AwaitAsync(logger.LogMessageAsync("Early return: No current positions found"));

					// A placeholder position holding only the current time is reported, because
					// reportGpsMetrics reads Head and cannot take an empty list.
					reportGpsMetrics(
						reverseGeocodeStatus.CompleteFirst(),
						FSharpList<Position>.Cons(new Position { Timestamp = DateTimeOffset.UtcNow }, FSharpList<Position>.Empty),
						GpsRequestType.RetrievingAddress);

					return JsonConvert.SerializeObject(EmptyDeviceLocation(FSharpOption<DateTimeOffset>.Some(DateTimeOffset.UtcNow)));
				}

				var position = currentPosition.Value;
				var positions = FSharpList<Position>.Cons(position, FSharpList<Position>.Empty);
				var addressesFound = await AwaitAsync(getAddressForPosition(position));

				// this is another option for 'failure' as in we will hand back a empty gps
				// the client should read this and decide to use the manual input address from TextChanged
				if (OptionModule.IsNone(addressesFound))
				{
					reportGpsMetrics(reverseGeocodeStatus.CompleteFirst(), positions, GpsRequestType.RetrievingAddress);
					await AwaitAsync(logger.LogMessageAsync("Early return: No geocode address found"));

					var emptyLocation = JsonConvert.SerializeObject(new Address().toDeviceLocation(position));

					// Even a failed lookup is stored, under coordinates rounded to 9 decimals, and
					// the caller gets the coordinate-only location.
					fetchedLocations[new DevicePosition(Math.Round(position.Latitude, 9), Math.Round(position.Longitude, 9))] = emptyLocation;
					return emptyLocation;
				}

				var address = addressesFound.Value;

				// A latitude or longitude of exactly 0.0, or a null address inside Some, drops to
				// the empty result at the end.
				if (position.Latitude != 0.0 && position.Longitude != 0.0 && address != null)
				{
					// The key rounds to 6 decimals, so 12.3456789 becomes 12.345679.
					var positionKey = new DevicePosition(Math.Round(position.Latitude, 6), Math.Round(position.Longitude, 6));

					await AwaitAsync(logger.LogMessageAsync("Found gps geolocation"));
					var workflow = JsonConvert.SerializeObject(address.toDeviceLocation(position));

					reportGpsMetrics(reverseGeocodeStatus.CompleteFirst(), positions, GpsRequestType.RetrievingAddress);
					fetchedLocations[positionKey] = workflow;
					return workflow;
				}

				// Metrics are still reported before the empty JSON is returned.
				reportGpsMetrics(reverseGeocodeStatus.CompleteFirst(), positions, GpsRequestType.RetrievingAddress);
				return JsonConvert.SerializeObject(EmptyDeviceLocation(FSharpOption<DateTimeOffset>.Some(DateTimeOffset.UtcNow)));
			});
		}

		internal void sendSegmentGpsMessage<T>(T sender, Segment.Model.Properties props)
		{
			// A General builder is re-initialised as RetrievedGps carrying the caller's
			// properties; the sender is only passed through to the builder.
			var message = SegmentTrackMessageBuilderModule.toMessage(
				new SegmentTrackMessageBuilder(
					sender,
					SegmentEventNameEnum.General,
					null,
					false,
					false,
					false
				)
					.Init(
						SegmentEventNameEnum.RetrievedGps,
						props,
						false,
						false,
						false
					));
			messenger.Publish(message);
		}

		/// <summary>
		/// Invoke the positional listener to subscribe to things
		/// </summary>
		internal void subscribeToLocationUpdate(PrimingSpeed speed)
		{
			// Slow means updates at least 1 minute and 100 metres apart; fast means 100 ms and 1
			// metre.
			TimeSpan time;
			double distance;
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

			// The call is made whether or not the geolocator is already listening, and with the
			// same settings either way. The returned task is not awaited, so a failure to start is
			// not seen here.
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

		/// <summary>
		/// The first update received during fast priming drops to slow listening. Later updates
		/// only log the position and store it.
		/// </summary>
		internal void handleGpsUpdate(PositionEventArgs gpsUpdate)
		{
			// do we have a virgin fast state
			if (state != null && state.ActivityType.Equals(PrimingSpeed.Fast))
			{
				// Stopping is not awaited before the slow subscription starts, so the two calls
				// can overlap.
				geolocator.StopListeningAsync();

				// PrimedAt is kept, so the record still shows when fast priming began.
				state = new LocationManagerState(state.PrimedAt, PrimingSpeed.Slow);
				logger.LogMessage("Location updates slowing down", LogLevel.Debug);
				subscribeToLocationUpdate(PrimingSpeed.Slow);
			}

			logger.LogMessage(
				string.Format(CultureInfo.InvariantCulture, "Received GPS update: {0:F6} {1:F6}", gpsUpdate.Position.Latitude, gpsUpdate.Position.Longitude),
				LogLevel.Debug);
			positionUtil.AddPosition(gpsUpdate.Position);
		}

		/// <summary>
		/// Must run before updates are stored, since it attaches the handler.
		/// </summary>
		internal void subscribeToLocationUpdatesAndIgnore()
		{
			// Each call adds another handler, so calling it twice would store every update twice.
			geolocator.PositionChanged += (sender, gpsUpdate) => handleGpsUpdate(gpsUpdate);

			state = new LocationManagerState(dateTime.UtcNow, PrimingSpeed.Fast);
			subscribeToLocationUpdate(PrimingSpeed.Fast);
		}

		/// <summary>
		/// Unlike Init, this attaches no handler, so positions are stored only after Init has run.
		/// </summary>
		internal void primeLocation()
		{
			state = new LocationManagerState(dateTime.UtcNow, PrimingSpeed.Fast);

			subscribeToLocationUpdate(PrimingSpeed.Fast);
		}
	}
}
