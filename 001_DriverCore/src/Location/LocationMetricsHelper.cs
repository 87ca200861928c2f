/*
 * Builds the Segment "Retrieved GPS" message and adds spread statistics over the positions'
 * accuracy values. The statistics are computed only from ten positions on. The positions become
 * timestamp-accuracy pairs and pass through SuccessConfirmer.cleanPositions. The code then keeps
 * each difference between consecutive accuracies that lies above 0 and below 500, and summarises
 * the kept values as max, min and mean.
 */
using System;
using System.Linq;
using Driver.Core.Domain;
using Microsoft.FSharp.Collections;
using Plugin.Geolocator.Abstractions;
using static Driver.Core.Types;

namespace Driver.Core.Location {
  public static class LocationMetricsHelper {
    internal const int MinLocationsForSendCalU = 10;
    internal const double MaxLocationsAccuracyForSendCalU = 500.0;
    internal const string Tag = nameof(LocationMetricsHelper);

    /// <summary>
    /// Returns null for an empty list, because Max on an empty double sequence would throw.
    /// </summary>
    internal static double? CalculateMax(FSharpList<double> distanceList) =>
      distanceList.Any() ? distanceList.Max() : (double?)null;

    /// <summary>
    /// Returns the smallest value above zero, and 0 when none is positive.
    /// </summary>
    internal static double CalculateMin(FSharpList<double> distanceList) =>
      distanceList.Where(x => x > 0).DefaultIfEmpty().Min();

    /// <summary>
    /// Uses the same empty guard as CalculateMax; for example, [2, 4] gives 3.
    /// </summary>
    internal static double? CalculateMean(FSharpList<double> distanceList) =>
      distanceList.Any() ? distanceList.Average() : (double?)null;

    /// <summary>
    /// Pairs each position's timestamp with its accuracy, then returns whatever
    /// SuccessConfirmer.cleanPositions makes of that list.
    /// </summary>
    internal static FSharpList<Tuple<DateTimeOffset, double>> toTimestampAndAccuracy(
      FSharpList<Position> positions
    ) => SuccessConfirmer.cleanPositions(
        ListModule.OfSeq(positions.Select(p => new Tuple<DateTimeOffset, double>(
          p.Timestamp, p.Accuracy
        )))
      );

    /// <summary>
    /// A difference needs at least two pairs, so zero or one pair gives an empty list.
    /// </summary>
    internal static FSharpList<double> GetDistanceBtwListOfTimestampAndAccuracy(
      FSharpList<Tuple<DateTimeOffset, double>> timeStampsAndAccuracies
    ) => timeStampsAndAccuracies.Count() > 1
      ? GetDistanceBetweenPositionsInMeter(timeStampsAndAccuracies)
      : EmptyFSharpList<double>();

    /// <summary>
    /// Using the index from Select, pairs element i+1 with element i, subtracts the earlier
    /// accuracy from the later one, and keeps only results above 0 and below 500. For example,
    /// accuracies 20, 35, 30, 700 give 15, -5, 670, and only 15 is kept.
    /// </summary>
    internal static FSharpList<double> GetDistanceBetweenPositionsInMeter(
      FSharpList<Tuple<DateTimeOffset, double>> timestamsAndAccuracies
    ) => Helpers.ToFSharpList(timestamsAndAccuracies
        .Skip(1)
        .Select((t, i) => Tuple.Create(timestamsAndAccuracies[i], t))
        .Select(SubtractPositions)
        .Where(VerifyAccuracy(MaxLocationsAccuracyForSendCalU))
        .Where(x => x > 0)
        .ToList()
      );

    private static double SubtractPositions(
      Tuple<Tuple<DateTimeOffset, double>, Tuple<DateTimeOffset, double>> tupledArg
    ) => tupledArg.Item2.Item2 - tupledArg.Item1.Item2;

    /// <summary>
    /// The comparison is strict, so a difference of exactly 500 is dropped.
    /// </summary>
    internal static Func<double, bool> VerifyAccuracy(double maxAccuracy) => d => d < maxAccuracy;

    internal static Func<double, bool> IsGreaterThanZero => d => d > 0;

    /// <summary>
    /// The GPS metrics message: why positions were asked for, how the reverse geocode went, whether
    /// the driver changed the address, and the spread of the positions' accuracy (from ten positions on).
    /// </summary>
    public static SegmentTrackMessage reportGpsMetrics<T>(T sender, IDeviceInfo device, ReverseGeocodeStatus gpsStatus,
      FSharpList<Position> positions, GpsRequestType requestType, AddressChange addressChange) {
      // With fewer than ten positions no differences are computed, so distance-max and
      // distance-mean are sent as null and distance-min as 0.
      var distances = positions.Length >= MinLocationsForSendCalU
        ? GetDistanceBtwListOfTimestampAndAccuracy(toTimestampAndAccuracy(positions))
        : EmptyFSharpList<double>();
      // These ten properties match RetrievedGps's TotalProperties(10); gps-status is one of two
      // fixed strings, chosen by whether the status is a failed reverse geocode.
      var props = new Segment.Model.Properties {
        { "gps-status", gpsStatus.IsFailedReverseGeocode ? "FailedReverseGeocode" : "ReverseGeocodeNotApplicable" },
        { "request-type", requestType.ToString() },
        { "request-attempts", requestType.GetAttemptCount() },
        { "address-change", addressChange.ToString() },
        { "positions-count", positions.Length },
        { "distance-max", CalculateMax(distances) },
        { "distance-min", CalculateMin(distances) },
        { "distance-mean", CalculateMean(distances) },
        { "gps-enabled", device.IsGpsEnabled() },
        { "device-uptime-minutes", device.UptimeMinutes },
      };
      return new SegmentTrackMessage(sender, SegmentEventNameEnum.RetrievedGps, props, false, false, false);
    }
  }
}
