using Driver.Core;
using System;
using System.Linq;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    /// <summary>
    /// This time manager keeps the time sync witg the web server by reading the timestamp from headers of every request
    /// 
    /// 
    /// We assume that the native device DateTimeOffset.Now gives the correct system time of the device without issue as we're using an
    /// offset for the difference btween the web server time and the device time.
    /// </summary>
    public interface ITimeManager : IDateTime
    {
        /// <summary>
        /// Starts a timer until get the new snapshot
        /// </summary>
        void StartTimer();

        /// <summary>
        /// Stops the timer
        /// </summary>
        void StopTimer();

        /// <summary>
        /// Forces the timemanager to read the endpoint for the local hosts settings
        /// </summary>
        void ForceUpdate();

        /// <summary>
        /// Returns if the timer is running or not, basically whether a snapshot is in process or complete
        /// </summary>
        bool IsRunning();

        /// <summary>
        /// Gets the text value for the current timezone
        /// </summary>
        string CurrentTimeZoneAsText { get; }

        /// <summary>
        /// Gets or sets the Current RemoteDateTime property
        /// </summary>
        DateTime CurrentDateTime { get; }

        /// <summary>
        /// Gets or sets the Current RemoteDateTime in device local timezone
        /// </summary>
        DateTime CurrentDateTimeLocal { get; }

        /// <summary>
        /// Gets the start time of the last snapshot
        /// </summary>
        DateTime StartDateTime { get; }

        /// <summary>
        /// Gets the end time of the last snapshot
        /// </summary>
        DateTime EndDateTime { get; }

        /// <summary>
        /// Gets the current time zone info value
        /// </summary>
        TimeZoneInfo CurrentTimeZoneInfo { get; set; }

        /// <summary>
        /// Converts the given dateTime value to local time zone
        /// </summary>
        /// <param name="dateTime">DateTime to be converted</param>
        /// <param name="timeZone">TimeZone value</param>
        /// <returns>DateTime with local timezone</returns>
        DateTime ToLocalDateTime(DateTime dateTime, TimeZoneInfo timeZone = null);

        /// <summary>
        /// Overload for ToLocalDateTime(DateTime dateTime, TimeZoneInfo timeZone = null)
        /// </summary>
        DateTime? ToLocalDateTime(DateTime? dateTime, TimeZoneInfo timeZone = null);

        /// <summary>
        /// Converts a date time to Universal Time
        /// </summary>
        DateTime ToUniversalTime(DateTime dateTime, TimeZoneInfo timeZone = null);
    }
}
