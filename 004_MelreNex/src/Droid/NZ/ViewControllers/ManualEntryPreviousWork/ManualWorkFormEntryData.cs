using System.Collections.Generic;
using Java.Util;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Droid.NZ.ViewControllers.ManualEntryPreviousWork
{
    /// <summary>
    /// One work session typed on the previous-work form, with its notes.
    /// </summary>
    public class ManualWorkFormEntryData
    {
        public Date StartDate { get; set; }
        public Date EndDate { get; set; }
        public List<LogbookNote> Notes { get; set; }

        public ManualWorkFormEntryData()
        {
            Notes = new List<LogbookNote>();
        }
    }
}
