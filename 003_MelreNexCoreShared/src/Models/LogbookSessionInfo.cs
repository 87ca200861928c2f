using System;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// The server's view of a driver's login session.
    /// </summary>
    public class LogbookSessionInfo
    {
        public bool IsLogggedIn { get; set; }

        public long DriverId { get; set; }

        public string DeviceIdentifier { get; set; }

        public DateTime? WasValidUntil { get; set; }
    }
}
