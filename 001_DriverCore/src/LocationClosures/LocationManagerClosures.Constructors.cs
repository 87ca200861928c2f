/*
 * Constructors for closure objects built around a Driver.Core.Location.LocationManager. Each takes
 * the manager together with the values one step of location work needs: a position, the
 * manual-address flag and text, a retry count, a priming speed with its duration and distance, a
 * reporting dictionary, or an async computation. Each argument is stored in the field of the same
 * name. No constructor checks or changes its arguments, so a null manager or position is kept
 * exactly as given. The classes are internal and sealed, so only code in this assembly can build
 * them.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Plugin.Geolocator.Abstractions;

namespace LocationClosures
{
    static partial class LocationManagerClosures
    {
        internal sealed partial class AddressLookupBody
        {
            /// <summary>
            /// Takes the manager and a position, the same two arguments in the same order as
            /// AddressesHandler, ConnectionStateHandler, GoogleAddressHandler,
            /// HereMapsCredentialsHandler and both metrics pairs.
            /// </summary>
            internal AddressLookupBody(Driver.Core.Location.LocationManager @this, Position position)
            {
                this.@this = @this;
                this.position = position;
            }
        }

        internal sealed partial class AddressesHandler
        {
            internal AddressesHandler(Driver.Core.Location.LocationManager @this, Position position)
            {
                this.@this = @this;
                this.position = position;
            }
        }

        internal sealed partial class CachedAddressBody
        {
            /// <summary>
            /// Takes the manager, the manual-address flag, the manual-address text and the
            /// position, in the same order as LookedUpAddressHandler.
            /// </summary>
            internal CachedAddressBody(Driver.Core.Location.LocationManager @this, bool useManualAddress, string manualAddress, Position position)
            {
                this.@this = @this;
                this.useManualAddress = useManualAddress;
                this.manualAddress = manualAddress;
                this.position = position;
            }
        }

        internal sealed partial class CheckConnectedBody
        {
            /// <summary>
            /// Captures only the manager. FreshPositionHandler, GetLocationBody,
            /// PrimingMetricsReporter, RecentPositionsHandler and StartupMetricsReporter take the
            /// same single argument.
            /// </summary>
            internal CheckConnectedBody(Driver.Core.Location.LocationManager @this)
            {
                this.@this = @this;
            }
        }

        internal sealed partial class ConnectionStateHandler
        {
            internal ConnectionStateHandler(Driver.Core.Location.LocationManager @this, Position position)
            {
                this.@this = @this;
                this.position = position;
            }
        }

        internal sealed partial class CurrentPositionHandler
        {
            /// <summary>
            /// The only constructor that takes the manual-address values without a position.
            /// </summary>
            internal CurrentPositionHandler(Driver.Core.Location.LocationManager @this, bool useManualAddress, string manualAddress)
            {
                this.@this = @this;
                this.useManualAddress = useManualAddress;
                this.manualAddress = manualAddress;
            }
        }

        internal sealed partial class FailedGeocodeMetricsBody
        {
            /// <summary>
            /// FailedGeocodeMetricsBody and FailedGeocodeMetricsReporter take identical arguments,
            /// as do NewLocationMetricsBody and NewLocationMetricsReporter.
            /// </summary>
            internal FailedGeocodeMetricsBody(Driver.Core.Location.LocationManager @this, Position position)
            {
                this.@this = @this;
                this.position = position;
            }
        }

        internal sealed partial class FailedGeocodeMetricsReporter
        {
            internal FailedGeocodeMetricsReporter(Driver.Core.Location.LocationManager @this, Position position)
            {
                this.@this = @this;
                this.position = position;
            }
        }

        internal sealed partial class FreshPositionHandler
        {
            internal FreshPositionHandler(Driver.Core.Location.LocationManager @this)
            {
                this.@this = @this;
            }
        }

        internal sealed partial class GetLocationBody
        {
            internal GetLocationBody(Driver.Core.Location.LocationManager @this)
            {
                this.@this = @this;
            }
        }

        internal sealed partial class GoogleAddressHandler
        {
            internal GoogleAddressHandler(Driver.Core.Location.LocationManager @this, Position position)
            {
                this.@this = @this;
                this.position = position;
            }
        }

        internal sealed partial class HereMapsCredentialsHandler
        {
            internal HereMapsCredentialsHandler(Driver.Core.Location.LocationManager @this, Position position)
            {
                this.@this = @this;
                this.position = position;
            }
        }

        internal sealed partial class LookedUpAddressHandler
        {
            internal LookedUpAddressHandler(Driver.Core.Location.LocationManager @this, bool useManualAddress, string manualAddress, Position position)
            {
                this.@this = @this;
                this.useManualAddress = useManualAddress;
                this.manualAddress = manualAddress;
                this.position = position;
            }
        }

        internal sealed partial class NewLocationMetricsBody
        {
            internal NewLocationMetricsBody(Driver.Core.Location.LocationManager @this, Position position)
            {
                this.@this = @this;
                this.position = position;
            }
        }

        internal sealed partial class NewLocationMetricsReporter
        {
            internal NewLocationMetricsReporter(Driver.Core.Location.LocationManager @this, Position position)
            {
                this.@this = @this;
                this.position = position;
            }
        }

        internal sealed partial class PrimingMetricsReporter
        {
            internal PrimingMetricsReporter(Driver.Core.Location.LocationManager @this)
            {
                this.@this = @this;
            }
        }

        internal sealed partial class RecentPositionsHandler
        {
            internal RecentPositionsHandler(Driver.Core.Location.LocationManager @this)
            {
                this.@this = @this;
            }
        }

        internal sealed partial class ReportMissingCredentials
        {
            /// <summary>
            /// Dictionary is a reference type, so the field holds the caller's own dictionary
            /// instance. Entries the caller adds or removes later are visible through this closure.
            /// </summary>
            internal ReportMissingCredentials(Driver.Core.Location.LocationManager @this, Dictionary<string, string> emptyDict)
            {
                this.@this = @this;
                this.emptyDict = emptyDict;
            }
        }

        internal sealed partial class RetryAfterDelayBody
        {
            /// <summary>
            /// The count is an int, so the field gets the value it had at construction; later
            /// changes to the caller's variable do not reach it. RetryConnectionCheck takes the
            /// same two arguments.
            /// </summary>
            internal RetryAfterDelayBody(Driver.Core.Location.LocationManager @this, int count)
            {
                this.@this = @this;
                this.count = count;
            }
        }

        internal sealed partial class RetryConnectionCheck
        {
            internal RetryConnectionCheck(Driver.Core.Location.LocationManager @this, int count)
            {
                this.@this = @this;
                this.count = count;
            }
        }

        internal sealed partial class StartListeningBody
        {
            /// <summary>
            /// The order is speed, duration, distance, then manager, the same as SubscribeBody.
            /// StopListeningHandler takes the manager first, so check the order at each call site.
            /// </summary>
            internal StartListeningBody(Driver.Core.Location.PrimingSpeed speed, TimeSpan duration, double distance, Driver.Core.Location.LocationManager @this)
            {
                this.speed = speed;
                this.duration = duration;
                this.distance = distance;
                this.@this = @this;
            }
        }

        internal sealed partial class StartListeningHandler
        {
            /// <summary>
            /// StartListeningHandler and SubscribeErrorHandler capture only the speed and the
            /// manager, with speed first.
            /// </summary>
            internal StartListeningHandler(Driver.Core.Location.PrimingSpeed speed, Driver.Core.Location.LocationManager @this)
            {
                this.speed = speed;
                this.@this = @this;
            }
        }

        internal sealed partial class StartupMetricsReporter
        {
            internal StartupMetricsReporter(Driver.Core.Location.LocationManager @this)
            {
                this.@this = @this;
            }
        }

        internal sealed partial class StopListeningHandler
        {
            /// <summary>
            /// Takes the manager first, then speed, duration and distance, the reverse of where
            /// StartListeningBody and SubscribeBody put the manager. TimeSpan and double are value
            /// types, so duration and distance are stored as fixed copies.
            /// </summary>
            internal StopListeningHandler(Driver.Core.Location.LocationManager @this, Driver.Core.Location.PrimingSpeed speed, TimeSpan duration, double distance)
            {
                this.@this = @this;
                this.speed = speed;
                this.duration = duration;
                this.distance = distance;
            }
        }

        internal sealed partial class SubscribeBody
        {
            internal SubscribeBody(Driver.Core.Location.PrimingSpeed speed, TimeSpan duration, double distance, Driver.Core.Location.LocationManager @this)
            {
                this.speed = speed;
                this.duration = duration;
                this.distance = distance;
                this.@this = @this;
            }
        }

        internal sealed partial class SubscribeErrorHandler
        {
            internal SubscribeErrorHandler(Driver.Core.Location.PrimingSpeed speed, Driver.Core.Location.LocationManager @this)
            {
                this.speed = speed;
                this.@this = @this;
            }
        }

        internal sealed partial class SubscribeTryWith
        {
            /// <summary>
            /// The FSharpAsync is stored, not started. An F# async computation runs only when it is
            /// started, and each start runs it afresh.
            /// </summary>
            internal SubscribeTryWith(Driver.Core.Location.PrimingSpeed speed, Driver.Core.Location.LocationManager @this, FSharpAsync<Unit> computation)
            {
                this.speed = speed;
                this.@this = @this;
                this.computation = computation;
            }
        }
    }
}
