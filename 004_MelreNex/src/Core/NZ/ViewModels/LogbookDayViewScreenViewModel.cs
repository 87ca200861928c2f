/*
 * Drives the screen for one logbook day: it loads the day's entries, work, driving and distance
 * totals, certification state and timeline markers, and lets the driver stage edits as pending
 * updates before publishing them. Most work runs through the messenger. Refresh stamps a new
 * InstanceId and asks the manual-entry manager, on a background task, to build the day's lists,
 * and OnInitDayViewScreenMessage applies only a reply carrying that Id. Staged edits come from
 * PendingEditedEntryMessage or RemoveLogbookEntry, are merged by HandlePendingUpdate, and
 * RunPending rebuilds ActiveEntries in the background. Init must run first, because Refresh and
 * IsPreviewModeActive read Item, and Destroy must run when the screen closes so the subscriptions
 * are released.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Utils.Converters;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.ViewModels;
using MelreNex.Core.Shared.ViewModels.Model;

namespace MelreNex.Core.NZ.ViewModels
{
    public class LogbookDayViewScreenViewModel : MvxViewModel
    {        
        private readonly ILogbookManager _logbookManager;
        private readonly IMvxMessenger _mvxMessenger;
        private readonly ITimelineManager _timelineManager;
        private readonly ITimeManager _timeManager;
        private readonly ILogbookNoteManager _logbookNoteManager;
        private readonly ILogbookManualEntryManager _logbookManualEntryManager;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ILogger _logger;
        private readonly IDriverManager _driverManager;
        /// <summary>
        /// MvvmCross messenger subscriptions are weak by default, so these tokens keep the handlers
        /// alive and are what Destroy passes back to Unsubscribe.
        /// </summary>
        private MvxSubscriptionToken _entriesHaveBeenUpdatedMessageToken;
        private MvxSubscriptionToken _entryNotesUpdatedMessageToken;
        private MvxSubscriptionToken _newDayViewListItemsMessageToken;
        private MvxSubscriptionToken _pendingEditedEntryMessageToken;
        private MvxSubscriptionToken _manualEntryValidationErrorsMessageToken;
        private MvxSubscriptionToken _pendingEntriesPublishedToDatabaseMessageToken;
        private MvxSubscriptionToken _initDayViewScreenMessageToken;
        /// <summary>
        /// True only when the summary day is today's local date, and forced false in preview mode;
        /// CertifyEntriesCommand refuses to certify while it is true.
        /// </summary>
        private bool _isCurrentDay;
        /// <summary>
        /// Pending entries that feed the timeline overlay markers; replaced by
        /// NewDayViewListItemsMessage and emptied by Reset and Destroy.
        /// </summary>
        private List<LogbookEntryWrapper> _filteredPendingEntriesForOverlay;
        /// <summary>
        /// Identifies the latest Refresh request; a DayViewScreenEntriesLoadedMessage whose Id
        /// differs is treated as stale and not applied.
        /// </summary>
        internal Guid InstanceId;
        private bool _isRefreshingView;
        /// <summary>
        /// Pending entries passed to GetDayViewScreenEntries on each Refresh so the rebuilt lists
        /// include unpublished changes.
        /// </summary>
        private List<LogbookEntry> _pendingPeriodEntriesForUi;
        private PeriodTimelinesListItem _periodTimelinesListItem;
        private bool _isEditModeEnabled;
        private bool _isSavedChangesSuccessfully;
        /// <summary>
        /// Edits staged by the driver but not yet written; a non-empty list makes HasPendingEntries
        /// true, which changes how loaded results are applied and how the title reads.
        /// </summary>
        private List<PendingEntryUpdate> _pendingEntries;
        private TimelineViewModel _timelineViewModel;
        private string _title;
        private string _editModeTitle;
        private List<LogbookDayListViewItem> _entries;
        private bool _isCertified;
        private DateTime _summaryDayDate;
        private DateTime _summaryDayDateUtc;
        private double _summaryWorkTime;
        private double _summaryDayDrivingTime;
        private double _summaryDayMilesDriven;
        private MvxCommand<LogbookDayListViewItem> _showEntryCommand;
        private MvxCommand<LogbookDayListViewItem> _enterEditModeCommand;
        private bool _isPublishingChanges;
        private bool _isUpdatingPendingEntries;

        /// <summary>
        /// Subscriptions are made here, so the screen reacts to messages from construction onward;
        /// the lists are created empty so handlers and HasPendingEntries can read them before Init
        /// supplies a day.
        /// </summary>
        public LogbookDayViewScreenViewModel(ILogbookManager logbookManager, IMvxMessenger mvxMessenger,
            ITimelineManager timelineManager, ITimeManager timerManager, ILogbookNoteManager logbookNoteManager,
            ILogbookManualEntryManager logbookManualEntryManager, ICommonFunctions commonFunctions, ILogbookEntryManager logbookEntryManager, ILogger logger, IDriverManager driverManager)
        {
            _logbookManager = logbookManager;
            _mvxMessenger = mvxMessenger;
            _timelineManager = timelineManager;
            _timeManager = timerManager;            
            _logbookNoteManager = logbookNoteManager;
            _logbookManualEntryManager = logbookManualEntryManager;
            _commonFunctions = commonFunctions;
            _logbookEntryManager = logbookEntryManager;
            _logger = logger;
            _driverManager = driverManager;

            AddSubscriptions();
            Entries = new List<LogbookDayListViewItem>();
            PendingEntries = new List<PendingEntryUpdate>();
            _isCurrentDay = false;
            ActiveEntries = new List<LogbookDayListViewItem>();
            _pendingPeriodEntriesForUi = new List<LogbookEntry>();
            _filteredPendingEntriesForOverlay = new List<LogbookEntryWrapper>();

            // Nothing in this class sets these two gates to true, so OpenAddNewEntry and
            // RemoveLogbookEntry do nothing unless a caller enables them.
            AllowAddingEntries = false;
            AllowRemovingEntries = false;
            ShouldShowChangeLog = false;
            IsRefreshingView = false;


        }

        /// <summary>
        /// Written from the background task in RunPending and from the message handlers; in edit
        /// mode with pending changes it becomes the Entries list.
        /// </summary>
        public List<LogbookDayListViewItem> ActiveEntries { get; set; }

        public bool AllowAddingEntries { get; set; }
        public bool AllowRemovingEntries { get; set; }
        public bool ShouldShowChangeLog { get; set; }

        /// <summary>
        /// The UI-facing messages are handled on the main thread, while PendingEditedEntryMessage
        /// and DayViewScreenEntriesLoadedMessage are handled on thread-pool threads, so those two
        /// handlers run off the UI thread.
        /// </summary>
        public void AddSubscriptions()
        {
            _entriesHaveBeenUpdatedMessageToken = _mvxMessenger.SubscribeOnMainThread<EntriesHaveBeenUpdatedMessage>(OnEntriesHaveBeenUpdatedMessage);
            _newDayViewListItemsMessageToken = _mvxMessenger.SubscribeOnMainThread<NewDayViewListItemsMessage>(OnNewDayViewListItemsMessage);            
            _entryNotesUpdatedMessageToken = _mvxMessenger.SubscribeOnMainThread<EntryNotesUpdatedMessage>(OnEntryNotesUpdated);            
            _pendingEditedEntryMessageToken = _mvxMessenger.SubscribeOnThreadPoolThread<PendingEditedEntryMessage>(OnPendingEditedEntryMessage);
            _manualEntryValidationErrorsMessageToken = _mvxMessenger.SubscribeOnMainThread<ManualEntryValidationErrorsMessage>(OnManualEntryValidationErrorsMessage);
            _pendingEntriesPublishedToDatabaseMessageToken = _mvxMessenger.SubscribeOnMainThread<PendingEntriesPublishedToDatabaseMessage>(OnPendingEntriesPublishedToDatabaseMessage);                       
            _initDayViewScreenMessageToken = _mvxMessenger.SubscribeOnThreadPoolThread<DayViewScreenEntriesLoadedMessage>(OnInitDayViewScreenMessage);
        }
        
        /// <summary>
        /// Any change to the stored entries reloads the whole day rather than patching the lists.
        /// </summary>
        private void OnEntriesHaveBeenUpdatedMessage(EntriesHaveBeenUpdatedMessage obj)
        {
            Refresh();
        }

        /// <summary>
        /// Copies the rebuilt pending lists and reloads; the busy flag set by RunPending is cleared
        /// even when the message is null.
        /// </summary>
        private void OnNewDayViewListItemsMessage(NewDayViewListItemsMessage obj)
        {
            if (obj != null)
            {
                ActiveEntries = obj.ActiveEntries;
                _filteredPendingEntriesForOverlay = obj.FilteredPendingEntriesForOverlay;
                _pendingPeriodEntriesForUi = obj.PendingPeriodEntriesForUi;
                Refresh();
            }     
            
            IsUpdatingPendingEntries = false;
        }

        /// <summary>
        /// In preview mode the manager's pending lists and validation result are left untouched, so
        /// closing a preview does not discard edits staged elsewhere.
        /// </summary>
        public void Destroy()
        {
            _mvxMessenger.Unsubscribe<EntriesHaveBeenUpdatedMessage>(_entriesHaveBeenUpdatedMessageToken);
            _mvxMessenger.Unsubscribe<EntryNotesUpdatedMessage>(_entryNotesUpdatedMessageToken);
            _mvxMessenger.Unsubscribe<NewDayViewListItemsMessage>(_newDayViewListItemsMessageToken);
            _mvxMessenger.Unsubscribe<PendingEditedEntryMessage>(_pendingEditedEntryMessageToken);
            _mvxMessenger.Unsubscribe<ManualEntryValidationErrorsMessage>(_manualEntryValidationErrorsMessageToken);
            _mvxMessenger.Unsubscribe<PendingEntriesPublishedToDatabaseMessage>(_pendingEntriesPublishedToDatabaseMessageToken);
            _mvxMessenger.Unsubscribe<DayViewScreenEntriesLoadedMessage>(_initDayViewScreenMessageToken);

            if (!IsPreviewModeActive)
            {
                _logbookManualEntryManager.PendingLogbookEntries.Clear();
                _logbookManualEntryManager.PendingLogbookNotes.Clear();
                _filteredPendingEntriesForOverlay.Clear();
                _pendingPeriodEntriesForUi.Clear();
                _logbookManualEntryManager.ManualEntryValidationResult = null;
            }
            
        }

        /// <summary>
        /// Only a failed result that reports errors is stored on the manager and opens the errors
        /// screen; a null or successful result is ignored.
        /// </summary>
        private void OnManualEntryValidationErrorsMessage(ManualEntryValidationErrorsMessage obj)
        {
            if (obj.Result != null && (!obj.Result.Success && obj.Result.HasErrors))
            {
                _logbookManualEntryManager.ManualEntryValidationResult = obj.Result;
                ShowViewModel<LogbookManualEntryErrorsViewModel>();
            }
        }

        /// <summary>
        /// Preview mode means Item carries a LogbookEntryId, as set by DoSelectItem when opening an
        /// inactive item; Item must be non-null.
        /// </summary>
        public bool IsPreviewModeActive
        {
            get { return !string.IsNullOrEmpty(Item.LogbookEntryId); }
        }

        public bool IsRefreshingView
        {
            get { return _isRefreshingView; }
            set
            {
                _isRefreshingView = value;
                RaisePropertyChanged(() => IsRefreshingView);
            }
        }

        public bool HasPendingEntries
        {
            get { return PendingEntries.Count > 0; }
        }

        /// <summary>
        /// On success, LeaveEditModeAndReset clears all pending state and leaves edit mode before
        /// the success flag is raised; on failure pending edits stay so the driver can retry.
        /// </summary>
        private void OnPendingEntriesPublishedToDatabaseMessage(PendingEntriesPublishedToDatabaseMessage obj)
        {
            IsPublishingChanges = false;

            if (obj.Result.Success) {
                
                LeaveEditModeAndReset();

                IsSavedChangesSuccessfully = true;
            }
            else {
                IsSavedChangesSuccessfully = false;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Remark adjustments bypass the pending list: notes are
        /// written at once and a sync is forced. For other modes a NoChange revision is ignored,
        /// and any other revision is merged into PendingEntries and the day view rebuilt.
        /// </summary>
        internal void OnPendingEditedEntryMessage(PendingEditedEntryMessage obj)
        {
            if (obj.RevisionType != RevisionType.NoChange && obj.ManualEntryMode != ManualEntryMode.RemarkAdjust)
            {
                PendingEntries = _logbookManualEntryManager.HandlePendingUpdate(obj.PendingEntryUpdate, PendingEntries, obj.IsUpdateToExistingPendingUpdate);
                RunPending();
                

            }
            else if (obj.ManualEntryMode == ManualEntryMode.RemarkAdjust) {

                var remarkUpdate = obj.PendingEntryUpdate;
                _logbookManualEntryManager.UpdateLogbookEntryNotesForPendingEntryUpdate(remarkUpdate);                                               
                
                _mvxMessenger.Publish(new LegacyForceStartSyncMessage(this));

            }

        }

        /// <summary>
        /// A stored entry is not deleted here but staged as a Deleted pending update. An entry that
        /// exists only as a pending addition is dropped from both pending lists, so an add followed
        /// by a remove leaves nothing to publish. An unknown id does nothing.
        /// </summary>
        public void RemoveLogbookEntry(string id)
        {
            if (AllowRemovingEntries)
            {
                var entryToRemove = _logbookEntryManager.GetLogbookEntry(id);
                if (entryToRemove != null)
                {
                    var pendingEntry = new PendingEntryUpdate
                    {
                        NotesToAdd = new List<LogbookNote>(),
                        EndOdo = null,
                        NotesToRemove = new List<LogbookNote>(),
                        StartOdo = entryToRemove.Odo,
                        Location = entryToRemove.ManualAddress,
                        RevisionType = RevisionType.Deleted,
                        EntryDateTime = entryToRemove.EntryTimeStamp.GetValueOrDefault(),
                        LogbookEventType = entryToRemove.EventType,
                        OriginalEntry = entryToRemove,
                        ManualEntryMode = ManualEntryMode.Remove
                    };
                    PendingEntries = _logbookManualEntryManager.HandlePendingUpdate(pendingEntry, PendingEntries, false);
                    RunPending();
                    return;
                }
                else
                {
                    entryToRemove = _logbookManualEntryManager.PendingLogbookEntries.Find(t => t.Id == id);
                    if (entryToRemove != null)
                    {
                        _logbookManualEntryManager.PendingLogbookEntries.RemoveAll(t => t.Id == entryToRemove.Id);
                        PendingEntries.RemoveAll(t => t.NewEntry.Id == entryToRemove.Id);
                        RunPending();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the day view with pending changes applied, in the background.
        /// IsUpdatingPendingEntries stays true until the NewDayViewListItemsMessage handler or
        /// Reset clears it.
        /// </summary>
        private void RunPending()
        {
            // Upper bound of the day: a SummaryDayDate at midnight gives 23:59:59 of the same day.
            // The bound is measured from the stored time, so a SummaryDayDate carrying 08:00 would
            // end at 07:59:59 the next day.
            var summaryEndDate = SummaryDayDate.AddHours(23).AddMinutes(59).AddSeconds(59);
            
            IsUpdatingPendingEntries = true;            
            // Read once on the calling thread so the background task uses the value as it was when
            // the rebuild started.
            var showRemovedentries = ShouldShowChangeLog;
            
            BackgroundTask.Run(()=> {
                ActiveEntries = _logbookManualEntryManager.GetPendingDayViewItems(PendingEntries, SummaryDayDate, summaryEndDate, Item, showRemovedentries);
            });
        }

        /// <summary>
        /// Builds the header text. With 3 pending updates the date part reads "for {MMM dd} Pending
        /// (3)". In edit mode only EditModeTitle changes, with the count of active entries, e.g.
        /// "Edit (4) Entries for ...". Otherwise Title starts with "Preview" for read-only days and
        /// with "Entries" for the rest.
        /// </summary>
        private void SetWindowTitle()
        {
            var editedEntriesCount = string.Empty;
            if (HasPendingEntries)
            {
                editedEntriesCount = string.Format("Pending ({0})", PendingEntries.Count);
            }
            // With no pending updates editedEntriesCount is empty, so the text ends with a
            // trailing space; the month name follows the current culture.
            var summaryDate = string.Format("for {0} {1}", SummaryDayDate.Date.ToString("MMM dd"), editedEntriesCount);

            if (IsEditModeEnabled)
            {
                EditModeTitle = string.Format("{0} ({1}) {2} {3}", "Edit", Entries.Count(t => !t.IsInactive), "Entries", summaryDate);
            }
            else
            {
                if (_periodTimelinesListItem.IsNotEditable)
                {
                    Title = string.Format("{0} {1}", "Preview", summaryDate);
                }
                else
                {
                    Title = string.Format("{0} {1}", "Entries", summaryDate);
                }
            }
        }

        /// <summary>
        /// Reloads the notes for the matching list item by converting its model back to a
        /// LogbookEntry. The list reference is unchanged, so the change notification is raised
        /// explicitly to make bindings re-read it.
        /// </summary>
        private void OnEntryNotesUpdated(EntryNotesUpdatedMessage obj)
        {
            if (obj != null)
            {
                var dayListViewItem = Entries.Find(t => t.Model.ID == obj.LogbookEntryId);
                if (dayListViewItem != null)
                {
                    dayListViewItem.Notes = _logbookNoteManager.GetNotesForLogbookEntry(LogbookEntryConverter.ConvertBack(dayListViewItem.Model, _timeManager));
                    RaisePropertyChanged(() => Entries);
                }
            }
        }

        public PeriodTimelinesListItem Item
        {
            get { return _periodTimelinesListItem; }
            set
            {
                _periodTimelinesListItem = value;
                RaisePropertyChanged(() => Item);
            }
        }

        /// <summary>
        /// Item is assigned before SummaryDayDate because the SummaryDayDate setter calls Refresh,
        /// which reads Item. A null item leaves the date unset and starts no load.
        /// </summary>
        public void Init(PeriodTimelinesListItem item)
        {
            Item = item;
            if (Item != null)
            {
                ShouldShowChangeLog = Item.ShouldShowChangeLog;
                                
                SummaryDayDate = Item.TimelineDateTime;
                SummaryDayDateUtc = Item.TimelineDateTimeInUtc;
                if (SummaryDayDate.Date == _timeManager.CurrentDateTimeLocal.Date)
                {
                    _isCurrentDay = true;
                }
                else
                {
                    _isCurrentDay = false;
                }                
            }
        }

        /// <summary>
        /// Opens a second, read-only instance of this screen for the same day with the change log
        /// shown and remarks disabled.
        /// </summary>
        public void ShowChangeLog()
        {
            var parameters = new PeriodTimelinesListItem
            {
                IsNotEditable = true,
                TimelineDateTime = SummaryDayDate,
                TimelineDateTimeInUtc = SummaryDayDateUtc,
                ShouldShowChangeLog = true,
                AllowRemarks = false
            };

            ShowViewModel<LogbookDayViewScreenViewModel>(parameters);
        }

        /// <summary>
        /// Each call issues a new InstanceId, so a slower reply from an earlier call is ignored.
        /// The lambda's arguments are read when the background task runs, not when Refresh is
        /// called. The title is set now from current state and set again when the results arrive.
        /// </summary>
        private void Refresh()
        {
            //A way to check if this is still the 'correct' screen
            InstanceId = Guid.NewGuid();
            
            IsRefreshingView = true;

            BackgroundTask.Run(() => _logbookManualEntryManager.GetDayViewScreenEntries(Item, 
                _timelineManager.TimelineEntryList, _pendingPeriodEntriesForUi, PendingEntries, IsPreviewModeActive,
                IsEditModeEnabled, ShouldShowChangeLog, SummaryDayDate, HasPendingEntries, InstanceId));

            SetWindowTitle();
        }

        /// <summary>
        /// Runs on a thread-pool thread. There are three cases. A preview shows only the active
        /// entries. With no pending edits, Entries takes the full list, which may include inactive
        /// items. With pending edits, the ActiveEntries built by RunPending are kept and the
        /// reply's lists are not used.
        /// </summary>
        internal void OnInitDayViewScreenMessage(DayViewScreenEntriesLoadedMessage obj)
        {
            if (obj.Id == InstanceId)
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                if (IsPreviewModeActive)
                {
                    _isCurrentDay = false;
                    ActiveEntries = new List<LogbookDayListViewItem>(obj.ActiveEntries);
                    Entries = new List<LogbookDayListViewItem>(obj.ActiveEntries);
                }
                else if (!HasPendingEntries)
                {
                    ActiveEntries = new List<LogbookDayListViewItem>(obj.ActiveEntries);
                    Entries = new List<LogbookDayListViewItem>(obj.Entries);
                } 
                else
                {
                    Entries = ActiveEntries;
                }

                // Only the distance total takes converted LogbookEntry objects; the work and
                // driving totals and the certification check use the wrapper list directly.
                IList<LogbookEntry> filteredEntriesForTimeLines = LogbookEntryConverter.ConvertBack(obj.FilteredEntriesForTimeLines, _timeManager);

                SummaryWorkTime = _logbookManager.CalculateWorkHoursForView(obj.FilteredEntriesForTimeLines, SummaryDayDate);
                SummaryDayDrivingTime = _logbookManager.CalculateDrivingHoursForView(obj.FilteredEntriesForTimeLines, SummaryDayDate);
                SummaryDayMilesDriven = _logbookManager.CalculatedTotalDistanceTravelled(filteredEntriesForTimeLines);
                IsCertified = _logbookEntryManager.IsDayAlreadyCertified(obj.FilteredEntriesForTimeLines.Select(filteredEntry => filteredEntry.AssociatedEntry).ToList(), obj.DayListEndDate);

                SetWindowTitle();
                TimelineViewModel.StatusList = _timelineManager.StatusList;
                TimelineViewModel.MarkersList = _timelineManager.GetLogbookTimelineMarkers(SummaryDayDate, obj.FilteredEntriesForTimeLines);
                // Violation markers are limited to violations whose start date equals the summary
                // day; a missing start time counts as DateTime.MinValue and is dropped.
                TimelineViewModel.ViolationMarkersList = obj.FilteredEntriesForTimeLines.FindAll(t => t.EventType == LogbookEventType.Violation && t.StartTime.GetValueOrDefault().Date == SummaryDayDate.Date);                                                                                                                              

                UpdateOverlayEntries(_filteredPendingEntriesForOverlay);

                stopwatch.Stop();
                _logger.LogMessage($"PERFORMANCE ---> {nameof(OnInitDayViewScreenMessage)} took {stopwatch.Elapsed} to run", LogLevel.Info);
            }
            // Cleared for stale replies too, so the busy indicator ends even when a newer load is
            // still in flight.
            IsRefreshingView = false;
        }


        /// <summary>
        /// Overlay markers preview the staged changes on the timeline. Deleted revisions are
        /// removed first so they draw no marker, and with no pending updates the overlay is
        /// emptied.
        /// </summary>
        private void UpdateOverlayEntries(IEnumerable<LogbookEntryWrapper> filteredPendingEntries)
        {
            if (PendingEntries.Count > 0)
            {
                var entries = new List<LogbookEntryWrapper>();
                entries.AddRange(filteredPendingEntries);
                entries.RemoveAll(t => t.RevisionType == RevisionType.Deleted);

                var entriesToShow = _timelineManager.GetFilteredLogbookEntries(entries, SummaryDayDate, true);
                TimelineViewModel.OverlayMarkersList = _timelineManager.GetLogbookTimelineMarkers(SummaryDayDate, entriesToShow);
            } else {
                TimelineViewModel.OverlayMarkersList = new List<LogbookMarkerModel>();
            }
        }

        public List<LogbookDayListViewItem> Entries
        {
            get { return _entries; }
            set
            {
                _entries = value;
                RaisePropertyChanged(() => Entries);
            }
        }

        public bool IsCertified
        {
            get { return _isCertified; }
            set
            {
                _isCertified = value;
                RaisePropertyChanged(() => IsCertified);
            }
        }

        /// <summary>
        /// Every assignment reloads the day, and Refresh runs before the change notification is
        /// raised.
        /// </summary>
        public DateTime SummaryDayDate
        {
            get { return _summaryDayDate; }
            set
            {
                _summaryDayDate = value;
                Refresh();
                RaisePropertyChanged(() => SummaryDayDate);
            }
        }

        public DateTime SummaryDayDateUtc
        {
            get { return _summaryDayDateUtc; }
            set
            {
                _summaryDayDateUtc = value;
                RaisePropertyChanged(() => SummaryDayDateUtc);
            }
        }

        /// <summary>
        /// Turning edit mode off reloads the day so staged rows are replaced by stored data;
        /// turning it on keeps the current lists.
        /// </summary>
        public bool IsEditModeEnabled
        {
            get { return _isEditModeEnabled; }
            set
            {
                _isEditModeEnabled = value;
                if (!_isEditModeEnabled)
                    Refresh();

                RaisePropertyChanged(() => IsEditModeEnabled);
            }
        }

        public bool IsSavedChangesSuccessfully
        {
            get { return _isSavedChangesSuccessfully; }
            set
            {
                _isSavedChangesSuccessfully = value;
                RaisePropertyChanged(() => IsSavedChangesSuccessfully);
            }
        }

        public List<PendingEntryUpdate> PendingEntries
        {
            get { return _pendingEntries; }
            set
            {
                _pendingEntries = value;
                RaisePropertyChanged(() => PendingEntries);
            }
        }

        public double SummaryWorkTime
        {
            get { return _summaryWorkTime; }
            set
            {
                _summaryWorkTime = value;
                RaisePropertyChanged(() => SummaryWorkTime);
            }
        }

        public double SummaryDayDrivingTime
        {
            get { return _summaryDayDrivingTime; }
            set
            {
                _summaryDayDrivingTime = value;
                RaisePropertyChanged(() => SummaryDayDrivingTime);
            }
        }

        public double SummaryDayMilesDriven
        {
            get { return _summaryDayMilesDriven; }
            set
            {
                _summaryDayMilesDriven = value;
                RaisePropertyChanged(() => SummaryDayMilesDriven);
            }
        }

        /// <summary>
        /// Created on first access and reused, so marker lists set by OnInitDayViewScreenMessage
        /// stay on one timeline instance.
        /// </summary>
        public TimelineViewModel TimelineViewModel => _timelineViewModel ?? (_timelineViewModel = new TimelineViewModel());

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string EditModeTitle
        {
            get { return _editModeTitle; }
            set
            {
                _editModeTitle = value;
                RaisePropertyChanged(() => EditModeTitle);
            }
        }

        /// <summary>
        /// A new command is built on every read. Certification is offered for editable days or date
        /// lookups, and never for today.
        /// </summary>
        public ICommand CertifyEntriesCommand
        {
            get
            {
                return new TrackedCommand(() =>
                {
                    if (!_periodTimelinesListItem.IsNotEditable || Item.IsDateLookup)
                    {
                        if (!_isCurrentDay)
                        { 
                            ShowViewModel<CertifyLogbookEntriesScreenViewModel>(new { logbookDate = SummaryDayDate, hasSelectedTime = Item.IsDateLookup });
                        }
                    }
                });
            }
        }

        public ICommand ShowEntryCommand
        {
            get
            {
                // Cached after first read so bindings see one command instance.
                _showEntryCommand = _showEntryCommand ?? new TrackedCommand<LogbookDayListViewItem>(DoSelectItem);
                return _showEntryCommand;
            }
        }

        public ICommand EnterEditModeCommand
        {
            get
            {
                _enterEditModeCommand = _enterEditModeCommand ?? new TrackedCommand<LogbookDayListViewItem>(EnterEditMode);
                return _enterEditModeCommand;
            }
        }

        /// <summary>
        /// Read-only days, and drivers whose DisAllowManualEntries flag is set, cannot enter edit
        /// mode.
        /// </summary>
        private void EnterEditMode(LogbookDayListViewItem item)
        {
            if (_periodTimelinesListItem.IsNotEditable)
            {
                return;
            }
            if (!IsEditModeEnabled && !_driverManager.CurrentDriver.DisAllowManualEntries)
            {                
                IsEditModeEnabled = true;
            }
        }

        /// <summary>
        /// Reset clears pending state and refreshes, then leaving edit mode triggers a second
        /// Refresh; only the reply matching the last InstanceId is applied.
        /// </summary>
        public void LeaveEditModeAndReset()
        {
            Reset();
            LeaveEditMode();
        }

        public void LeaveEditMode()
        {
            IsEditModeEnabled = false;
        }

        /// <summary>
        /// Clears the staged state both here and in the manager, so pending data cannot leak into
        /// the next load. It also drops the busy flags that RunPending and PublishPendingChanges
        /// set.
        /// </summary>
        private void Reset()
        {            
            if (PendingEntries != null)
                PendingEntries.Clear();
            if (_filteredPendingEntriesForOverlay != null)
                _filteredPendingEntriesForOverlay.Clear();
            if (_pendingPeriodEntriesForUi != null)
                _pendingPeriodEntriesForUi.Clear();
            _logbookManualEntryManager.PendingLogbookEntries.Clear();
            _logbookManualEntryManager.PendingLogbookNotes.Clear();
            Refresh();
            IsUpdatingPendingEntries = false;
            IsPublishingChanges = false;
        }

        /// <summary>
        /// Writes staged updates and new pending entries on a background task. Only the
        /// PendingEntriesPublishedToDatabaseMessage handler and Reset clear IsPublishingChanges.
        /// </summary>
        public void PublishPendingChanges()
        {
            IsPublishingChanges = true;
            BackgroundTask.Run(() =>
            {
                _logbookManualEntryManager.PublishPendingManualEntries(PendingEntries, _logbookManualEntryManager.PendingLogbookEntries);
            });
        }

        public bool IsPublishingChanges
        {
            get { return _isPublishingChanges; }
            set
            {
                _isPublishingChanges = value;
                RaisePropertyChanged(() => IsPublishingChanges);
            }
        }

        public bool IsUpdatingPendingEntries
        {
            get { return _isUpdatingPendingEntries; }
            set
            {
                _isUpdatingPendingEntries = value;
                RaisePropertyChanged(() => IsUpdatingPendingEntries);
            }
        }

        /// <summary>
        /// The new-entry editor gets the summary day and the current edit-mode state so it can
        /// place and validate the entry.
        /// </summary>
        public void OpenAddNewEntry()
        {
            if (AllowAddingEntries)
            {
                var dayListViewItem = new LogbookDayListViewItem
                {
                    IsEditModeActive = IsEditModeEnabled,
                    ManualEntryMode = ManualEntryMode.AddNew,
                    DayDateTimeLocal = SummaryDayDate
                };
                ShowViewModel<EditLogbookEntryViewModel>(dayListViewItem);
            }
        }

        /// <summary>
        /// Selection is ignored for certified days and for read-only days that are not showing the
        /// change log.
        /// </summary>
        private void DoSelectItem(LogbookDayListViewItem item)
        {
            if ((IsCertified) || (_periodTimelinesListItem.IsNotEditable && !_periodTimelinesListItem.ShouldShowChangeLog))
            {
                return;
            }

            item.IsEditModeActive = IsEditModeEnabled;

            // Falls back to pending new entries when the id is not in storage, so unpublished rows
            // can also be opened.
            var entry = _logbookEntryManager.GetLogbookEntry(item.ModelId);
            if (entry == null)
                entry = _logbookManualEntryManager.PendingLogbookEntries.Find(t => t.Id == item.ModelId);

            // Period editing stays enabled only for state events whose local timestamp falls on
            // the summary day's day of month. An entry that started at 23:30 the previous day and
            // shows on this day opens with editing off.
            if ((!item.Model.EventType.IsState()) || (item.Model.EventType.IsState() && _timeManager.ToLocalDateTime(entry.EntryTimeStamp).GetValueOrDefault().Day != SummaryDayDate.Day))
            {
                item.IsEditModeActive = false;
            }

            // In edit mode the editor adjusts periods; otherwise it only edits remarks, which
            // OnPendingEditedEntryMessage applies at once instead of staging.
            if (IsEditModeEnabled)
                item.ManualEntryMode = ManualEntryMode.PeriodAdjust;
            else
                item.ManualEntryMode = ManualEntryMode.RemarkAdjust;

            // Inactive items open as a read-only preview of this screen focused on that entry's
            // id, which makes IsPreviewModeActive true there.
            if (item.IsInactive)
            {
                var parameters = new PeriodTimelinesListItem
                {
                    IsNotEditable = true,
                    TimelineDateTimeInUtc = _timeManager.ToUniversalTime(SummaryDayDate),
                    TimelineDateTime = SummaryDayDate,
                    LogbookEntryId = item.Model.AssociatedEntry.Id
                };

                ShowViewModel<LogbookDayViewScreenViewModel>(parameters);
            }
            else if (Item.AllowRemarks)
            {
                item.DayDateTimeLocal = _timeManager.ToLocalDateTime(entry.EntryTimeStamp).GetValueOrDefault();
                ShowViewModel<EditLogbookEntryViewModel>(item);
            }
            

        }
    }
}
