using System;
using Driver.Core;

namespace MelreNex.Droid.NZ.Util
{
    /// <summary>
    /// The last app version status the server gave, and the deadline of a deprecated version.
    /// </summary>
    public class UpdateModel
    {
        public UpdateStatus Status { get; set; }
        public DateTime? Deadline { get; set; }
    }
}
