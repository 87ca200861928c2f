/*
 * Implements ITimeManager as a clock frozen at the constructor's instant, which serves as the UTC
 * time and as the start and end times. Local time adds the base offset of a custom zone with no
 * adjustment rules. The timer members do nothing, and IsRunning always returns false.
 */
using System;
using MelreNex.Core.Shared.Managers.Interfaces;

namespace MelreNex.Tests.Shared
{
    /// <summary>
    /// The device clock at a fixed instant and offset.
    /// </summary>
    class FixedClock : ITimeManager
    {
        readonly DateTime _now;

        public FixedClock(DateTime now, TimeSpan offset)
        {
            _now = now;
            CurrentTimeZoneInfo = TimeZoneInfo.CreateCustomTimeZone("test", offset, "test", "test");
        }

        public DateTime UtcNow => _now;
        public DateTime CurrentDateTime => _now;
        public DateTime CurrentDateTimeLocal => ToLocalDateTime(_now);
        public DateTime StartDateTime => _now;
        public DateTime EndDateTime => _now;
        public string CurrentTimeZoneAsText => CurrentTimeZoneInfo.Id;
        public TimeZoneInfo CurrentTimeZoneInfo { get; set; }
        public void StartTimer() { }
        public void StopTimer() { }
        public void ForceUpdate() { }
        public bool IsRunning() => false;
        /// <summary>
        /// Adds the zone's base offset and marks the result Unspecified. For example, 18:00 with a
        /// +12 h offset gives 06:00 on the next day.
        /// </summary>
        public DateTime ToLocalDateTime(DateTime dateTime, TimeZoneInfo timeZone = null) => DateTime.SpecifyKind(dateTime + (timeZone ?? CurrentTimeZoneInfo).BaseUtcOffset, DateTimeKind.Unspecified);
        public DateTime? ToLocalDateTime(DateTime? dateTime, TimeZoneInfo timeZone = null) => dateTime.HasValue ? ToLocalDateTime(dateTime.Value, timeZone) : (DateTime?)null;
        /// <summary>
        /// Subtracts the same offset and keeps the input's Kind.
        /// </summary>
        public DateTime ToUniversalTime(DateTime dateTime, TimeZoneInfo timeZone = null) => dateTime - (timeZone ?? CurrentTimeZoneInfo).BaseUtcOffset;
    }
}
