/*
 * Holds the helpers and closure classes behind a location manager. They supply orderings for three
 * location record kinds and a mailbox loop that keeps recent GPS positions. Async chains pick a
 * position, reverse geocode it and build a DeviceLocation. Address lookup waits for connectivity,
 * then tries the geolocator, a Google geocoder and a HERE geocoder in turn, and caches the text by
 * coordinates in fetchedLocations. Each async step is a Body class that builds a Bind class, whose
 * binder, a Handler class, picks the next step from the result. Metrics reports run alongside
 * without being awaited, and subscription code starts, restarts and logs geolocator listening.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Cirrious.MvvmCross.Plugins.Messenger;
using Plugin.Geolocator.Abstractions;

namespace LocationClosures
{
    static partial class LocationManagerClosures
    {
        /// <summary>
        /// Orders two LocationGPSOnly values by latitude, then by longitude, then by manualAddress
        /// using an ordinal string compare. The first field that differs decides, and later fields
        /// are never read. Each double step tries &lt;, &gt; and == in turn, so the generic
        /// comparer is reached only when one side is NaN.
        /// </summary>
        internal static int CompareGpsOnly(Driver.Core.Location.LocationGPSOnly @this, Driver.Core.Location.LocationGPSOnly obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int num;
            System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
            double num8 = @this.latitude;
            double num9 = obj.latitude;
            if (num8 < num9)
            {
                int num10 = -1;
                num = num10;
            } else if (num8 > num9)
            {
                int num11 = 1;
                num = num11;
            } else if (num8 == num9)
            {
                int num12 = 0;
                num = num12;
            } else
            {
                int num13 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer, num8, num9);
                num = num13;
            }
            int num4 = num;
            // Any nonzero result ends the comparison here. Only an exact tie on latitude, including
            // NaN against NaN as the generic comparer reports it, moves on to longitude.
            if (num4 < 0)
            {
                int num14 = num4;
                return num14;
            } else
            {
                if (num4 > 0)
                {
                    int num15 = num4;
                    return num15;
                }
            }
            // Second key. It is consulted only when latitude compared equal.
            System.Collections.IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
            double num16 = @this.longitude;
            double num17 = obj.longitude;
            if (num16 < num17)
            {
                int num18 = -1;
                num = num18;
            } else if (num16 > num17)
            {
                int num19 = 1;
                num = num19;
            } else if (num16 == num17)
            {
                int num20 = 0;
                num = num20;
            } else
            {
                // NaN on either side of longitude ends up here, for the same reason as the latitude
                // step.
                int num21 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer2, num16, num17);
                num = num21;
            }
            int num5 = num;
            if (num5 < 0)
            {
                int num22 = num5;
                return num22;
            } else
            {
                if (num5 > 0)
                {
                    int num23 = num5;
                    return num23;
                }
            }
            // Last key. An ordinal compare works on UTF-16 code units, so the order does not change
            // with the device culture. A null manualAddress sorts before any non-null string, and
            // two nulls compare equal.
            return string.CompareOrdinal(@this.manualAddress, obj.manualAddress);
        }
        /// <summary>
        /// Uses the same key order as CompareGpsOnly: latitude, then longitude, then an ordinal
        /// compare of manualAddress. The difference is that the NaN fallback goes to comp, so the
        /// caller's comparer decides where NaN coordinates rank. Example: latitudes 51.5 and 51.5
        /// tie, and longitudes -0.1 and 0.2 then give -1, so manualAddress is never read. With
        /// ordinary finite values the result is the same as CompareGpsOnly, because comp is
        /// consulted only when every &lt;, &gt; and == test fails.
        /// </summary>
        internal static int CompareGpsOnlyWithComparer(System.Collections.IComparer comp, Driver.Core.Location.LocationGPSOnly @this, Driver.Core.Location.LocationGPSOnly objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int num;
            double num2 = @this.latitude;
            double num3 = objTemp.latitude;
            if (num2 < num3)
            {
                int num4 = -1;
                num = num4;
            } else if (num2 > num3)
            {
                int num5 = 1;
                num = num5;
            } else if (num2 == num3)
            {
                int num6 = 0;
                num = num6;
            } else
            {
                // Reached only when NaN is on at least one side. The supplied comparer settles the
                // case, so a comparer that treats NaN differently changes where NaN latitudes
                // sort.
                int num7 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, num2, num3);
                num = num7;
            }
            int num8 = num;
            if (num8 < 0)
            {
                int num9 = num8;
                return num9;
            } else
            {
                if (num8 > 0)
                {
                    int num10 = num8;
                    return num10;
                }
            }
            // Longitude is read only after the latitudes tie exactly. Two records at the same
            // latitude are then ordered by the smaller longitude value first, so -0.5 sorts before
            // 0.3.
            double num11 = @this.longitude;
            double num12 = objTemp.longitude;
            if (num11 < num12)
            {
                int num13 = -1;
                num = num13;
            } else if (num11 > num12)
            {
                int num14 = 1;
                num = num14;
            } else if (num11 == num12)
            {
                int num15 = 0;
                num = num15;
            } else
            {
                int num16 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, num11, num12);
                num = num16;
            }
            int num17 = num;
            if (num17 < 0)
            {
                int num18 = num17;
                return num18;
            } else
            {
                if (num17 > 0)
                {
                    int num19 = num17;
                    return num19;
                }
            }
            // This is the final tie-break. Two records with equal coordinates and the same
            // manualAddress return 0, and an ordinal compare keeps the result the same on every
            // device culture.
            return string.CompareOrdinal(@this.manualAddress, objTemp.manualAddress);
        }
        /// <summary>
        /// Orders LocationGPSGeocoded values by locationText first, with an ordinal string compare,
        /// then by longitude, then by latitude. Unlike the GPS-only ordering, the text decides
        /// before either double is looked at.
        /// </summary>
        internal static int CompareGpsGeocoded(Driver.Core.Location.LocationGPSGeocoded @this, Driver.Core.Location.LocationGPSGeocoded obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            // The text decides first. "Ab" against "Ac" returns a negative value at once, even if
            // the coordinates would order the two records the other way round. Both null compare
            // equal and move on to the coordinates.
            int num = string.CompareOrdinal(@this.locationText, obj.locationText);
            if (num < 0)
            {
                int num2 = num;
                return num2;
            }
            if (num > 0)
            {
                int num3 = num;
                return num3;
            }
            System.Collections.IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
            int num4;
            double num5 = @this.longitude;
            double num6 = obj.longitude;
            if (num5 < num6)
            {
                int num7 = -1;
                num4 = num7;
            }
            else if (num5 > num6)
            {
                int num8 = 1;
                num4 = num8;
            }
            else if (num5 == num6)
            {
                int num9 = 0;
                num4 = num9;
            }
            else
            {
                // Only NaN in longitude reaches this call.
                int num10 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer2, num5, num6);
                num4 = num10;
            }
            int num11 = num4;
            if (num11 < 0)
            {
                int num12 = num11;
                return num12;
            }
            if (num11 > 0)
            {
                int num13 = num11;
                return num13;
            }
            // Latitude is the last key in this ordering, so each branch returns its value directly
            // instead of testing it again. Two records equal in text, longitude and latitude
            // compare 0.
            System.Collections.IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
            double num14 = @this.latitude;
            double num15 = obj.latitude;
            if (num14 < num15)
            {
                int num16 = -1;
                return num16;
            }
            if (num14 > num15)
            {
                int num17 = 1;
                return num17;
            }
            if (num14 == num15)
            {
                int num18 = 0;
                return num18;
            }
            // Reached only when latitude is NaN on at least one side.
            int num19 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer3, num14, num15);
            return num19;
        }
        /// <summary>
        /// Same ordering as CompareGpsGeocoded: locationText, then longitude, then latitude. NaN
        /// cases are settled by the supplied comparer instead of the default one.
        /// </summary>
        internal static int CompareGpsGeocodedWithComparer(System.Collections.IComparer comp, Driver.Core.Location.LocationGPSGeocoded @this, Driver.Core.Location.LocationGPSGeocoded objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            // The ordinal text compare comes first, as in CompareGpsGeocoded. The coordinates
            // matter only when locationText matches exactly, which includes both sides being null.
            int num = string.CompareOrdinal(@this.locationText, objTemp.locationText);
            if (num < 0)
            {
                int num2 = num;
                return num2;
            }
            if (num > 0)
            {
                int num3 = num;
                return num3;
            }
            double num4 = @this.longitude;
            double num5 = objTemp.longitude;
            int num6;
            if (num4 < num5)
            {
                int num7 = -1;
                num6 = num7;
            }
            else if (num4 > num5)
            {
                int num8 = 1;
                num6 = num8;
            }
            else if (num4 == num5)
            {
                int num9 = 0;
                num6 = num9;
            }
            else
            {
                // Only NaN in longitude reaches the supplied comparer.
                int num10 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, num4, num5);
                num6 = num10;
            }
            int num11 = num6;
            if (num11 < 0)
            {
                int num12 = num11;
                return num12;
            }
            if (num11 > 0)
            {
                int num13 = num11;
                return num13;
            }
            // The latitude result is returned as it is, because nothing follows latitude in this
            // ordering.
            double num14 = @this.latitude;
            double num15 = objTemp.latitude;
            if (num14 < num15)
            {
                int num16 = -1;
                return num16;
            }
            if (num14 > num15)
            {
                int num17 = 1;
                return num17;
            }
            if (num14 == num15)
            {
                int num18 = 0;
                return num18;
            }
            // Only NaN in latitude reaches the supplied comparer.
            int num19 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, num14, num15);
            return num19;
        }
        /// <summary>
        /// Orders LocationGPSGeocodedWithManual values by an ordinal compare of locationText, then
        /// longitude, then latitude, then an ordinal compare of manualAddress. The first nonzero
        /// step wins, and later fields are skipped.
        /// </summary>
        internal static int CompareGpsGeocodedWithManual(Driver.Core.Location.LocationGPSGeocodedWithManual @this, Driver.Core.Location.LocationGPSGeocodedWithManual obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            // One != 0 test returns a nonzero text result of either sign. This has the same effect
            // as the separate < and > checks used in the other methods.
            int num = string.CompareOrdinal(@this.locationText, obj.locationText);
            if (num != 0)
            {
                return num;
            }
            System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
            double num8 = @this.longitude;
            double num9 = obj.longitude;
            if (num8 < num9)
            {
                int num10 = -1;
                num = num10;
            } else if (num8 > num9)
            {
                int num11 = 1;
                num = num11;
            } else if (num8 == num9)
            {
                int num12 = 0;
                num = num12;
            } else
            {
                int num13 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer, num8, num9);
                num = num13;
            }
            int num4 = num;
            if (num4 < 0)
            {
                int num14 = num4;
                return num14;
            } else
            {
                if (num4 > 0)
                {
                    int num15 = num4;
                    return num15;
                }
            }
            System.Collections.IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
            double num16 = @this.latitude;
            double num17 = obj.latitude;
            if (num16 < num17)
            {
                int num18 = -1;
                num = num18;
            } else if (num16 > num17)
            {
                int num19 = 1;
                num = num19;
            } else if (num16 == num17)
            {
                int num20 = 0;
                num = num20;
            } else
            {
                // NaN in latitude is settled by the generic comparer, so the ordering stays total.
                int num21 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer2, num16, num17);
                num = num21;
            }
            int num5 = num;
            if (num5 < 0)
            {
                int num22 = num5;
                return num22;
            } else
            {
                if (num5 > 0)
                {
                    int num23 = num5;
                    return num23;
                }
            }
            // Ordinal and culture independent. A null manualAddress sorts before any non-null text.
            return string.CompareOrdinal(@this.manualAddress, obj.manualAddress);
        }
        /// <summary>
        /// Same field order as CompareGpsGeocodedWithManual: locationText, longitude, latitude,
        /// manualAddress. NaN comparisons go to the comparer passed in.
        /// </summary>
        internal static int CompareGpsGeocodedWithManualWithComparer(System.Collections.IComparer comp, Driver.Core.Location.LocationGPSGeocodedWithManual @this, Driver.Core.Location.LocationGPSGeocodedWithManual objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Mirrors CompareGpsGeocodedWithManual step by step: locationText, longitude,
            // latitude, then manualAddress. The only difference is that the NaN branches pass comp
            // instead of the default generic comparer.
            int num = string.CompareOrdinal(@this.locationText, objTemp.locationText);
            if (num != 0)
            {
                return num;
            }
            double num2 = @this.longitude;
            double num3 = objTemp.longitude;
            if (num2 < num3)
            {
                int num4 = -1;
                num = num4;
            } else if (num2 > num3)
            {
                int num5 = 1;
                num = num5;
            } else if (num2 == num3)
            {
                int num6 = 0;
                num = num6;
            } else
            {
                int num7 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, num2, num3);
                num = num7;
            }
            int num8 = num;
            if (num8 < 0)
            {
                int num9 = num8;
                return num9;
            } else
            {
                if (num8 > 0)
                {
                    int num10 = num8;
                    return num10;
                }
            }
            double num11 = @this.latitude;
            double num12 = objTemp.latitude;
            if (num11 < num12)
            {
                int num13 = -1;
                num = num13;
            } else if (num11 > num12)
            {
                int num14 = 1;
                num = num14;
            } else if (num11 == num12)
            {
                int num15 = 0;
                num = num15;
            } else
            {
                int num16 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, num11, num12);
                num = num16;
            }
            int num17 = num;
            if (num17 < 0)
            {
                int num18 = num17;
                return num18;
            } else
            {
                if (num17 > 0)
                {
                    int num19 = num17;
                    return num19;
                }
            }
            return string.CompareOrdinal(@this.manualAddress, objTemp.manualAddress);
        }
        /// <summary>
        /// Builds one turn of the positions agent. Because of the Delay, nothing runs until the
        /// mailbox processor starts the async. Each turn waits for one message, and the handler
        /// then calls PositionsLoop again with the updated list. The list travels as an argument,
        /// so the agent needs no mutable field. No branch ever produces a T value, because every
        /// path recurses, so any T fits the signature.
        /// </summary>
        internal static FSharpAsync<T> PositionsLoop<T>(FSharpMailboxProcessor<Driver.Core.Location.LocationMessage> inbox, FSharpList<Position> positions)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<T>(new PositionsLoopBody<T>(inbox, positions));
        }
        /// <summary>
        /// Polls connectivity one second apart and returns a bool. Trace with count 3 and no
        /// network: the checks at 3, 2 and 1 each fail and sleep 1000 ms. At count 0, IsConnected
        /// is read once more and returned, so false comes after about three seconds. If the network
        /// is connected at any non-zero count, true comes back at once without another read. A
        /// negative count never reaches 0, so it keeps retrying until connected.
        /// </summary>
        internal static FSharpAsync<bool> WaitForConnection(Driver.Core.Location.LocationManager @this, int count)
        {
            Driver.Core.Location.LocationManager instance = @this;
            if (count == 0)
            {
                // Count 0 is the last chance. The current reading is returned as it is, with no
                // metric and no further sleep.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new CheckConnectedBody(instance));
            } else
            {
                if (instance.connectivity.IsConnected)
                {
                    // When the caller starts at 3, as AddressLookupBody does, a count below 3
                    // means at least one one-second wait has already happened. Only connections
                    // found after waiting record the isConnectedRetry metric.
                    if (count < 3)
                    {
                        // Builds the property map from a one-item F# list of pairs and copies it
                        // into a new Dictionary before passing it to TrackWthArgs.
                        instance.metrics.TrackWthArgs("isConnectedRetry", new Dictionary<string, string>(ExtraTopLevelOperators.CreateDictionary<string, string>(FSharpList<Tuple<string, string>>.Cons(new Tuple<string, string>("count", 3.ToString(CultureInfo.InvariantCulture)), FSharpList<Tuple<string, string>>.Empty))));
                    }
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new ConnectedTrueBody());
                } else
                {
                    // Not connected yet: sleep one second, then check again with count reduced by
                    // one.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new RetryAfterDelayBody(@this, count));
                }
            }
        }
        /// <summary>
        /// Drops the exception and yields None. To callers, a failed address lookup looks the same
        /// as a lookup that found no address.
        /// </summary>
        internal static FSharpAsync<FSharpOption<Address>> AddressLookupFailed(Exception _arg6)
        {
            FSharpOption<Address> value = null;
            return AsyncPrimitives.MakeAsync<FSharpOption<Address>>(new FailedAddressResult(value));
        }
        /// <summary>
        /// Builds the key used to pick the best position. A lower Accuracy value wins, and among
        /// equal accuracies the smaller age wins, because tuples compare item by item. Example:
        /// (5.0, 90 s) beats (8.0, 10 s), and (5.0, 10 s) beats (5.0, 90 s). The age is now minus
        /// Timestamp.UtcDateTime, so callers should pass a UTC now.
        /// </summary>
        internal static Tuple<double, TimeSpan> AccuracyAndAge(DateTime now, Position x)
        {
            return new Tuple<double, TimeSpan>(x.Accuracy, now - x.Timestamp.UtcDateTime);
        }
        /// <summary>
        /// Like AddressLookupFailed, turns any exception in position lookup into None and discards
        /// the exception.
        /// </summary>
        internal static FSharpAsync<FSharpOption<Position>> LocationLookupFailed(Exception _arg11)
        {
            FSharpOption<Position> value = null;
            return AsyncPrimitives.MakeAsync<FSharpOption<Position>>(new FailedLocationResult(value));
        }
        /// <summary>
        /// Error path for subscription. It logs the speed with %A, then the exception message and
        /// stack trace on the next line, at Error level. It then completes with unit, so a failed
        /// StartListeningAsync never reaches the caller as an exception.
        /// </summary>
        internal static FSharpAsync<Unit> LogSubscribeError(Driver.Core.Location.LocationManager @this, Driver.Core.Location.PrimingSpeed speed, Exception _arg16)
        {
            Driver.Core.Location.LocationManager strongBinding = @this;
            strongBinding.logger.LogMessage(FSharpFunc<Driver.Core.Location.PrimingSpeed, string>.InvokeFast<string, string>(new SubscribeErrorFormatterStep1(PrintfModule.PrintFormatToStringThen<FSharpFunc<Driver.Core.Location.PrimingSpeed, FSharpFunc<string, FSharpFunc<string, string>>>>(new PrintfFormat<FSharpFunc<Driver.Core.Location.PrimingSpeed, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<Driver.Core.Location.PrimingSpeed, string, string>>("error subscribing to location updates at speed: %A, message:%s\n%s"))), speed, _arg16.Message, _arg16.StackTrace), Driver.Core.LogLevel.Error, null);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        /// <summary>
        /// Returns a deferred async. Nothing is logged and no subscription starts until the result
        /// is run, and each run builds a fresh SubscribeBody.
        /// </summary>
        internal static FSharpAsync<Unit> SubscribeToUpdates(Driver.Core.Location.LocationManager @this, Driver.Core.Location.PrimingSpeed speed, TimeSpan duration, double distance, Unit unitVar0)
        {
            Driver.Core.Location.LocationManager instance = @this;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SubscribeBody(speed, duration, distance, instance));
        }
        /// <summary>
        /// Strictly greater. With a primeLocationDuration of 30 s, exactly 30.0 s since state.primedAt is
        /// not yet expired, while 30.001 s is. Both times come from the injected dateTime service,
        /// so tests can control the result.
        /// </summary>
        internal static bool IsPrimingExpired(Driver.Core.Location.LocationManager @this, Unit unitVar0)
        {
            Driver.Core.Location.LocationManager instance = @this;
            return (instance.dateTime.UtcNow - instance.state.primedAt).TotalSeconds > instance.primeLocationDuration.TotalSeconds;
        }
        /// <summary>
        /// Keeps a position only when its Timestamp.DateTime is strictly later than the cut-off, so
        /// a position stamped exactly at the cut-off is dropped. The cut-off is fixed when the
        /// filter is built, so one filter pass uses a single instant for every item.
        /// </summary>
        [Serializable]
        internal sealed class PositionNewerThanFilter : FSharpFunc<Position, bool>
        {
            public DateTime twoMinutesAgo;
            [DebuggerNonUserCode]
            internal PositionNewerThanFilter(DateTime twoMinutesAgo)
            {
                this.twoMinutesAgo = twoMinutesAgo;
            }
            public override bool Invoke(Position x)
            {
                return LanguagePrimitives.HashCompare.GenericGreaterThanIntrinsic<DateTime>((x.Timestamp).DateTime, twoMinutesAgo);
            }
        }
        /// <summary>
        /// Handles one mailbox message and returns the next turn of the loop. GetPositions replies
        /// with the current list and leaves it unchanged. Every other message is cast to
        /// AddPosition, which trims the list and adds the new position.
        /// </summary>
        [Serializable]
        internal sealed class PositionsMessageHandler<T> : FSharpFunc<Driver.Core.Location.LocationMessage, FSharpAsync<T>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpMailboxProcessor<Driver.Core.Location.LocationMessage> inbox;
            public FSharpList<Position> positions;
            [DebuggerNonUserCode]
            internal PositionsMessageHandler(FSharpMailboxProcessor<Driver.Core.Location.LocationMessage> inbox, FSharpList<Position> positions)
            {
                this.inbox = inbox;
                this.positions = positions;
            }
            public override FSharpAsync<T> Invoke(Driver.Core.Location.LocationMessage _arg1)
            {
                Driver.Core.Location.LocationMessage locationMessage = _arg1;
                if (locationMessage is Driver.Core.Location.LocationMessage.GetPositions getPositions)
                {
                    FSharpAsyncReplyChannel<FSharpList<Position>> replyChannel = getPositions.item;
                    // The reply goes to the waiting caller, and the same list goes to the next
                    // turn. Reads therefore never trim old entries; trimming happens only when a
                    // position is added.
                    replyChannel.Reply(positions);
                    return LocationManagerClosures.PositionsLoop<T>(inbox, positions);
                } else
                {
                    Driver.Core.Location.LocationMessage.AddPosition item = (Driver.Core.Location.LocationMessage.AddPosition)locationMessage;
                    Position x = item.item;
                    FSharpMailboxProcessor<Driver.Core.Location.LocationMessage> inbox_ = inbox;
                    // The cut-off comes from DateTime.UtcNow directly rather than from the
                    // injected dateTime service, so this trim follows the system clock.
                    DateTime twoMinutesAgo = DateTime.UtcNow.AddMinutes(-2.0d);
                    FSharpList<Position> positions_ = ListModule.Filter<Position>(new PositionNewerThanFilter(twoMinutesAgo), positions);
                    FSharpList<Position> newPositions;
                    // New positions are prepended, so the list runs from newest added to earliest
                    // added. When more than 10 entries survive the filter, Reverse, Tail, Reverse
                    // removes the earliest added one before the new position goes on. Trace: 11
                    // survivors become 10, plus the new one gives 11; 10 survivors plus the new
                    // one also give 11. The agent starts from an empty list, so it never holds
                    // more than 11 entries.
                    if (positions_.Length > 10)
                    {
                        newPositions = FSharpList<Position>.Cons(x, ListModule.Reverse<Position>(ListModule.Tail<Position>(ListModule.Reverse<Position>(positions_))));
                    } else
                    {
                        newPositions = FSharpList<Position>.Cons(x, positions_);
                    }
                    return LocationManagerClosures.PositionsLoop<T>(inbox_, newPositions);
                }
            }
        }
        /// <summary>
        /// Async step that waits for the receive computation and hands the message to the binder.
        /// AsyncPrimitives.Bind passes exceptions and cancellation on through ctxt.
        /// </summary>
        [Serializable]
        internal sealed class ReceiveMessageBind<T> : FSharpFunc<AsyncActivation<T>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Driver.Core.Location.LocationMessage> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Driver.Core.Location.LocationMessage, FSharpAsync<T>> binder;
            [DebuggerNonUserCode]
            internal ReceiveMessageBind(FSharpAsync<Driver.Core.Location.LocationMessage> computation, FSharpFunc<Driver.Core.Location.LocationMessage, FSharpAsync<T>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<T> ctxt)
            {
                return AsyncPrimitives.Bind<T, Driver.Core.Location.LocationMessage>(ctxt, this.computation, this.binder);
            }
        }
        /// <summary>
        /// Body of one loop turn, created fresh for each message with the list as it stands at that
        /// moment.
        /// </summary>
        [Serializable]
        internal sealed class PositionsLoopBody<T> : FSharpFunc<Unit, FSharpAsync<T>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpMailboxProcessor<Driver.Core.Location.LocationMessage> inbox;
            public FSharpList<Position> positions;
            [DebuggerNonUserCode]
            internal PositionsLoopBody(FSharpMailboxProcessor<Driver.Core.Location.LocationMessage> inbox, FSharpList<Position> positions)
            {
                this.inbox = inbox;
                this.positions = positions;
            }
            public override FSharpAsync<T> Invoke(Unit unitVar)
            {
                // Receive(null) waits with no timeout, so an idle agent just stays parked until a
                // message arrives.
                FSharpAsync<Driver.Core.Location.LocationMessage> computation = inbox.Receive(null);
                FSharpFunc<Driver.Core.Location.LocationMessage, FSharpAsync<T>> binder = new PositionsMessageHandler<T>(inbox, positions);
                return AsyncPrimitives.MakeAsync<T>(new ReceiveMessageBind<T>(computation, binder));
            }
        }
        /// <summary>
        /// Agent body. It starts the loop with an empty list, so a new agent answers GetPositions
        /// with no positions until something has been added.
        /// </summary>
        [Serializable]
        internal sealed class PositionsAgentBody : FSharpFunc<FSharpMailboxProcessor<Driver.Core.Location.LocationMessage>, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal PositionsAgentBody()
            {
            }
            public override FSharpAsync<Unit> Invoke(FSharpMailboxProcessor<Driver.Core.Location.LocationMessage> inbox)
            {
                return LocationManagerClosures.PositionsLoop<Unit>(inbox, FSharpList<Position>.Empty);
            }
        }
        /// <summary>
        /// Turns a reply channel into a GetPositions message, which is the form a caller needs to
        /// post a request and await the agent's reply.
        /// </summary>
        [Serializable]
        internal sealed class GetPositionsMessageBuilder : FSharpFunc<FSharpAsyncReplyChannel<FSharpList<Position>>, Driver.Core.Location.LocationMessage>
        {
            [DebuggerNonUserCode]
            internal GetPositionsMessageBuilder()
            {
            }
            public override Driver.Core.Location.LocationMessage Invoke(FSharpAsyncReplyChannel<FSharpList<Position>> arg0)
            {
                return Driver.Core.Location.LocationMessage.NewGetPositions(arg0);
            }
        }
        [Serializable]
        internal sealed partial class PrimingMetricsReporter : FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Receives the stored positions and reports them with status
            /// ReverseGeocodeNotApplicable and request type Priming. It then completes with unit.
            /// </summary>
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<Unit> Invoke(FSharpList<Position> _arg19)
            {
                this.@this.reportGpsMetrics(Driver.Core.Location.ReverseGeocodeStatus.ReverseGeocodeNotApplicable, _arg19, Driver.Core.Location.GpsRequestType.Priming);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
        /// <summary>
        /// Runs the positions read, then the metrics reporter on its result.
        /// </summary>
        [Serializable]
        internal sealed class PrimingPositionsBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpList<Position>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder;
            [DebuggerNonUserCode]
            internal PrimingPositionsBind(FSharpAsync<FSharpList<Position>> computation, FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, FSharpList<Position>>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class PrimingMetricsBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The positions are read only when this async runs, so the report reflects the
                // list at that moment rather than when the body was built.
                FSharpAsync<FSharpList<Position>> computation = this.@this.positionUtil.GetPositions();
                FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder = new PrimingMetricsReporter(this.@this);
                return AsyncPrimitives.MakeAsync<Unit>(new PrimingPositionsBind(computation, binder));
            }
        }
        [Serializable]
        internal sealed partial class StartupMetricsReporter : FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Reports the stored positions the same way as PrimingMetricsReporter: status
            /// ReverseGeocodeNotApplicable and request type Priming.
            /// </summary>
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<Unit> Invoke(FSharpList<Position> _arg20)
            {
                this.@this.reportGpsMetrics(Driver.Core.Location.ReverseGeocodeStatus.ReverseGeocodeNotApplicable, _arg20, Driver.Core.Location.GpsRequestType.Priming);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
        [Serializable]
        internal sealed class StartupPositionsBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpList<Position>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder;
            [DebuggerNonUserCode]
            internal StartupPositionsBind(FSharpAsync<FSharpList<Position>> computation, FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, FSharpList<Position>>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class StartupMetricsBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Reads positionUtil when the async runs and binds the list to the startup
                // reporter.
                FSharpAsync<FSharpList<Position>> computation = this.@this.positionUtil.GetPositions();
                FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder = new StartupMetricsReporter(this.@this);
                return AsyncPrimitives.MakeAsync<Unit>(new StartupPositionsBind(computation, binder));
            }
        }
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ReportGpsMetricsAction
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Driver.Core.Location.ReverseGeocodeStatus gpsStatus;
            public FSharpList<Position> positions;
            public Driver.Core.Location.GpsRequestType requestType;
            /// <summary>
            /// Builds a SegmentTrackMessage from the manager, its device, the status, the positions
            /// and the request type, with AddressChange fixed to NotApplicable. It then publishes
            /// the message on the messenger for its subscribers. The manager is reached through its
            /// self-reference cell, passed through CheckThis.
            /// </summary>
            internal void Invoke()
            {
                Driver.Core.SegmentTrackMessage segmentTrackMessage = Driver.Core.Location.LocationMetricsHelper.reportGpsMetrics<Driver.Core.Location.LocationManager>(LanguagePrimitives.IntrinsicFunctions.CheckThis<Driver.Core.Location.LocationManager>(this.@this.@this.contents), this.@this.device, this.gpsStatus, this.positions, this.requestType, Driver.Core.Location.AddressChange.NotApplicable);
                this.@this.messenger.Publish((MvxMessage)segmentTrackMessage);
            }
        }
        [Serializable]
        internal sealed partial class ReportMissingCredentials : FSharpFunc<Exception, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Dictionary<string, string> emptyDict;
            public override Unit Invoke(Exception x)
            {
                // Sends the exception to metrics.Report with an empty property dictionary. The
                // null return is the F# unit value.
                this.@this.metrics.Report(x, emptyDict);
                return null;
            }
        }
        /// <summary>
        /// Completes with the stored option. It is built with None when no HERE credentials are
        /// available.
        /// </summary>
        [Serializable]
        internal sealed class NoHereMapsAddress : FSharpFunc<AsyncActivation<FSharpOption<Address>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Address> value;
            [DebuggerNonUserCode]
            internal NoHereMapsAddress(FSharpOption<Address> value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Address>> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed partial class HereMapsCredentialsHandler : FSharpFunc<FSharpOption<Driver.Core.HereMapsCredentials>, FSharpAsync<FSharpOption<Address>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Position position;
            public override FSharpAsync<FSharpOption<Address>> Invoke(FSharpOption<Driver.Core.HereMapsCredentials> _arg1)
            {
                // A null option is None. With credentials, the HERE geocoder is called with them
                // and the position. Without credentials, no request is made. The
                // MissingCredentials error is converted to an exception, reported if
                // errorToException yields one, and the chain ends with None.
                if (_arg1 != null)
                {
                    FSharpOption<Driver.Core.HereMapsCredentials> option = _arg1;
                    return this.@this.geocoder.ReverseGeocodeWithHereMaps(option.Value, this.position);
                } else
                {
                    Dictionary<string, string> emptyDict = new Dictionary<string, string>();
                    OptionModule.Iterate<Exception>(new ReportMissingCredentials(this.@this, emptyDict), Driver.Core.HereMapsGeocoding.errorToException(Driver.Core.HereMapsGeocoding.GeocodingError.MissingCredentials));
                    FSharpOption<Address> value = null;
                    return AsyncPrimitives.MakeAsync<FSharpOption<Address>>(new NoHereMapsAddress(value));
                }
            }
        }
        /// <summary>
        /// Runs the credentials fetch, then the handler that either geocodes or gives up.
        /// </summary>
        [Serializable]
        internal sealed class HereMapsCredentialsBind : FSharpFunc<AsyncActivation<FSharpOption<Address>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<Driver.Core.HereMapsCredentials>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpOption<Driver.Core.HereMapsCredentials>, FSharpAsync<FSharpOption<Address>>> binder;
            [DebuggerNonUserCode]
            internal HereMapsCredentialsBind(FSharpAsync<FSharpOption<Driver.Core.HereMapsCredentials>> computation, FSharpFunc<FSharpOption<Driver.Core.HereMapsCredentials>, FSharpAsync<FSharpOption<Address>>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Address>> ctxt)
            {
                return AsyncPrimitives.Bind<FSharpOption<Address>, FSharpOption<Driver.Core.HereMapsCredentials>>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class ReverseGeocodeWithHereMapsBody : FSharpFunc<Unit, FSharpAsync<FSharpOption<Address>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Position position;
            public override FSharpAsync<FSharpOption<Address>> Invoke(Unit unitVar)
            {
                // This is the last fallback in the address chain. Credentials are fetched on every
                // call, before any HERE request is made.
                FSharpAsync<FSharpOption<Driver.Core.HereMapsCredentials>> computation = this.@this.hereMaps.GetCredentials();
                FSharpFunc<FSharpOption<Driver.Core.HereMapsCredentials>, FSharpAsync<FSharpOption<Address>>> binder = new HereMapsCredentialsHandler(this.@this, this.position);
                return AsyncPrimitives.MakeAsync<FSharpOption<Address>>(new HereMapsCredentialsBind(computation, binder));
            }
        }
        /// <summary>
        /// Completes with a connectivity reading taken when CheckConnectedBody ran, not when the
        /// result is consumed.
        /// </summary>
        [Serializable]
        internal sealed class ConnectedResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool value;
            [DebuggerNonUserCode]
            internal ConnectedResult(bool value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed partial class CheckConnectedBody : FSharpFunc<Unit, FSharpAsync<bool>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<bool> Invoke(Unit unitVar)
            {
                // The final check at count 0: one reading, with no sleep and no metric.
                bool value = this.@this.connectivity.IsConnected;
                return AsyncPrimitives.MakeAsync<bool>(new ConnectedResult(value));
            }
        }
        /// <summary>
        /// Constant true result, used when a non-zero count finds the network connected.
        /// </summary>
        [Serializable]
        internal sealed class ConnectedTrueResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal ConnectedTrueResult()
            {
            }
            public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
            {
                return ctxt.OnSuccess(true);
            }
        }
        [Serializable]
        internal sealed class ConnectedTrueBody : FSharpFunc<Unit, FSharpAsync<bool>>
        {
            [DebuggerNonUserCode]
            internal ConnectedTrueBody()
            {
            }
            public override FSharpAsync<bool> Invoke(Unit unitVar)
            {
                return AsyncPrimitives.MakeAsync<bool>(new ConnectedTrueResult());
            }
        }
        [Serializable]
        internal sealed partial class RetryConnectionCheck : FSharpFunc<Unit, FSharpAsync<bool>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public int count;
            public override FSharpAsync<bool> Invoke(Unit _arg2)
            {
                // Runs after the one-second sleep and reduces count by one. The recursion ends at
                // 0 or at the first connected reading.
                return LocationManagerClosures.WaitForConnection(this.@this, this.count - 1);
            }
        }
        [Serializable]
        internal sealed class RetryDelayBind : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<bool>> binder;
            [DebuggerNonUserCode]
            internal RetryDelayBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
            {
                return AsyncPrimitives.Bind<bool, Unit>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class RetryAfterDelayBody : FSharpFunc<Unit, FSharpAsync<bool>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public int count;
            public override FSharpAsync<bool> Invoke(Unit unitVar)
            {
                // FSharpAsync.Sleep waits 1000 ms without blocking a thread, and then the binder
                // runs the next check.
                FSharpAsync<Unit> computation = FSharpAsync.Sleep(1000);
                FSharpFunc<Unit, FSharpAsync<bool>> binder = new RetryConnectionCheck(this.@this, this.count);
                return AsyncPrimitives.MakeAsync<bool>(new RetryDelayBind(computation, binder));
            }
        }
        /// <summary>
        /// Result when WaitForConnection returned false: None, and no geocoder is called.
        /// </summary>
        [Serializable]
        internal sealed class NotConnectedAddress : FSharpFunc<AsyncActivation<FSharpOption<Address>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Address> value;
            [DebuggerNonUserCode]
            internal NotConnectedAddress(FSharpOption<Address> value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Address>> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        /// <summary>
        /// Completes with the geolocator's first address. Any later addresses are ignored.
        /// </summary>
        [Serializable]
        internal sealed class FirstAddressResult : FSharpFunc<AsyncActivation<FSharpOption<Address>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Address> value;
            [DebuggerNonUserCode]
            internal FirstAddressResult(FSharpOption<Address> value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Address>> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        /// <summary>
        /// Completes with an address from the Google geocoder, wrapped again as Some.
        /// </summary>
        [Serializable]
        internal sealed class GoogleAddressResult : FSharpFunc<AsyncActivation<FSharpOption<Address>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Address> value;
            [DebuggerNonUserCode]
            internal GoogleAddressResult(FSharpOption<Address> value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Address>> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed partial class GoogleAddressHandler : FSharpFunc<FSharpOption<Address>, FSharpAsync<FSharpOption<Address>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Position position;
            public override FSharpAsync<FSharpOption<Address>> Invoke(FSharpOption<Address> _arg5)
            {
                // A Google result is unwrapped and wrapped again in a new Some. None moves on to
                // the HERE geocoder with the same position.
                if (_arg5 != null)
                {
                    FSharpOption<Address> option = _arg5;
                    Address address = option.Value;
                    FSharpOption<Address> value = FSharpOption<Address>.Some(address);
                    return AsyncPrimitives.MakeAsync<FSharpOption<Address>>(new GoogleAddressResult(value));
                } else
                {
                    return this.@this.reverseGeocodeWithHereMaps(this.position);
                }
            }
        }
        [Serializable]
        internal sealed class GoogleAddressBind : FSharpFunc<AsyncActivation<FSharpOption<Address>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<Address>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpOption<Address>, FSharpAsync<FSharpOption<Address>>> binder;
            [DebuggerNonUserCode]
            internal GoogleAddressBind(FSharpAsync<FSharpOption<Address>> computation, FSharpFunc<FSharpOption<Address>, FSharpAsync<FSharpOption<Address>>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Address>> ctxt)
            {
                return AsyncPrimitives.Bind<FSharpOption<Address>, FSharpOption<Address>>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class AddressesHandler : FSharpFunc<IEnumerable<Address>, FSharpAsync<FSharpOption<Address>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Position position;
            public override FSharpAsync<FSharpOption<Address>> Invoke(IEnumerable<Address> _arg4)
            {
                // The geolocator's sequence is tested for emptiness and then read again by
                // TryHead, so it is enumerated twice. Only an empty result sends the lookup on to
                // Google; an exception here ends the whole lookup with None instead.
                if (!(SeqModule.IsEmpty<Address>(_arg4)))
                {
                    FSharpOption<Address> value = SeqModule.TryHead<Address>(_arg4);
                    return AsyncPrimitives.MakeAsync<FSharpOption<Address>>(new FirstAddressResult(value));
                } else
                {
                    FSharpAsync<FSharpOption<Address>> computation = this.@this.geocoder.ReverseGeocodeWithGoogle(this.position);
                    FSharpFunc<FSharpOption<Address>, FSharpAsync<FSharpOption<Address>>> binder = new GoogleAddressHandler(this.@this, this.position);
                    return AsyncPrimitives.MakeAsync<FSharpOption<Address>>(new GoogleAddressBind(computation, binder));
                }
            }
        }
        [Serializable]
        internal sealed class AddressesBind : FSharpFunc<AsyncActivation<FSharpOption<Address>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<IEnumerable<Address>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<IEnumerable<Address>, FSharpAsync<FSharpOption<Address>>> binder;
            [DebuggerNonUserCode]
            internal AddressesBind(FSharpAsync<IEnumerable<Address>> computation, FSharpFunc<IEnumerable<Address>, FSharpAsync<FSharpOption<Address>>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Address>> ctxt)
            {
                // Awaits the geolocator addresses and hands them to AddressesHandler.
                return AsyncPrimitives.Bind<FSharpOption<Address>, IEnumerable<Address>>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class ConnectionStateHandler : FSharpFunc<bool, FSharpAsync<FSharpOption<Address>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Position position;
            public override FSharpAsync<FSharpOption<Address>> Invoke(bool _arg3)
            {
                // False from WaitForConnection ends the lookup with None. When connected, the
                // platform geolocator is asked first, with no map key.
                if (!_arg3)
                {
                    FSharpOption<Address> value = null;
                    return AsyncPrimitives.MakeAsync<FSharpOption<Address>>(new NotConnectedAddress(value));
                } else
                {
                    FSharpAsync<IEnumerable<Address>> computation = FSharpAsync.AwaitTask<IEnumerable<Address>>(this.@this.geolocator.GetAddressesForPositionAsync(this.position, null));
                    FSharpFunc<IEnumerable<Address>, FSharpAsync<FSharpOption<Address>>> binder = new AddressesHandler(this.@this, this.position);
                    return AsyncPrimitives.MakeAsync<FSharpOption<Address>>(new AddressesBind(computation, binder));
                }
            }
        }
        [Serializable]
        internal sealed class ConnectionStateBind : FSharpFunc<AsyncActivation<FSharpOption<Address>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<bool> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, FSharpAsync<FSharpOption<Address>>> binder;
            [DebuggerNonUserCode]
            internal ConnectionStateBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FSharpOption<Address>>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Address>> ctxt)
            {
                return AsyncPrimitives.Bind<FSharpOption<Address>, bool>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class AddressLookupBody : FSharpFunc<Unit, FSharpAsync<FSharpOption<Address>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Position position;
            public override FSharpAsync<FSharpOption<Address>> Invoke(Unit unitVar)
            {
                // Starts with up to three one-second retries for connectivity. The provider chain
                // then runs: geolocator, then Google, then HERE, each used only when the one
                // before gave no address.
                FSharpAsync<bool> computation = LocationManagerClosures.WaitForConnection(this.@this, 3);
                FSharpFunc<bool, FSharpAsync<FSharpOption<Address>>> binder = new ConnectionStateHandler(this.@this, this.position);
                return AsyncPrimitives.MakeAsync<FSharpOption<Address>>(new ConnectionStateBind(computation, binder));
            }
        }
        /// <summary>
        /// The None completion used by AddressLookupFailed after an exception.
        /// </summary>
        [Serializable]
        internal sealed class FailedAddressResult : FSharpFunc<AsyncActivation<FSharpOption<Address>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Address> value;
            [DebuggerNonUserCode]
            internal FailedAddressResult(FSharpOption<Address> value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Address>> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed class AddressLookupErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<Address>>>>
        {
            [DebuggerNonUserCode]
            internal AddressLookupErrorHandler()
            {
            }
            /// <summary>
            /// Returns Some handler for every exception, so TryWith never rethrows. Any failure in
            /// any provider ends the whole chain with None rather than moving on to the next
            /// provider.
            /// </summary>
            public override FSharpOption<FSharpAsync<FSharpOption<Address>>> Invoke(Exception edi)
            {
                return FSharpOption<FSharpAsync<FSharpOption<Address>>>.Some(LocationManagerClosures.AddressLookupFailed(edi));
            }
        }
        [Serializable]
        internal sealed class AddressLookupTryWith : FSharpFunc<AsyncActivation<FSharpOption<Address>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<Address>> computation;
            [DebuggerNonUserCode]
            internal AddressLookupTryWith(FSharpAsync<FSharpOption<Address>> computation)
            {
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Address>> ctxt)
            {
                // Wraps the whole lookup, so a failure from any step becomes None.
                return AsyncPrimitives.TryWith<FSharpOption<Address>>(ctxt, this.computation, new AddressLookupErrorHandler());
            }
        }
        [Serializable]
        internal sealed partial class AddressForPositionBody : FSharpFunc<Unit, FSharpAsync<FSharpOption<Address>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Position position;
            public override FSharpAsync<FSharpOption<Address>> Invoke(Unit unitVar)
            {
                // The lookup body is delayed inside the try. Exceptions raised while the chain is
                // being built, such as from the geolocator call, are caught as well.
                FSharpAsync<FSharpOption<Address>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<Address>>(new AddressLookupBody(this.@this, this.position));
                return AsyncPrimitives.MakeAsync<FSharpOption<Address>>(new AddressLookupTryWith(computation));
            }
        }
        [Serializable]
        internal sealed class StringFormatterStep2 : FSharpFunc<string, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, string> clo2;
            [DebuggerNonUserCode]
            internal StringFormatterStep2(FSharpFunc<string, string> clo2)
            {
                this.clo2 = clo2;
            }
            public override string Invoke(string arg20)
            {
                return this.clo2.Invoke(arg20);
            }
        }
        /// <summary>
        /// Curried wrapper for the "%s, %s" format. Step1 takes the first string and returns Step2,
        /// which takes the second and produces the text. InvokeFast feeds both arguments in one
        /// call.
        /// </summary>
        [Serializable]
        internal sealed class StringFormatterStep1 : FSharpFunc<string, FSharpFunc<string, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, string>> clo1;
            [DebuggerNonUserCode]
            internal StringFormatterStep1(FSharpFunc<string, FSharpFunc<string, string>> clo1)
            {
                this.clo1 = clo1;
            }
            public override FSharpFunc<string, string> Invoke(string arg10)
            {
                FSharpFunc<string, string> clo2_ = this.clo1.Invoke(arg10);
                return new StringFormatterStep2(clo2_);
            }
        }
        /// <summary>
        /// Completes with a geocoded location made from a fresh lookup.
        /// </summary>
        [Serializable]
        internal sealed class GeocodedLocationResult : FSharpFunc<AsyncActivation<Driver.Core.Location.DeviceLocation>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.DeviceLocation value;
            [DebuggerNonUserCode]
            internal GeocodedLocationResult(Driver.Core.Location.DeviceLocation value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<Driver.Core.Location.DeviceLocation> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        /// <summary>
        /// Completes with a geocoded location that also carries the manual address.
        /// </summary>
        [Serializable]
        internal sealed class GeocodedWithManualLocationResult : FSharpFunc<AsyncActivation<Driver.Core.Location.DeviceLocation>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.DeviceLocation value;
            [DebuggerNonUserCode]
            internal GeocodedWithManualLocationResult(Driver.Core.Location.DeviceLocation value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<Driver.Core.Location.DeviceLocation> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed partial class FailedGeocodeMetricsReporter : FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Position position;
            public override FSharpAsync<Unit> Invoke(FSharpList<Position> _arg8)
            {
                // Reports with status FailedReverseGeocode and a NewLocation request type carrying
                // the position that could not be geocoded.
                this.@this.reportGpsMetrics(Driver.Core.Location.ReverseGeocodeStatus.FailedReverseGeocode, _arg8, Driver.Core.Location.GpsRequestType.NewLocation(this.position));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
        [Serializable]
        internal sealed class FailedGeocodePositionsBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpList<Position>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder;
            [DebuggerNonUserCode]
            internal FailedGeocodePositionsBind(FSharpAsync<FSharpList<Position>> computation, FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, FSharpList<Position>>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class FailedGeocodeMetricsBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Position position;
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Reads the stored positions when it runs and hands them to the failed-geocode
                // reporter.
                FSharpAsync<FSharpList<Position>> computation = this.@this.positionUtil.GetPositions();
                FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder = new FailedGeocodeMetricsReporter(this.@this, this.position);
                return AsyncPrimitives.MakeAsync<Unit>(new FailedGeocodePositionsBind(computation, binder));
            }
        }
        [Serializable]
        internal sealed class CoordinatesFormatterStep2 : FSharpFunc<double, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<double, string> clo2;
            [DebuggerNonUserCode]
            internal CoordinatesFormatterStep2(FSharpFunc<double, string> clo2)
            {
                this.clo2 = clo2;
            }
            public override string Invoke(double arg20)
            {
                return this.clo2.Invoke(arg20);
            }
        }
        /// <summary>
        /// Curried steps for the two %f values, latitude then longitude, in the reverse-geocode
        /// error message.
        /// </summary>
        [Serializable]
        internal sealed class CoordinatesFormatterStep1 : FSharpFunc<double, FSharpFunc<double, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<double, FSharpFunc<double, string>> clo1;
            [DebuggerNonUserCode]
            internal CoordinatesFormatterStep1(FSharpFunc<double, FSharpFunc<double, string>> clo1)
            {
                this.clo1 = clo1;
            }
            public override FSharpFunc<double, string> Invoke(double arg10)
            {
                FSharpFunc<double, string> clo2_ = this.clo1.Invoke(arg10);
                return new CoordinatesFormatterStep2(clo2_);
            }
        }
        /// <summary>
        /// Completes with a GPS-only location when no address text could be found.
        /// </summary>
        [Serializable]
        internal sealed class GpsOnlyLocationResult : FSharpFunc<AsyncActivation<Driver.Core.Location.DeviceLocation>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.DeviceLocation value;
            [DebuggerNonUserCode]
            internal GpsOnlyLocationResult(Driver.Core.Location.DeviceLocation value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<Driver.Core.Location.DeviceLocation> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed partial class LookedUpAddressHandler : FSharpFunc<FSharpOption<Address>, FSharpAsync<Driver.Core.Location.DeviceLocation>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public bool useManualAddress;
            public string manualAddress;
            public Position position;
            public override FSharpAsync<Driver.Core.Location.DeviceLocation> Invoke(FSharpOption<Address> _arg7)
            {
                // Some address yields geocoded text, which is cached and returned. None yields a
                // GPS-only location. Both branches keep the raw coordinates from position.
                if (_arg7 != null)
                {
                    FSharpOption<Address> option = _arg7;
                    Address address = option.Value;
                    FSharpFunc<string, FSharpFunc<string, string>> clo2_3 = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s, %s"));
                    // Example: SubLocality "North" and Locality "Town" give "North, Town". An
                    // empty part leaves a bare separator, so "" and "Town" give ", Town".
                    string value = FSharpFunc<string, string>.InvokeFast<string>(new StringFormatterStep1(clo2_3), address.SubLocality, address.Locality);
                    // Collapses doubled separators when a part already ends in a comma. "North,"
                    // with "Town" gives "North,, Town", which becomes "North, Town", and ", ,"
                    // becomes ", ". Each Replace makes one pass, so a run of three commas still
                    // leaves two.
                    string text = value.Replace(",,", ",").Replace(", ,", ", ");
                    Driver.Core.Location.DevicePosition devicePosition = new Driver.Core.Location.DevicePosition(this.position.Latitude, this.position.Longitude);
                    // Caches the text under the exact coordinates before the result shape is
                    // chosen, so CachedAddressBody can answer the next request for the same point
                    // without a lookup. TryAdd leaves an existing entry unchanged, so the first
                    // text stored for a point is the one that stays.
                    this.@this.fetchedLocations.TryAdd(devicePosition, text);
                    Driver.Core.Location.DeviceLocation location;
                    // useManualAddress only decides the result shape; the geocoded text is the
                    // same either way. Coordinates are passed longitude first, in the order the
                    // record constructors take.
                    if (!this.useManualAddress)
                    {
                        location = Driver.Core.Location.DeviceLocation.NewLocationGPSGeocoded(new Driver.Core.Location.LocationGPSGeocoded(text, devicePosition.longitude, devicePosition.latitude));
                        return AsyncPrimitives.MakeAsync<Driver.Core.Location.DeviceLocation>(new GeocodedLocationResult(location));
                    }
                    location = Driver.Core.Location.DeviceLocation.NewLocationGPSGeocodedWithManual(new Driver.Core.Location.LocationGPSGeocodedWithManual(text, devicePosition.longitude, devicePosition.latitude, this.manualAddress));
                    return AsyncPrimitives.MakeAsync<Driver.Core.Location.DeviceLocation>(new GeocodedWithManualLocationResult(location));
                } else
                {
                    FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new FailedGeocodeMetricsBody(this.@this, this.position));
                    // The failure metrics are started and not awaited, so the caller gets the
                    // GPS-only location without waiting on them.
                    FSharpAsync.Start(computation1, null);
                    FSharpFunc<double, FSharpFunc<double, string>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<double, FSharpFunc<double, string>>>(new PrintfFormat<FSharpFunc<double, FSharpFunc<double, string>>, Unit, string, string, Tuple<double, double>>("Reverse geocode returned empty string for: %f %f"));
                    this.@this.logger.LogMessage(FSharpFunc<double, double>.InvokeFast<string>(new CoordinatesFormatterStep1(format), this.position.Latitude, this.position.Longitude), Driver.Core.LogLevel.Error, null);
                    // The GPS-only result carries manualAddress whatever useManualAddress says.
                    Driver.Core.Location.DeviceLocation location = Driver.Core.Location.DeviceLocation.NewLocationGPSOnly(new Driver.Core.Location.LocationGPSOnly(this.position.Latitude, this.position.Longitude, this.manualAddress));
                    return AsyncPrimitives.MakeAsync<Driver.Core.Location.DeviceLocation>(new GpsOnlyLocationResult(location));
                }
            }
        }
        [Serializable]
        internal sealed class LookedUpAddressBind : FSharpFunc<AsyncActivation<Driver.Core.Location.DeviceLocation>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<Address>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpOption<Address>, FSharpAsync<Driver.Core.Location.DeviceLocation>> binder;
            [DebuggerNonUserCode]
            internal LookedUpAddressBind(FSharpAsync<FSharpOption<Address>> computation, FSharpFunc<FSharpOption<Address>, FSharpAsync<Driver.Core.Location.DeviceLocation>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Driver.Core.Location.DeviceLocation> ctxt)
            {
                return AsyncPrimitives.Bind<Driver.Core.Location.DeviceLocation, FSharpOption<Address>>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class LookupAddressBody : FSharpFunc<Unit, FSharpAsync<Driver.Core.Location.DeviceLocation>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public bool useManualAddress;
            public string manualAddress;
            public Position position;
            public override FSharpAsync<Driver.Core.Location.DeviceLocation> Invoke(Unit unitVar)
            {
                // Hands the address option from getAddressForPosition to LookedUpAddressHandler,
                // together with the manual-address settings and the same position.
                FSharpAsync<FSharpOption<Address>> computation1 = this.@this.getAddressForPosition(this.position);
                FSharpFunc<FSharpOption<Address>, FSharpAsync<Driver.Core.Location.DeviceLocation>> part2 = new LookedUpAddressHandler(this.@this, this.useManualAddress, this.manualAddress, this.position);
                return AsyncPrimitives.MakeAsync<Driver.Core.Location.DeviceLocation>(new LookedUpAddressBind(computation1, part2));
            }
        }
        /// <summary>
        /// Same strict test as PositionNewerThanFilter. Here the cut-off comes from the injected
        /// dateTime service, so tests can move it.
        /// </summary>
        [Serializable]
        internal sealed class RecentPositionFilter : FSharpFunc<Position, bool>
        {
            public DateTime twoMinutesAgo;
            [DebuggerNonUserCode]
            internal RecentPositionFilter(DateTime twoMinutesAgo)
            {
                this.twoMinutesAgo = twoMinutesAgo;
            }
            public override bool Invoke(Position x)
            {
                return LanguagePrimitives.HashCompare.GenericGreaterThanIntrinsic<DateTime>((x.Timestamp).DateTime, twoMinutesAgo);
            }
        }
        /// <summary>
        /// The None result when the device reports that geolocation is disabled or unavailable.
        /// </summary>
        [Serializable]
        internal sealed class UnavailableLocationResult : FSharpFunc<AsyncActivation<FSharpOption<Position>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Position> value;
            [DebuggerNonUserCode]
            internal UnavailableLocationResult(FSharpOption<Position> value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Position>> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        /// <summary>
        /// Adds a freshly fetched position to positionUtil, so later reads of the stored positions
        /// can include it.
        /// </summary>
        [Serializable]
        internal sealed class AddPositionAction : FSharpFunc<Position, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationStateManager objectArg;
            [DebuggerNonUserCode]
            internal AddPositionAction(Driver.Core.Location.LocationStateManager objectArg)
            {
                this.objectArg = objectArg;
            }
            public override Unit Invoke(Position arg00)
            {
                this.objectArg.AddPosition(arg00);
                return null;
            }
        }
        /// <summary>
        /// Completes with the fresh position option, which may be None.
        /// </summary>
        [Serializable]
        internal sealed class FreshPositionResult : FSharpFunc<AsyncActivation<FSharpOption<Position>>, AsyncReturn>
        {
            public FSharpOption<Position> position;
            [DebuggerNonUserCode]
            internal FreshPositionResult(FSharpOption<Position> position)
            {
                this.position = position;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Position>> ctxt)
            {
                return ctxt.OnSuccess(this.position);
            }
        }
        [Serializable]
        internal sealed partial class FreshPositionHandler : FSharpFunc<Position, FSharpAsync<FSharpOption<Position>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<FSharpOption<Position>> Invoke(Position _arg10)
            {
                // OfObj turns a null Position from GetPositionAsync into None. Only a real
                // position is stored and returned.
                FSharpOption<Position> objArg = OptionModule.OfObj<Position>(_arg10);
                Driver.Core.Location.LocationStateManager objectArg = this.@this.positionUtil;
                OptionModule.Iterate<Position>(new AddPositionAction(objectArg), objArg);
                return AsyncPrimitives.MakeAsync<FSharpOption<Position>>(new FreshPositionResult(objArg));
            }
        }
        [Serializable]
        internal sealed class FreshPositionBind : FSharpFunc<AsyncActivation<FSharpOption<Position>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Position> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Position, FSharpAsync<FSharpOption<Position>>> binder;
            [DebuggerNonUserCode]
            internal FreshPositionBind(FSharpAsync<Position> computation, FSharpFunc<Position, FSharpAsync<FSharpOption<Position>>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Position>> ctxt)
            {
                return AsyncPrimitives.Bind<FSharpOption<Position>, Position>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed class BestPositionResult : FSharpFunc<AsyncActivation<FSharpOption<Position>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Position> value;
            [DebuggerNonUserCode]
            internal BestPositionResult(FSharpOption<Position> value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Position>> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed partial class RecentPositionsHandler : FSharpFunc<FSharpList<Position>, FSharpAsync<FSharpOption<Position>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<FSharpOption<Position>> Invoke(FSharpList<Position> _arg9)
            {
                // Only positions from the last two minutes, measured by the injected clock, are
                // candidates.
                DateTime twoMinutesAgo = this.@this.dateTime.UtcNow.AddMinutes(-2.0d);
                FSharpList<Position> list = SeqModule.ToList<Position>(SeqModule.Filter<Position>(new RecentPositionFilter(twoMinutesAgo), _arg9));
                // TailOrNull is null only for the empty list, so this branch runs when no stored
                // position is newer than two minutes.
                if (list.TailOrNull == null)
                {
                    // Both flags must be true before the device is asked. Otherwise a line goes to
                    // Console.Out rather than the logger, and the result is None.
                    if (!(this.@this.geolocator.IsGeolocationEnabled && this.@this.geolocator.IsGeolocationAvailable))
                    {
                        PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> format = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Gelocation is not available");
                        PrintfModule.PrintFormatLineToTextWriter<Unit>(Console.Out, format);
                        FSharpOption<Position> value = null;
                        return AsyncPrimitives.MakeAsync<FSharpOption<Position>>(new UnavailableLocationResult(value));
                    } else
                    {
                        // Waits at most 60 seconds for a fresh fix, with no cancellation token and
                        // no heading. Any exception from it is turned into None by
                        // GetLocationTryWith, which wraps this chain.
                        FSharpAsync<Position> computation = FSharpAsync.AwaitTask<Position>(this.@this.geolocator.GetPositionAsync(new TimeSpan?(TimeSpan.FromSeconds(60.0d)), new CancellationToken?(), false));
                        FSharpFunc<Position, FSharpAsync<FSharpOption<Position>>> binder = new FreshPositionHandler(this.@this);
                        return AsyncPrimitives.MakeAsync<FSharpOption<Position>>(new FreshPositionBind(computation, binder));
                    }
                }
                // A single now is taken for the whole scan, so every age is measured from the same
                // instant.
                DateTime now = this.@this.dateTime.UtcNow;
                FSharpList<Position> clo3_3_ = list.TailOrNull;
                Position clo2_4_ = list.HeadOrDefault;
                Position accPosition = clo2_4_;
                // The scan starts with the head as the best so far, and the loop then visits each
                // remaining element once.
                Tuple<double, TimeSpan> accValue = LocationManagerClosures.AccuracyAndAge(now, clo2_4_);
                FSharpList<Position> clo4_ = clo3_3_;
                FSharpList<Position> clo5_ = clo4_.TailOrNull;
                // clo5_ is the tail of the current cell. It is non-null while clo4_ still holds an
                // element, so the loop stops after the last one. For [a; b] it visits b once; for
                // [a] it does not run.
                while (clo5_ != null)
                {
                    Position clo6_3_ = clo4_.HeadOrDefault;
                    Tuple<double, TimeSpan> value = LocationManagerClosures.AccuracyAndAge(now, clo6_3_);
                    // Strictly less, so on an equal (accuracy, age) pair the earlier list element
                    // stays chosen. Example: a (10.0, 30 s), b (6.0, 50 s), c (6.0, 20 s). b
                    // replaces a on accuracy, then c replaces b because its smaller age breaks the
                    // accuracy tie.
                    if (LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<Tuple<double, TimeSpan>>(value, accValue))
                    {
                        accPosition = clo6_3_;
                        accValue = value;
                    }
                    clo4_ = clo5_;
                    clo5_ = clo4_.TailOrNull;
                }
                Position item = accPosition;
                FSharpOption<Position> value_ = FSharpOption<Position>.Some(item);
                return AsyncPrimitives.MakeAsync<FSharpOption<Position>>(new BestPositionResult(value_));
            }
        }
        [Serializable]
        internal sealed class RecentPositionsBind : FSharpFunc<AsyncActivation<FSharpOption<Position>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpList<Position>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpList<Position>, FSharpAsync<FSharpOption<Position>>> binder;
            [DebuggerNonUserCode]
            internal RecentPositionsBind(FSharpAsync<FSharpList<Position>> computation, FSharpFunc<FSharpList<Position>, FSharpAsync<FSharpOption<Position>>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Position>> ctxt)
            {
                return AsyncPrimitives.Bind<FSharpOption<Position>, FSharpList<Position>>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class GetLocationBody : FSharpFunc<Unit, FSharpAsync<FSharpOption<Position>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<FSharpOption<Position>> Invoke(Unit unitVar)
            {
                // Starts with the stored positions and hands them to RecentPositionsHandler.
                FSharpAsync<FSharpList<Position>> computation = this.@this.positionUtil.GetPositions();
                FSharpFunc<FSharpList<Position>, FSharpAsync<FSharpOption<Position>>> binder = new RecentPositionsHandler(this.@this);
                return AsyncPrimitives.MakeAsync<FSharpOption<Position>>(new RecentPositionsBind(computation, binder));
            }
        }
        /// <summary>
        /// The None completion used after any exception in position lookup.
        /// </summary>
        [Serializable]
        internal sealed class FailedLocationResult : FSharpFunc<AsyncActivation<FSharpOption<Position>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Position> value;
            [DebuggerNonUserCode]
            internal FailedLocationResult(FSharpOption<Position> value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Position>> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed class GetLocationErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<Position>>>>
        {
            [DebuggerNonUserCode]
            internal GetLocationErrorHandler()
            {
            }
            /// <summary>
            /// Returns Some for every exception, so position lookup never throws to its caller. The
            /// exception itself is dropped.
            /// </summary>
            public override FSharpOption<FSharpAsync<FSharpOption<Position>>> Invoke(Exception edi)
            {
                return FSharpOption<FSharpAsync<FSharpOption<Position>>>.Some(LocationManagerClosures.LocationLookupFailed(edi));
            }
        }
        [Serializable]
        internal sealed class GetLocationTryWith : FSharpFunc<AsyncActivation<FSharpOption<Position>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<Position>> computation;
            [DebuggerNonUserCode]
            internal GetLocationTryWith(FSharpAsync<FSharpOption<Position>> computation)
            {
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Position>> ctxt)
            {
                return AsyncPrimitives.TryWith<FSharpOption<Position>>(ctxt, this.computation, new GetLocationErrorHandler());
            }
        }
        [Serializable]
        internal sealed partial class GetLocationTryBody : FSharpFunc<Unit, FSharpAsync<FSharpOption<Position>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<FSharpOption<Position>> Invoke(Unit unitVar)
            {
                // The body is delayed inside the try, so even the first positions read is covered
                // by the handler.
                FSharpAsync<FSharpOption<Position>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<Position>>(new GetLocationBody(this.@this));
                return AsyncPrimitives.MakeAsync<FSharpOption<Position>>(new GetLocationTryWith(computation));
            }
        }
        [Serializable]
        internal sealed partial class NewLocationMetricsReporter : FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Position position;
            public override FSharpAsync<Unit> Invoke(FSharpList<Position> _arg13)
            {
                // Reports with status ReverseGeocodeNotApplicable and a NewLocation request type
                // carrying the chosen position.
                this.@this.reportGpsMetrics(Driver.Core.Location.ReverseGeocodeStatus.ReverseGeocodeNotApplicable, _arg13, Driver.Core.Location.GpsRequestType.NewLocation(this.position));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
        [Serializable]
        internal sealed class NewLocationPositionsBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpList<Position>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder;
            [DebuggerNonUserCode]
            internal NewLocationPositionsBind(FSharpAsync<FSharpList<Position>> computation, FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, FSharpList<Position>>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class NewLocationMetricsBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Position position;
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Reads the stored positions when it runs and hands them to
                // NewLocationMetricsReporter.
                FSharpAsync<FSharpList<Position>> computation = this.@this.positionUtil.GetPositions();
                FSharpFunc<FSharpList<Position>, FSharpAsync<Unit>> binder = new NewLocationMetricsReporter(this.@this, this.position);
                return AsyncPrimitives.MakeAsync<Unit>(new NewLocationPositionsBind(computation, binder));
            }
        }
        [Serializable]
        internal sealed class LastLocationFormatterStep2 : FSharpFunc<double, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<double, string> clo2;
            [DebuggerNonUserCode]
            internal LastLocationFormatterStep2(FSharpFunc<double, string> clo2)
            {
                this.clo2 = clo2;
            }
            public override string Invoke(double arg20)
            {
                return this.clo2.Invoke(arg20);
            }
        }
        /// <summary>
        /// Curried steps for the "Last location is %f %f" debug line, latitude then longitude.
        /// </summary>
        [Serializable]
        internal sealed class LastLocationFormatterStep1 : FSharpFunc<double, FSharpFunc<double, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<double, FSharpFunc<double, string>> clo1;
            [DebuggerNonUserCode]
            internal LastLocationFormatterStep1(FSharpFunc<double, FSharpFunc<double, string>> clo1)
            {
                this.clo1 = clo1;
            }
            public override FSharpFunc<double, string> Invoke(double arg10)
            {
                FSharpFunc<double, string> clo2_ = this.clo1.Invoke(arg10);
                return new LastLocationFormatterStep2(clo2_);
            }
        }
        /// <summary>
        /// Completes with a geocoded location whose text came from the fetchedLocations cache.
        /// </summary>
        [Serializable]
        internal sealed class CachedGeocodedLocationResult : FSharpFunc<AsyncActivation<Driver.Core.Location.DeviceLocation>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.DeviceLocation value;
            [DebuggerNonUserCode]
            internal CachedGeocodedLocationResult(Driver.Core.Location.DeviceLocation value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<Driver.Core.Location.DeviceLocation> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed class CachedGeocodedWithManualLocationResult : FSharpFunc<AsyncActivation<Driver.Core.Location.DeviceLocation>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.DeviceLocation value;
            [DebuggerNonUserCode]
            internal CachedGeocodedWithManualLocationResult(Driver.Core.Location.DeviceLocation value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<Driver.Core.Location.DeviceLocation> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed class DictionaryFailureFormatterStep2 : FSharpFunc<double, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<double, string> clo2;
            [DebuggerNonUserCode]
            internal DictionaryFailureFormatterStep2(FSharpFunc<double, string> clo2)
            {
                this.clo2 = clo2;
            }
            public override string Invoke(double arg20)
            {
                return this.clo2.Invoke(arg20);
            }
        }
        /// <summary>
        /// Curried steps for the error line written when a cached entry cannot be read.
        /// </summary>
        [Serializable]
        internal sealed class DictionaryFailureFormatterStep1 : FSharpFunc<double, FSharpFunc<double, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<double, FSharpFunc<double, string>> clo1;
            [DebuggerNonUserCode]
            internal DictionaryFailureFormatterStep1(FSharpFunc<double, FSharpFunc<double, string>> clo1)
            {
                this.clo1 = clo1;
            }
            public override FSharpFunc<double, string> Invoke(double arg10)
            {
                FSharpFunc<double, string> clo2_ = this.clo1.Invoke(arg10);
                return new DictionaryFailureFormatterStep2(clo2_);
            }
        }
        [Serializable]
        internal sealed partial class CachedAddressBody : FSharpFunc<Unit, FSharpAsync<Driver.Core.Location.DeviceLocation>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public bool useManualAddress;
            public string manualAddress;
            public Position position;
            public override FSharpAsync<Driver.Core.Location.DeviceLocation> Invoke(Unit unitVar)
            {
                PrintfFormat<FSharpFunc<double, FSharpFunc<double, string>>, Unit, string, string, Tuple<double, double>> format = new PrintfFormat<FSharpFunc<double, FSharpFunc<double, string>>, Unit, string, string, Tuple<double, double>>("Last location is %f %f");
                // %f prints six decimal places, so the logged coordinates are rounded even though
                // the cache key uses the full values.
                this.@this.logger.LogMessage(FSharpFunc<double, double>.InvokeFast<string>(new LastLocationFormatterStep1(PrintfModule.PrintFormatToStringThen<FSharpFunc<double, FSharpFunc<double, string>>>(format)), this.position.Latitude, this.position.Longitude), Driver.Core.LogLevel.Debug, null);
                // The cache key is built from the raw coordinates. A hit depends on DevicePosition
                // equality, so a nearby but different reading misses and goes to lookupAddress.
                Driver.Core.Location.DevicePosition devicePosition = new Driver.Core.Location.DevicePosition(this.position.Latitude, this.position.Longitude);
                if (this.@this.fetchedLocations.ContainsKey(devicePosition))
                {
                    string value = null;
                    // ContainsKey and TryGetValue are separate reads. If the entry is gone by the
                    // second read, flag is false and the else branch logs an error and runs a full
                    // lookup.
                    bool flag = this.@this.fetchedLocations.TryGetValue(devicePosition, out value);
                    string str = value;
                    if (flag)
                    {
                        Driver.Core.Location.DeviceLocation location;
                        // Same choice as after a fresh lookup: the manual address decides the
                        // shape, and the cached text and coordinates are used as they are.
                        if (!(this.useManualAddress))
                        {
                            location = Driver.Core.Location.DeviceLocation.NewLocationGPSGeocoded(new Driver.Core.Location.LocationGPSGeocoded(str, devicePosition.longitude, devicePosition.latitude));
                            return AsyncPrimitives.MakeAsync<Driver.Core.Location.DeviceLocation>(new CachedGeocodedLocationResult(location));
                        }
                        location = Driver.Core.Location.DeviceLocation.NewLocationGPSGeocodedWithManual(new Driver.Core.Location.LocationGPSGeocodedWithManual(str, devicePosition.longitude, devicePosition.latitude, this.manualAddress));
                        return AsyncPrimitives.MakeAsync<Driver.Core.Location.DeviceLocation>(new CachedGeocodedWithManualLocationResult(location));
                    } else
                    {
                        PrintfFormat<FSharpFunc<double, FSharpFunc<double, string>>, Unit, string, string, Tuple<double, double>> format_1 = new PrintfFormat<FSharpFunc<double, FSharpFunc<double, string>>, Unit, string, string, Tuple<double, double>>("Failed to get location from dictionary %f %f");
                        this.@this.logger.LogMessage(FSharpFunc<double, double>.InvokeFast<string>(new DictionaryFailureFormatterStep1(PrintfModule.PrintFormatToStringThen<FSharpFunc<double, FSharpFunc<double, string>>>(format_1)), this.position.Latitude, this.position.Longitude), Driver.Core.LogLevel.Error, null);
                        return this.@this.lookupAddress(this.useManualAddress, this.manualAddress, this.position);
                    }
                } else
                {
                    return this.@this.lookupAddress(this.useManualAddress, this.manualAddress, this.position);
                }
            }
        }
        [Serializable]
        internal sealed class CachedAddressContinuation : FSharpFunc<Unit, FSharpAsync<Driver.Core.Location.DeviceLocation>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Driver.Core.Location.DeviceLocation> computation2;
            [DebuggerNonUserCode]
            internal CachedAddressContinuation(FSharpAsync<Driver.Core.Location.DeviceLocation> computation2)
            {
                this.computation2 = computation2;
            }
            /// <summary>
            /// Ignores the unit from the first step and returns the prepared CachedAddressBody
            /// async. That async starts only now, because it was built with Delay.
            /// </summary>
            public override FSharpAsync<Driver.Core.Location.DeviceLocation> Invoke(Unit unitVar0)
            {
                return this.computation2;
            }
        }
        [Serializable]
        internal sealed class MetricsThenAddressBind : FSharpFunc<AsyncActivation<Driver.Core.Location.DeviceLocation>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Driver.Core.Location.DeviceLocation>> part2;
            [DebuggerNonUserCode]
            internal MetricsThenAddressBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Driver.Core.Location.DeviceLocation>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }
            /// <summary>
            /// Runs computation1, here the empty Zero step, and then part2.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Driver.Core.Location.DeviceLocation> ctxt)
            {
                return AsyncPrimitives.Bind<Driver.Core.Location.DeviceLocation, Unit>(ctxt, this.computation1, this.part2);
            }
        }
        /// <summary>
        /// Completes with a manual-only location when no position could be found.
        /// </summary>
        [Serializable]
        internal sealed class ManualLocationResult : FSharpFunc<AsyncActivation<Driver.Core.Location.DeviceLocation>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.DeviceLocation value;
            [DebuggerNonUserCode]
            internal ManualLocationResult(Driver.Core.Location.DeviceLocation value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<Driver.Core.Location.DeviceLocation> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed partial class CurrentPositionHandler : FSharpFunc<FSharpOption<Position>, FSharpAsync<Driver.Core.Location.DeviceLocation>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public bool useManualAddress;
            public string manualAddress;
            public override FSharpAsync<Driver.Core.Location.DeviceLocation> Invoke(FSharpOption<Position> _arg12)
            {
                if (_arg12 != null)
                {
                    FSharpOption<Position> option = _arg12;
                    Position position = option.Value;
                    // An Accuracy above 25 starts NewLocation metrics in the background; exactly
                    // 25.0 does not. The address step runs either way and does not wait for the
                    // metrics.
                    if (position.Accuracy > 25.0d)
                    {
                        FSharpAsync<Unit> metrics = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new NewLocationMetricsBody(this.@this, position));
                        FSharpAsync.Start(metrics, null);
                    }
                    FSharpAsync<Unit> part = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    FSharpAsync<Driver.Core.Location.DeviceLocation> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Driver.Core.Location.DeviceLocation>(new CachedAddressBody(this.@this, this.useManualAddress, this.manualAddress, position));
                    FSharpFunc<Unit, FSharpAsync<Driver.Core.Location.DeviceLocation>> part2 = new CachedAddressContinuation(computation2);
                    return AsyncPrimitives.MakeAsync<Driver.Core.Location.DeviceLocation>(new MetricsThenAddressBind(part, part2));
                } else
                {
                    // No position at all falls back to a manual location built from manualAddress,
                    // even when useManualAddress is false.
                    this.@this.logger.LogMessage("Unable to find current locaton", Driver.Core.LogLevel.Error, null);
                    Driver.Core.Location.DeviceLocation location = Driver.Core.Location.DeviceLocation.NewLocationManual(this.manualAddress);
                    return AsyncPrimitives.MakeAsync<Driver.Core.Location.DeviceLocation>(new ManualLocationResult(location));
                }
            }
        }
        [Serializable]
        internal sealed class CurrentPositionBind : FSharpFunc<AsyncActivation<Driver.Core.Location.DeviceLocation>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<Position>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpOption<Position>, FSharpAsync<Driver.Core.Location.DeviceLocation>> binder;
            [DebuggerNonUserCode]
            internal CurrentPositionBind(FSharpAsync<FSharpOption<Position>> computation, FSharpFunc<FSharpOption<Position>, FSharpAsync<Driver.Core.Location.DeviceLocation>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Driver.Core.Location.DeviceLocation> ctxt)
            {
                return AsyncPrimitives.Bind<Driver.Core.Location.DeviceLocation, FSharpOption<Position>>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class GetGpsLocationBody : FSharpFunc<Unit, FSharpAsync<Driver.Core.Location.DeviceLocation>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public bool useManualAddress;
            public string manualAddress;
            public override FSharpAsync<Driver.Core.Location.DeviceLocation> Invoke(Unit unitVar)
            {
                // Entry of the GPS location chain. The position option from getLocation goes to
                // CurrentPositionHandler along with the manual-address settings.
                FSharpAsync<FSharpOption<Position>> computation = this.@this.getLocation();
                FSharpFunc<FSharpOption<Position>, FSharpAsync<Driver.Core.Location.DeviceLocation>> binder = new CurrentPositionHandler(this.@this, this.useManualAddress, this.manualAddress);
                return AsyncPrimitives.MakeAsync<Driver.Core.Location.DeviceLocation>(new CurrentPositionBind(computation, binder));
            }
        }
        [Serializable]
        internal sealed class AddressTextResult : FSharpFunc<AsyncActivation<string>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string value;
            [DebuggerNonUserCode]
            internal AddressTextResult(string value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
            {
                return ctxt.OnSuccess(this.value);
            }
        }
        [Serializable]
        internal sealed class AddressTextSelector : FSharpFunc<Driver.Core.Location.DeviceLocation, FSharpAsync<string>>
        {
            [DebuggerNonUserCode]
            internal AddressTextSelector()
            {
            }
            public override FSharpAsync<string> Invoke(Driver.Core.Location.DeviceLocation _arg14)
            {
                string value;
                // Only the two geocoded cases carry text, and every other case gives "". An empty
                // string therefore means there was no geocoded address, not an error.
                if (_arg14 is Driver.Core.Location.DeviceLocation.LocationGPSGeocoded geocoded)
                {
                    value = geocoded.item.locationText;
                } else if (_arg14 is Driver.Core.Location.DeviceLocation.LocationGPSGeocodedWithManual geocodedWithManual)
                {
                    value = geocodedWithManual.item.locationText;
                } else
                {
                    value = "";
                }
                string str = value;
                return AsyncPrimitives.MakeAsync<string>(new AddressTextResult(str));
            }
        }
        [Serializable]
        internal sealed class AddressTextBind : FSharpFunc<AsyncActivation<string>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Driver.Core.Location.DeviceLocation> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Driver.Core.Location.DeviceLocation, FSharpAsync<string>> binder;
            [DebuggerNonUserCode]
            internal AddressTextBind(FSharpAsync<Driver.Core.Location.DeviceLocation> computation, FSharpFunc<Driver.Core.Location.DeviceLocation, FSharpAsync<string>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
            {
                return AsyncPrimitives.Bind<string, Driver.Core.Location.DeviceLocation>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class GetAddressTextBody : FSharpFunc<Unit, FSharpAsync<string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<string> Invoke(Unit unitVar)
            {
                // Asks for a GPS location with useManualAddress false and an empty manual address,
                // because only the geocoded text is used from the result.
                FSharpAsync<Driver.Core.Location.DeviceLocation> computation = this.@this.getGpsLocation(false, "");
                FSharpFunc<Driver.Core.Location.DeviceLocation, FSharpAsync<string>> binder = new AddressTextSelector();
                return AsyncPrimitives.MakeAsync<string>(new AddressTextBind(computation, binder));
            }
        }
        [Serializable]
        internal sealed class SubscribedFormatterStep2 : FSharpFunc<bool, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, string> clo2;
            [DebuggerNonUserCode]
            internal SubscribedFormatterStep2(FSharpFunc<bool, string> clo2)
            {
                this.clo2 = clo2;
            }
            public override string Invoke(bool arg20)
            {
                return this.clo2.Invoke(arg20);
            }
        }
        /// <summary>
        /// Curried steps for the subscription log line. %A prints the PrimingSpeed value in F#
        /// structured form, and %b prints the bool as true or false.
        /// </summary>
        [Serializable]
        internal sealed class SubscribedFormatterStep1 : FSharpFunc<Driver.Core.Location.PrimingSpeed, FSharpFunc<bool, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Driver.Core.Location.PrimingSpeed, FSharpFunc<bool, string>> clo1;
            [DebuggerNonUserCode]
            internal SubscribedFormatterStep1(FSharpFunc<Driver.Core.Location.PrimingSpeed, FSharpFunc<bool, string>> clo1)
            {
                this.clo1 = clo1;
            }
            public override FSharpFunc<bool, string> Invoke(Driver.Core.Location.PrimingSpeed arg10)
            {
                FSharpFunc<bool, string> clo2_ = this.clo1.Invoke(arg10);
                return new SubscribedFormatterStep2(clo2_);
            }
        }
        [Serializable]
        internal sealed partial class StartListeningHandler : FSharpFunc<bool, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.PrimingSpeed speed;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<Unit> Invoke(bool _arg15)
            {
                PrintfFormat<FSharpFunc<Driver.Core.Location.PrimingSpeed, FSharpFunc<bool, string>>, Unit, string, string, Tuple<Driver.Core.Location.PrimingSpeed, bool>> format = new PrintfFormat<FSharpFunc<Driver.Core.Location.PrimingSpeed, FSharpFunc<bool, string>>, Unit, string, string, Tuple<Driver.Core.Location.PrimingSpeed, bool>>("Subscribing to location updates at speed: %A, completed: %b");
                // Logs the bool that StartListeningAsync returned, at Debug level. A false result
                // is only logged, and the subscription step still completes normally.
                this.@this.logger.LogMessage(FSharpFunc<Driver.Core.Location.PrimingSpeed, bool>.InvokeFast<string>(new SubscribedFormatterStep1(PrintfModule.PrintFormatToStringThen<FSharpFunc<Driver.Core.Location.PrimingSpeed, FSharpFunc<bool, string>>>(format)), speed, _arg15), Driver.Core.LogLevel.Debug, null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
        [Serializable]
        internal sealed class StartListeningBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<bool> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, FSharpAsync<Unit>> binder;
            [DebuggerNonUserCode]
            internal StartListeningBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class StartListeningBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.PrimingSpeed speed;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TimeSpan duration;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double distance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Starts geolocator listening with duration as the minimum time and distance as
                // the minimum distance between updates, with no heading and default listener
                // settings. The task is awaited inside SubscribeTryWith, so its exceptions reach
                // LogSubscribeError.
                FSharpAsync<bool> computation = FSharpAsync.AwaitTask<bool>(this.@this.geolocator.StartListeningAsync(duration, distance, false, null));
                FSharpFunc<bool, FSharpAsync<Unit>> binder = new StartListeningHandler(speed, this.@this);
                return AsyncPrimitives.MakeAsync<Unit>(new StartListeningBind(computation, binder));
            }
        }
        [Serializable]
        internal sealed class SubscribeErrorFormatterStep3 : FSharpFunc<string, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, string> clo3;
            [DebuggerNonUserCode]
            internal SubscribeErrorFormatterStep3(FSharpFunc<string, string> clo3)
            {
                this.clo3 = clo3;
            }
            public override string Invoke(string arg30)
            {
                return this.clo3.Invoke(arg30);
            }
        }
        [Serializable]
        internal sealed class SubscribeErrorFormatterStep2 : FSharpFunc<string, FSharpFunc<string, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, string>> clo2;
            [DebuggerNonUserCode]
            internal SubscribeErrorFormatterStep2(FSharpFunc<string, FSharpFunc<string, string>> clo2)
            {
                this.clo2 = clo2;
            }
            public override FSharpFunc<string, string> Invoke(string arg20)
            {
                FSharpFunc<string, string> clo3_ = this.clo2.Invoke(arg20);
                return new SubscribeErrorFormatterStep3(clo3_);
            }
        }
        /// <summary>
        /// Three-step curried formatter for the subscribe error line: speed first, then the
        /// message, then the stack trace.
        /// </summary>
        [Serializable]
        internal sealed class SubscribeErrorFormatterStep1 : FSharpFunc<Driver.Core.Location.PrimingSpeed, FSharpFunc<string, FSharpFunc<string, string>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Driver.Core.Location.PrimingSpeed, FSharpFunc<string, FSharpFunc<string, string>>> clo1;
            [DebuggerNonUserCode]
            internal SubscribeErrorFormatterStep1(FSharpFunc<Driver.Core.Location.PrimingSpeed, FSharpFunc<string, FSharpFunc<string, string>>> clo1)
            {
                this.clo1 = clo1;
            }
            public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(Driver.Core.Location.PrimingSpeed arg10)
            {
                FSharpFunc<string, FSharpFunc<string, string>> clo2_ = this.clo1.Invoke(arg10);
                return new SubscribeErrorFormatterStep2(clo2_);
            }
        }
        [Serializable]
        internal sealed partial class SubscribeErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.PrimingSpeed speed;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception edi)
            {
                // Returns Some for every exception, so each subscription error is logged and
                // swallowed.
                return FSharpOption<FSharpAsync<Unit>>.Some(LocationManagerClosures.LogSubscribeError(this.@this, speed, edi));
            }
        }
        [Serializable]
        internal sealed partial class SubscribeTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.PrimingSpeed speed;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // The try covers only the delayed StartListeningBody, so the debug line written in
                // SubscribeBody sits outside it.
                return AsyncPrimitives.TryWith<Unit>(ctxt, this.computation, new SubscribeErrorHandler(this.speed, this.@this));
            }
        }
        [Serializable]
        internal sealed partial class SubscribeBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.PrimingSpeed speed;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TimeSpan duration;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double distance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // This debug line is written when the async starts, before the try. Failures after
                // it are caught by SubscribeTryWith.
                this.@this.logger.LogMessage("Attempting to subscribe to location updates", Driver.Core.LogLevel.Debug, null);
                FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StartListeningBody(this.speed, this.duration, this.distance, this.@this));
                return AsyncPrimitives.MakeAsync<Unit>(new SubscribeTryWith(this.speed, this.@this, computation));
            }
        }
        [Serializable]
        internal sealed class ResubscribeDoneResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal ResubscribeDoneResult()
            {
            }
            /// <summary>
            /// Final step of a resubscribe. It completes with unit however the new subscription
            /// went, since SubscribeToUpdates already swallows its own errors.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return ctxt.OnSuccess(null);
            }
        }
        [Serializable]
        internal sealed class ResubscribeDoneBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal ResubscribeDoneBody()
            {
            }
            public override FSharpAsync<Unit> Invoke(Unit _arg18)
            {
                return AsyncPrimitives.MakeAsync<Unit>(new ResubscribeDoneResult());
            }
        }
        [Serializable]
        internal sealed class ResubscribeBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
            [DebuggerNonUserCode]
            internal ResubscribeBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class StopListeningHandler : FSharpFunc<bool, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Driver.Core.Location.PrimingSpeed speed;
            public TimeSpan duration;
            public double distance;
            public override FSharpAsync<Unit> Invoke(bool _arg17)
            {
                // The stop result is logged and then ignored. A false result still goes on to
                // subscribe again with the same speed, duration and distance.
                this.@this.logger.LogMessage(PrintfModule.PrintFormatToStringThen<FSharpFunc<bool, string>>(new PrintfFormat<FSharpFunc<bool, string>, Unit, string, string, bool>("Unsubscribing from location updates with result:%b")).Invoke(_arg17), Driver.Core.LogLevel.Debug, null);
                this.@this.logger.LogMessage("Attempting to subscribe to location updates....", Driver.Core.LogLevel.Debug, null);
                FSharpAsync<Unit> computation = LocationManagerClosures.SubscribeToUpdates(this.@this, this.speed, this.duration, this.distance, null);
                FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ResubscribeDoneBody();
                return AsyncPrimitives.MakeAsync<Unit>(new ResubscribeBind(computation, binder));
            }
        }
        [Serializable]
        internal sealed class StopListeningBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<bool> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, FSharpAsync<Unit>> binder;
            [DebuggerNonUserCode]
            internal StopListeningBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
            }
        }
        [Serializable]
        internal sealed partial class ResubscribeBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public Driver.Core.Location.PrimingSpeed speed;
            public TimeSpan duration;
            public double distance;
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Listening is stopped before it is started again. No try/with wraps
                // StopListeningAsync here, so an exception from it ends this async before the new
                // subscription is attempted.
                FSharpAsync<bool> computation = FSharpAsync.AwaitTask<bool>(this.@this.geolocator.StopListeningAsync());
                FSharpFunc<bool, FSharpAsync<Unit>> binder = new StopListeningHandler(this.@this, this.speed, this.duration, this.distance);
                return AsyncPrimitives.MakeAsync<Unit>(new StopListeningBind(computation, binder));
            }
        }
        [Serializable]
        internal sealed class GpsUpdateFormatterStep2 : FSharpFunc<double, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<double, string> clo2;
            [DebuggerNonUserCode]
            internal GpsUpdateFormatterStep2(FSharpFunc<double, string> clo2)
            {
                this.clo2 = clo2;
            }
            public override string Invoke(double arg20)
            {
                return this.clo2.Invoke(arg20);
            }
        }
        /// <summary>
        /// Curried wrappers for a two-number format. Step1 takes the first double and returns
        /// Step2, which takes the second.
        /// </summary>
        [Serializable]
        internal sealed class GpsUpdateFormatterStep1 : FSharpFunc<double, FSharpFunc<double, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<double, FSharpFunc<double, string>> clo1;
            [DebuggerNonUserCode]
            internal GpsUpdateFormatterStep1(FSharpFunc<double, FSharpFunc<double, string>> clo1)
            {
                this.clo1 = clo1;
            }
            public override FSharpFunc<double, string> Invoke(double arg10)
            {
                FSharpFunc<double, string> clo2_ = this.clo1.Invoke(arg10);
                return new GpsUpdateFormatterStep2(clo2_);
            }
        }
        /// <summary>
        /// Attaches a handler to the geolocator's PositionChanged event.
        /// RemovePositionChangedHandler detaches it with -=, which only works when it is given the
        /// same delegate instance that was added.
        /// </summary>
        [Serializable]
        internal sealed class AddPositionChangedHandler : FSharpFunc<EventHandler<PositionEventArgs>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IGeolocator eventTarget;
            [DebuggerNonUserCode]
            internal AddPositionChangedHandler(IGeolocator eventTarget)
            {
                this.eventTarget = eventTarget;
            }
            public override Unit Invoke(EventHandler<PositionEventArgs> eventDelegate)
            {
                this.eventTarget.PositionChanged += eventDelegate;
                return null;
            }
        }
        [Serializable]
        internal sealed class RemovePositionChangedHandler : FSharpFunc<EventHandler<PositionEventArgs>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IGeolocator eventTarget;
            [DebuggerNonUserCode]
            internal RemovePositionChangedHandler(IGeolocator eventTarget)
            {
                this.eventTarget = eventTarget;
            }
            public override Unit Invoke(EventHandler<PositionEventArgs> eventDelegate)
            {
                this.eventTarget.PositionChanged -= eventDelegate;
                return null;
            }
        }
        /// <summary>
        /// Adapts a curried F# callback to the (sender, args) delegate shape. InvokeFast passes
        /// both arguments in one call.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PositionChangedInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<object, FSharpFunc<PositionEventArgs, Unit>> callback;
            public PositionChangedInvoker(FSharpFunc<object, FSharpFunc<PositionEventArgs, Unit>> callback)
            {
                this.callback = callback;
            }
            internal void Invoke(object delegateArg0, PositionEventArgs delegateArg1)
            {
                FSharpFunc<object, PositionEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
            }
        }
        [Serializable]
        internal sealed class PositionChangedDelegateBuilder : FSharpFunc<FSharpFunc<object, FSharpFunc<PositionEventArgs, Unit>>, EventHandler<PositionEventArgs>>
        {
            [DebuggerNonUserCode]
            internal PositionChangedDelegateBuilder()
            {
            }
            /// <summary>
            /// Each call wraps the callback in a new invoker and a new delegate. Building twice
            /// from the same callback therefore gives two delegates that do not match each other
            /// for removal.
            /// </summary>
            public override EventHandler<PositionEventArgs> Invoke(FSharpFunc<object, FSharpFunc<PositionEventArgs, Unit>> callback)
            {
                return new EventHandler<PositionEventArgs>(new PositionChangedInvoker(callback).Invoke);
            }
        }
        [Serializable]
        internal sealed partial class GpsUpdateHandler : FSharpFunc<PositionEventArgs, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Driver.Core.Location.LocationManager @this;
            public override Unit Invoke(PositionEventArgs gpsUpdate)
            {
                // Forwards each PositionChanged event's args to handleGpsUpdate. The sender is not
                // passed on.
                this.@this.handleGpsUpdate(gpsUpdate);
                return null;
            }
        }
    }
}
