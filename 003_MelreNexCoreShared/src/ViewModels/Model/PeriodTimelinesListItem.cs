/*
 * Holds one timeline row: UTC and local times, an entry id, flags for certification, date lookup,
 * change log, editability and origin, a status array, an action id, and the marker and violation
 * lists.
 */
namespace MelreNex.Core.Shared.ViewModels.Model
{
    using System;
    using System.Collections.Generic;
    using Models;

    public class PeriodTimelinesListItem
    {
        public DateTime TimelineDateTimeInUtc { get; set; }

        public DateTime TimelineDateTime { get; set; }

        public string LogbookEntryId { get; set; }

        public bool IsCertified { get; set; }

        public bool IsDateLookup { get; set; }

        public bool ShouldShowChangeLog { get; set; }

        public bool IsNotEditable { get; set; }

        public string[] StatusList { get; set; }

        public bool IsActionFromDac { get; set; }

        public string ActionId { get; set; }

        /// <summary>
        /// Unlike the other flags, this defaults to true, so remarks are allowed unless it is set
        /// to false.
        /// </summary>
        private bool _allowRemarks = true;
        public bool AllowRemarks
        {
            get => _allowRemarks;
            set => _allowRemarks = value;
        }

        public IList<LogbookMarkerModel> MarkersList { get; set; }

        public IList<LogbookEntryWrapper> ViolationsList { get; set; }
    }
}
