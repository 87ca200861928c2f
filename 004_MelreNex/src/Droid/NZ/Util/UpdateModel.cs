using System;
using Driver.Core;

namespace MelreNex.Droid.NZ.Util
{
    /// <summary>
    /// The app version status the depot last gave, and the date an unsupported version stops working.
    /// </summary>
    public class UpdateModel
    {
        public UpdateStatus Status { get; set; }
        public DateTime? Deadline { get; set; }
    }
}
