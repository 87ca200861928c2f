using System.Collections.Generic;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Droid.NZ.Models
{
    /// <summary>
    /// The entries confirmed on the previous-work screen, handed to the main screen to save.
    /// </summary>
    public class ManualEntryPreviousWorkContext
    {
        public List<LogbookEntryWrapper> EnteredData { get; set; }

        public ManualEntryPreviousWorkContext()
        {
            EnteredData = new List<LogbookEntryWrapper>();
        }
    }
}
