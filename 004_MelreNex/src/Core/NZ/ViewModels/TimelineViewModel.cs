/*
 * Holds the four collections that a day's timeline view binds to. Each setter replaces the whole
 * collection and raises a change notice for it. This class does not fill them; whoever owns the
 * timeline assigns them. Changes made inside an already assigned list raise no notice from this
 * class, so the list has to be assigned again for the bound view to hear about it.
 */
using System.Collections.Generic;
using Cirrious.MvvmCross.ViewModels;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.NZ.ViewModels
{
    /// <summary>
    /// The day's timeline: its status rows, markers, overlay markers and violation markers.
    /// </summary>
    public class TimelineViewModel : MvxViewModel
    {
        private string[] _statusList;
        private IList<LogbookMarkerModel> _markersList;
        private IList<LogbookMarkerModel> _overlayMarkersList;
        /// <summary>
        /// Violation markers are entry wrappers, not marker models like the other two lists.
        /// </summary>
        private IList<LogbookEntryWrapper> _violationMarkersList;

        public string[] StatusList
        {
            get { return _statusList; }
            set { _statusList = value; RaisePropertyChanged(() => StatusList); }
        }

        public IList<LogbookMarkerModel> MarkersList
        {
            get { return _markersList; }
            set { _markersList = value; RaisePropertyChanged(() => MarkersList); }
        }

        public IList<LogbookMarkerModel> OverlayMarkersList
        {
            get { return _overlayMarkersList; }
            set { _overlayMarkersList = value; RaisePropertyChanged(() => OverlayMarkersList); }
        }

        public IList<LogbookEntryWrapper> ViolationMarkersList
        {
            get { return _violationMarkersList; }
            set { _violationMarkersList = value; RaisePropertyChanged(() => ViolationMarkersList); }
        }
    }
}
