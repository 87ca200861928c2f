/*
 * Supplies the current time as the device's UTC clock shifted by an offset to the server's clock.
 * It also converts between UTC and a settable time zone, which is the device's local zone by
 * default. The start and stop timer stamps its times from the same corrected clock.
 */
using System;
using Cirrious.CrossCore;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// The device clock corrected by the offset to the server's time, which ForceUpdate reads
    /// from the server.
    /// </summary>
    public class TimeManager : ITimeManager
    {
        /// <summary>
        /// Zero until ForceUpdate succeeds; a failed server call leaves the last offset in place.
        /// </summary>
        TimeSpan _serverOffset = TimeSpan.Zero;
        bool _isRunning;

        public TimeZoneInfo CurrentTimeZoneInfo { get; set; } = TimeZoneInfo.Local;

        public string CurrentTimeZoneAsText => CurrentTimeZoneInfo.StandardName;

        /// <summary>
        /// Example: the device clock reads 10:00:00 UTC and the server read 10:00:30 when measured,
        /// so the offset is +30 s and UtcNow reads 10:00:30.
        /// </summary>
        public DateTime UtcNow => DateTime.UtcNow + _serverOffset;

        /// <summary>
        /// Despite the name, this is UTC; use CurrentDateTimeLocal for the zone's time.
        /// </summary>
        public DateTime CurrentDateTime => UtcNow;

        public DateTime CurrentDateTimeLocal => ToLocalDateTime(UtcNow);

        public DateTime StartDateTime { get; private set; }

        public DateTime EndDateTime { get; private set; }

        public void StartTimer()
        {
            StartDateTime = CurrentDateTime;
            _isRunning = true;
        }

        public void StopTimer()
        {
            EndDateTime = CurrentDateTime;
            _isRunning = false;
        }

        public bool IsRunning()
        {
            return _isRunning;
        }

        public void ForceUpdate()
        {
            var serverTime = Mvx.Resolve<IWebServiceManager>().GetServerTime();
            if (serverTime.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.Ok)
            {
                _serverOffset = serverTime.Data.ToUniversalTime() - DateTime.UtcNow;
            }
        }

        public DateTime ToLocalDateTime(DateTime dateTime, TimeZoneInfo timeZone = null)
        {
            // The value is relabelled as UTC without being shifted, so it is read as UTC whatever
            // Kind it carried.
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc), timeZone ?? CurrentTimeZoneInfo);
        }

        public DateTime? ToLocalDateTime(DateTime? dateTime, TimeZoneInfo timeZone = null)
        {
            return dateTime.HasValue ? ToLocalDateTime(dateTime.Value, timeZone) : (DateTime?)null;
        }

        public DateTime ToUniversalTime(DateTime dateTime, TimeZoneInfo timeZone = null)
        {
            // The value is relabelled Unspecified so it is read as wall-clock time in the zone,
            // whatever Kind it carried.
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), timeZone ?? CurrentTimeZoneInfo);
        }
    }
}
