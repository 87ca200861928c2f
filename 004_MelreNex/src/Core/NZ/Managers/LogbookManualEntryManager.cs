using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Logging;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.RuleExecuter;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Comparers;
using MelreNex.Core.Shared.Utils.Converters;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Core.Shared.ViewModels.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelreNex.Core.NZ.Managers
{
    public class LogbookManualEntryManager : ILogbookManualEntryManager
    {
        #region Dependent Managers
        private readonly IMvxMessenger _mvxMessenger;

        private readonly ILogbookManager _logbookManager;

        private readonly ILogbookNoteManager _logbookNoteManager;

        private readonly ILogbookEntryManager _logbookEntryManager;

        private readonly ILogger _logger;

        private readonly ITimerHolder _timerHolder;

        private readonly ITimeManager _timeManager;

        private readonly ICommonFunctions _commonFunctions;

        private readonly ILogbookRuleManager _ruleManager;

        /// <summary>
        /// Editor name written on revisions that the system makes without a driver action.
        /// </summary>
        private const string SystemUser = "System";

        private readonly IRuleExecuterStrategy _ruleExecuterStrategy;

        private readonly IDriverManager _driverManager;

        private readonly ILogbookUsManager _logbookUsManager;

        private readonly ILogbookViolationManager _logbookViolationManager;

        private readonly ILogbookRuleManager _logbookRuleManager;

        private readonly IDatabaseManager _databaseManager;

        private readonly IAppConfigurationManager _appConfigurationManager;

        private readonly IDeviceModel _deviceModel;

        #endregion

        #region Properties
        public List<LogbookEntry> PendingLogbookEntries { get; set; }

        public Dictionary<string, List<LogbookNote>> PendingLogbookNotes { get; set; }

        public ManualEntryValidationResult ManualEntryValidationResult { get; set; }
        #endregion

        #region Constructor
        public LogbookManualEntryManager(IMvxMessenger mvxMessenger, ILogbookManager logbookManager, ILogbookNoteManager logbookNoteManager, ILogbookEntryManager logbookEntryManager, ILogger logger, ITimerHolder timerHolder, ITimeManager timerManager, ICommonFunctions commonFunctions, ILogbookRuleManager ruleManager, IRuleExecuterStrategy ruleExecuterStrategy, IDriverManager driverManager, ILogbookUsManager elsManager, ILogbookViolationManager logbookViolationManager, ILogbookRuleManager logbookRuleManager, IDatabaseManager databaseManager, IAppConfigurationManager appConfigurationManager, IDeviceModel deviceModel)
        {
            _mvxMessenger = mvxMessenger;
            _logbookManager = logbookManager;
            _logbookNoteManager = logbookNoteManager;
            _logbookEntryManager = logbookEntryManager;
            _logger = logger;
            _timerHolder = timerHolder;
            _timeManager = timerManager;
            _commonFunctions = commonFunctions;
            _ruleManager = ruleManager;
            _ruleExecuterStrategy = ruleExecuterStrategy;
            _driverManager = driverManager;
            _logbookUsManager = elsManager;
            _logbookViolationManager = logbookViolationManager;
            _logbookRuleManager = logbookRuleManager;
            _databaseManager = databaseManager;
            _appConfigurationManager = appConfigurationManager;
            _deviceModel = deviceModel;
            PendingLogbookEntries = new List<LogbookEntry>();
            PendingLogbookNotes = new Dictionary<string, List<LogbookNote>>();
        }
        #endregion

        #region Non Shared Methods
        public LogbookEntry CreateLogbookEntryFromPendingUpdate(PendingEntryUpdate pendingEntryUpdate, DateTime? now = null, LogbookEntryType logbookEntryType = LogbookEntryType.None, bool simpleClone = false)
        {
            var newEntry = new LogbookEntry();

            if (pendingEntryUpdate.RevisionType == RevisionType.Insert)
            {
                newEntry.Id = Guid.NewGuid().ToString();
                newEntry.Device = _deviceModel.DeviceID;
                newEntry.EntryTimeStamp = pendingEntryUpdate.EntryDateTime;
                newEntry.Odo = pendingEntryUpdate.StartOdo;
                newEntry.ManualAddress = _commonFunctions.AddManualLocationPrefixToLocation(pendingEntryUpdate.Location);
                newEntry.EventType = pendingEntryUpdate.LogbookEventType;
                newEntry.EntryType = logbookEntryType;
                newEntry.RevisionType = pendingEntryUpdate.RevisionType;
                newEntry.SyncStatus = SyncStatus.NotSynched;
                newEntry.RevisionEditor = _driverManager.CurrentDriver.LicenseNo;
                newEntry.Order = pendingEntryUpdate.LogbookEventType.GetEventOrderHint(_appConfigurationManager.CountryCode);
            }
            else if (pendingEntryUpdate.RevisionType == RevisionType.Modify)
            {
                //Enter scope to version original entry and create new entry for modify revision type.
                var clonedEntry = _commonFunctions.CloneLogbookEntry(pendingEntryUpdate.OriginalEntry, _timeManager.CurrentDateTime);

                // A simple clone keeps the original's time, odo and address, and points
                // OriginalEntry at the entry it was cloned from. A full edit points it at the root
                // of the revision chain. Example: root A, then B with OriginalEntry A; a full edit
                // of B gives OriginalEntry A, while a simple clone of B gives B.
                if (!simpleClone)
                {
                    clonedEntry.Odo = pendingEntryUpdate.StartOdo;
                    clonedEntry.EntryTimeStamp = pendingEntryUpdate.EntryDateTime;

                    // The manual-location prefix is added only when the location text changed. An
                    // unchanged value is copied as is, so an address that already has the prefix
                    // does not get it twice.
                    if (pendingEntryUpdate.OriginalEntry.ManualAddress != pendingEntryUpdate.Location)
                    {
                        clonedEntry.ManualAddress = _commonFunctions.AddManualLocationPrefixToLocation(pendingEntryUpdate.Location);
                        clonedEntry.Address = _commonFunctions.AddManualLocationPrefixToLocation(pendingEntryUpdate.Location);
                    }
                    else
                    {
                        clonedEntry.ManualAddress = pendingEntryUpdate.Location;
                        clonedEntry.Address = pendingEntryUpdate.Location;
                    }

                    clonedEntry.EntryType = logbookEntryType;
                    clonedEntry.TimeStamp = _timeManager.CurrentDateTime;
                    // Chains always point at the first version. A first edit uses the original's
                    // Id, and later edits inherit its OriginalEntry.
                    clonedEntry.OriginalEntry = string.IsNullOrEmpty(pendingEntryUpdate.OriginalEntry.OriginalEntry) ? pendingEntryUpdate.OriginalEntry.Id : pendingEntryUpdate.OriginalEntry.OriginalEntry;
                }
                else
                {
                    clonedEntry.OriginalEntry = pendingEntryUpdate.OriginalEntry.Id;
                }

                clonedEntry.RevisionType = pendingEntryUpdate.RevisionType;
                // Every revision gets a new Id. The old record stays stored as history and is
                // linked only through OriginalEntry.
                clonedEntry.Id = Guid.NewGuid().ToString();
                clonedEntry.SyncStatus = SyncStatus.NotSynched;

                newEntry = clonedEntry;
            }
            else if (pendingEntryUpdate.RevisionType == RevisionType.Remove) // assuming manual entry update
            {
                // A Remove keeps the original's Id and content. Only RevisionType changes, so
                // later lookups by Id still find this record.
                var clonedEntry = _commonFunctions.CloneLogbookEntry(pendingEntryUpdate.OriginalEntry, _timeManager.CurrentDateTime);
                clonedEntry.RevisionType = RevisionType.Remove;
                newEntry = clonedEntry;
            }

            // A caller-supplied time overrides TimeStamp for every revision type. Without it, an
            // Insert leaves TimeStamp unset and Modify uses the clone time.
            if (now.HasValue)
            {
                newEntry.TimeStamp = now;
            }

            return newEntry;
        }

        public Dictionary<string, List<LogbookNote>> GetPendingNotes(List<PendingEntryUpdate> pendingEntries)
        {
            var pendingNotes = new Dictionary<string, List<LogbookNote>>();
            foreach (PendingEntryUpdate pendingEntryUpdate in pendingEntries)
            {
                // A later update for the same new entry carries the full note set, so it replaces
                // the earlier one.
                if (pendingNotes.ContainsKey(pendingEntryUpdate.NewEntry.Id))
                {
                    //  since notes are a collection of the new ones so new entries has the record of the
                    // complete notes  at its latest revision, we can replace all the notes.
                    pendingNotes[pendingEntryUpdate.NewEntry.Id] = pendingEntryUpdate.Notes;
                }
                else
                {
                    pendingNotes.Add(pendingEntryUpdate.NewEntry.Id, pendingEntryUpdate.Notes);
                }
            }

            return pendingNotes;
        }

        public virtual PendingEntriesValidationResult GetPendingNewPeriodEntries(List<PendingEntryUpdate> pendingEntries)
        {
            var result = new PendingEntriesValidationResult() { Success = true };
            var errorsList = new List<ManualEntryValidationResult>();

            //remove Auto entry updates. Worry about them after.
            pendingEntries.RemoveAll(t => t.ManualEntryMode.IsAuto());

            var now = _timeManager.CurrentDateTime;
            foreach (PendingEntryUpdate pendingEntryUpdate in pendingEntries)
            {
                // Notes are rebound to the new revision's Id, because the new entry is what the UI
                // and publish save notes against.
                foreach (LogbookNote note in pendingEntryUpdate.Notes)
                {
                    note.LogId = pendingEntryUpdate.NewEntry.Id;
                }
            }

            //get the current period working entries
            var workingEntries = GetWorkingListOfLogbookEntries(pendingEntries);

            //copy into a new working list
            var pendingWorkingEntries = workingEntries.ToList();

            //enter the updated/inserted/removed entries for manipulation on the new period entries list
            foreach (PendingEntryUpdate pendingEntryUpdate in pendingEntries)
            {
                if (pendingEntryUpdate.RevisionType == RevisionType.Modify || pendingEntryUpdate.RevisionType == RevisionType.Remove)
                {
                    // A Modify or Remove takes out the stored version first, so the period never
                    // holds both the old and the new revision of one entry.
                    pendingWorkingEntries.RemoveAll(t => t.Id == pendingEntryUpdate.OriginalEntry.Id);
                }

                // A Remove leaves nothing in the working list, so neighbours see the gap the
                // removal creates.
                if (pendingEntryUpdate.NewEntry != null && pendingEntryUpdate.RevisionType != RevisionType.Remove) // if it's being removed then we never add it in the new working entry list
                {
                    pendingWorkingEntries.Add(pendingEntryUpdate.NewEntry);
                }

                // Pending notes are derived data. They are cleared here and produced again by the
                // violation and note-copy passes that follow.
                pendingEntryUpdate.Notes.RemoveAll(t => t.IsPending);
            }

            // The passes below use next and previous lookups, which assume time order. Without
            // this sort a freshly added revision would sit at the end.
            pendingWorkingEntries = _commonFunctions.Sorted(pendingWorkingEntries);

            // Order of passes matters. Start-work-day flags come first, then rest status, split
            // sleeper, odometer and violations. Each pass runs on the list already updated by the
            // one before, and the violation simulation must see the final attributes.
            var startWorkDayUpdates = CopyStartWorkDayAttributesToNextEntryIfNeeded(pendingEntries, pendingWorkingEntries, now).ToList();
            UpdatePeriodEntriesWithAdditionalChanges(startWorkDayUpdates, pendingWorkingEntries, pendingEntries);

            //validate and update rest entry notes
            var additionalUpdates = new List<PendingEntryUpdate>();

            foreach (PendingEntryUpdate pendingEntryUpdate in pendingEntries)
            {
                var updates = InvalidateEntryRestNotesAndStartWorkDayAndRestAttributes(pendingEntryUpdate, pendingWorkingEntries, now, workingEntries).ToList();
                additionalUpdates.AddRange(updates);
            }

            //update period entries based on additional changes
            UpdatePeriodEntriesWithAdditionalChanges(additionalUpdates, pendingWorkingEntries, pendingEntries);
            // The list is emptied so the same container cannot feed the rest pass's updates into a
            // later merge.
            additionalUpdates.Clear();

            // Validate entries for driving - update entries affected by the manual entries
            var splitSleeperBerthAttributeInvalidUpdates = InvalidateSplitSleeperAttributes(now, pendingWorkingEntries, pendingEntries).ToList();
            UpdatePeriodEntriesWithAdditionalChanges(splitSleeperBerthAttributeInvalidUpdates, pendingWorkingEntries, pendingEntries);

            var drivingEntryUpdates = ValidateAndUpdateEntriesForDriving(pendingEntries, pendingWorkingEntries, now, workingEntries);
            UpdatePeriodEntriesWithAdditionalChanges(drivingEntryUpdates, pendingWorkingEntries, pendingEntries);

            // Validate violations - invalidate violations no longer valid and add new violations if needed
            var violationUpdates = ValidateLogbookViolationsForNewPeriodEntries(pendingWorkingEntries, now);
            UpdatePeriodEntriesWithAdditionalChanges(violationUpdates, pendingWorkingEntries, pendingEntries);

            // Validate entries with the same event type next to each other
            result.ValidationResults = errorsList;
            ValidateEntriesWithSameEventType(pendingEntries, pendingWorkingEntries, result);

            //Move notes from editted auto entries onto new entries
            CopyLogbookEntryNotesFromAutoEditedEntryToNewEntry(pendingEntries, pendingWorkingEntries, now);

            result.ValidationResults = errorsList;
            result.PendingPeriodEntries = _commonFunctions.Sorted(pendingWorkingEntries);
            return result;
        }

        public ManualEntryRefreshResult GetActiveLogbookEntriesForDay(PeriodTimelinesListItem item, List<LogbookEntryWrapper> timelineEntryList, List<LogbookEntry> pendingPeriodEntriesForUi, List<PendingEntryUpdate> pendingEntries, bool isPreviewModeActive, bool isEditModeEnabled, bool shouldShowChangeLog, DateTime summaryDayDate, DateTime dayListStartDate, DateTime dayListEndDate, bool hasPendingEntries)
        {
            var periodEntries = LogbookEntryConverter.ConvertBack(timelineEntryList, _timeManager);
            var result = new ManualEntryRefreshResult();
            var dayListViewItems = new List<LogbookDayListViewItem>();
            var normalDayListViewItems = new List<LogbookDayListViewItem>();
            var versionHistoryDayListViewItems = new List<LogbookDayListViewItem>();
            if (!hasPendingEntries)
            {
                // The plain day list is built only in normal viewing. Edit, preview and change-log
                // modes build their own lists below.
                if (!isEditModeEnabled && !isPreviewModeActive && !item.IsDateLookup && !shouldShowChangeLog)
                {
                    var viewEntries = _logbookManager.GetFilteredDayEntriesForView(timelineEntryList, dayListStartDate, dayListEndDate);
                    normalDayListViewItems = GetLogbookDayListViewItems(item, viewEntries, periodEntries);
                }
                else if (item.IsDateLookup)
                {
                    var items = _logbookManager.GetFilteredDayEntriesForViewByDate(summaryDayDate, _driverManager.CurrentDriver.DepotId);
                    var viewLookupEntries = _logbookManager.GetFilteredDayEntriesForView(items, dayListStartDate, dayListEndDate);
                    normalDayListViewItems = GetLogbookDayListViewItems(item, viewLookupEntries, periodEntries);
                }
            }

            if (isEditModeEnabled || shouldShowChangeLog)
            {
                if (!hasPendingEntries)
                {
                    var periodItems = new List<LogbookEntry>();

                    if (shouldShowChangeLog)
                    {
                        // The change log also lists removed entries of the current period, so
                        // their history can be shown.
                        periodItems = _logbookManager.GetRemovedLogbookEntriesForPeriod(_logbookEntryManager.CurrentPeriod);
                    }

                    var periodEntryWrappers = timelineEntryList.ToList();
                    periodEntryWrappers.AddRange(LogbookEntryConverter.Convert(periodItems));
                    // Removed entries are merged with the timeline and sorted again by time and
                    // then OrderHint, to keep the day order stable.
                    periodEntryWrappers = periodEntryWrappers.OrderBy(t => t.StartTime).ThenBy(t => t.OrderHint).ToList();

                    var viewRemovedEntries = _logbookManager.GetFilteredDayEntriesForView(periodEntryWrappers, dayListStartDate, dayListEndDate);
                    normalDayListViewItems = GetLogbookDayListViewItems(item, viewRemovedEntries, periodEntries);
                }

                var countOfPendings = pendingPeriodEntriesForUi.Count;

                if (shouldShowChangeLog)
                {
                    foreach (var wrappedPendingEntry in normalDayListViewItems)
                    {
                        // With no pending entries, history comes from stored revisions. Otherwise
                        // the pending-aware history is used, so pending revisions appear alongside
                        // stored ones.
                        if (countOfPendings <= 0)
                        {
                            var orignalEntry = LogbookEntryConverter.ConvertBack(wrappedPendingEntry.Model, _timeManager);
                            var versionHistory = GetVersionHistoryForEntry(orignalEntry);
                            versionHistoryDayListViewItems.AddRange(GetLogbookDayListViewItems(item, versionHistory, periodEntries, PendingLogbookNotes));
                        }
                        else
                        {
                            //Our preview space conflicts with our new entries version history,
                            //pass now to version history to solve conflict
                            var pendingEntry = pendingPeriodEntriesForUi.Find(t => t.Id == wrappedPendingEntry.Model.ID);
                            var pendingEntryVersionHistory = GetVersionHistoryForPendingEntry(pendingEntry, pendingPeriodEntriesForUi);
                            versionHistoryDayListViewItems.AddRange(GetLogbookDayListViewItems(item, pendingEntryVersionHistory, periodEntries, PendingLogbookNotes));
                        }
                    }
                }
                else
                {
                    versionHistoryDayListViewItems.AddRange(normalDayListViewItems);
                }

                dayListViewItems = versionHistoryDayListViewItems;
            }
            else
            {
                dayListViewItems = normalDayListViewItems;
            }
            result.Entries = dayListViewItems;
            result.ActiveEntries = normalDayListViewItems;
            return result;
        }

        public List<LogbookEntry> GetWorkingListOfLogbookEntries(List<PendingEntryUpdate> pendingEntries)
        {
            var workingEntries = new List<LogbookEntry>();

            var firstEntry = pendingEntries.FirstOrDefault();
            if (firstEntry != null)
            {
                var originalEntry = firstEntry.OriginalEntry;
                // The period comes from the first update only. Edits in an older period load that
                // period's entries, and all other cases load the current period list.
                if (originalEntry != null && originalEntry.Period != _logbookEntryManager.CurrentPeriod.Id)
                {
                    // Get the last entry in the from the previous period so that we can establish next entries
                    // Add it as a placeholder to our working entries so that we can tell what work day state we are in.
                    var lastEntryPreviousUnmodifiedPeriod = _logbookEntryManager.GetLastFinishWorkInPreviousLogbookPeriod(originalEntry.Period, _driverManager.CurrentDriver.DepotId);
                    if (lastEntryPreviousUnmodifiedPeriod != null)
                    {
                        // The last finish work of the earlier period is put at the head as an
                        // anchor. It lets the first entries of the period tell whether a work day
                        // is already open.
                        workingEntries.Add(lastEntryPreviousUnmodifiedPeriod);
                    }

                    workingEntries.AddRange(_logbookEntryManager.GetLogbookEntriesByPeriod(originalEntry.Period));
                }
                else
                {
                    var lastEntryPreviousUnmodifiedPeriod = _logbookEntryManager.GetLastFinishWorkInPreviousLogbookPeriod(_logbookEntryManager.CurrentPeriod.Id, _driverManager.CurrentDriver.DepotId);
                    if (lastEntryPreviousUnmodifiedPeriod != null)
                    {
                        workingEntries.Add(lastEntryPreviousUnmodifiedPeriod);
                    }

                    workingEntries.AddRange(_logbookEntryManager.PeriodEntryList);
                }

            }
            else // this means no updates to an existing entry so we get the unmodified period and work from there
            {
                var lastEntryPreviousUnmodifiedPeriod = _logbookEntryManager.GetLastFinishWorkInPreviousLogbookPeriod(_logbookEntryManager.CurrentPeriod.Id, _driverManager.CurrentDriver.DepotId);
                if (lastEntryPreviousUnmodifiedPeriod != null)
                {
                    workingEntries.Add(lastEntryPreviousUnmodifiedPeriod);
                }

                workingEntries.AddRange(_logbookEntryManager.PeriodEntryList);
            }

            return workingEntries;
        }

        public List<PendingEntryUpdate> CopyLogbookEntryNotesFromAutoEditedEntryToNewEntry(List<PendingEntryUpdate> pendingEntries, IEnumerable<LogbookEntry> newPeriodEntries, DateTime now)
        {
            foreach (var pendingEntryUpdate in pendingEntries)
            {
                if (pendingEntryUpdate.RevisionType == RevisionType.Modify &&
                    pendingEntryUpdate.ManualEntryMode == ManualEntryMode.Auto &&
                    !pendingEntryUpdate.OriginalEntry.IsPendingEntry)
                {
                    var periodEntries = newPeriodEntries.ToList();
                    var logbookNotes = _logbookNoteManager.GetNotesForLogbookEntry(pendingEntryUpdate.OriginalEntry, periodEntries,
                        isAddDynamicNotes: true);

                    foreach (var logbookNote in logbookNotes)
                    {
                        // We don't want to move over violation notes to new entries because that means the rule engine got it wrong somewhere along the way.
                        if (logbookNote.NoteType != LogbookNoteType.LogbookViolation)
                        {
                            logbookNote.IsPending = true;
                            logbookNote.LogId = pendingEntryUpdate.NewEntry.Id;
                            // The Id is reset to 0 so the note is saved as a new row on the new
                            // entry and does not overwrite the copy that belongs to the old
                            // revision.
                            logbookNote.ID = 0; // to get it into a pending entry update notes to add, we override database import/export
                            pendingEntryUpdate.Notes.Add(logbookNote);
                        }
                    }
                }
            }

            return pendingEntries;
        }

        public IEnumerable<PendingEntryUpdate> CopyStartWorkDayAttributesToNextEntryIfNeeded(List<PendingEntryUpdate> pendingEntries, IEnumerable<LogbookEntry> newPeriodEntries, DateTime now)
        {
            var updates = new List<PendingEntryUpdate>();

            //Validate new period entries for StartWorkDay Attribute
            //Apply STARTWORKDAY attribute to first available start work day event
            var newPeriodEntryList = _commonFunctions.Sorted(newPeriodEntries.Where(x => !_commonFunctions.GetAttributeValueAsBool(x.Attributes, "TAG")).ToList());

            var firstEntry = true;
            // This is set when the first state entry was not flagged. The next work, rest or
            // start-work entry then receives STARTWORKDAY = TRUE.
            var currentEntryIsState = false;

            for (var i = 0; i < newPeriodEntryList.Count; i++)
            {
                var currentEntry = newPeriodEntryList[i];

                if (firstEntry)
                {
                    if (currentEntry.EventType.IsState() || currentEntry.EventType == LogbookEventType.StartWork)
                    {
                        // if the currentEntry is not a start work assign it the attribute
                        if (!_commonFunctions.GetAttributeValueAsBool(currentEntry.Attributes, "STARTWORKDAY") ||
                            currentEntry.EventType != LogbookEventType.StartWork || !_commonFunctions.GetAttributeValueAsBool(currentEntry.Attributes, "MET_EQUIV_STARTWORKDAY"))
                        {
                            //Is there a pending update for this entry? if so update the pending entry update
                            var currentPendingUpdate = pendingEntries.Find(t => t.NewEntry.Id == currentEntry.Id);
                            if (currentPendingUpdate != null)
                            {
                                // The pending update and the working-list entry must carry the
                                // same attribute string. Later passes read the working entry,
                                // while publish saves the pending one.
                                currentPendingUpdate.NewEntry.Attributes = _commonFunctions.SetAttributeValue(currentPendingUpdate.NewEntry.Attributes, "STARTWORKDAY", "TRUE");
                                currentEntry.Attributes = currentPendingUpdate.NewEntry.Attributes;

                                var nextEntry = _commonFunctions.FindNextEntry(newPeriodEntryList, currentEntry, true, true);

                                //if the next entry has a STARTWORKDAY attribute, remove it
                                if (nextEntry != null && (nextEntry.EventType.IsState() || nextEntry.EventType == LogbookEventType.StartWork) && _commonFunctions.GetAttributeValueAsBool(nextEntry.Attributes, "STARTWORKDAY"))
                                {
                                    var nextEntryPendingUpdate = new PendingEntryUpdate
                                    {
                                        OriginalEntry = nextEntry,
                                        RevisionType = RevisionType.Modify,
                                        ManualEntryMode = ManualEntryMode.Auto,
                                        NotesToAdd = new List<LogbookNote>(),
                                        EntryDateTime = nextEntry.EntryTimeStamp ?? now
                                    };

                                    // A simple clone is used, so only the attribute changes. Time,
                                    // odo and address stay as stored.
                                    var clonedNext = CreateLogbookEntryFromPendingUpdate(nextEntryPendingUpdate, now, LogbookEntryType.Normal, true);
                                    clonedNext.Attributes = _commonFunctions.SetAttributeValue(nextEntry.Attributes, "STARTWORKDAY", "FALSE");
                                    nextEntryPendingUpdate.NewEntry = clonedNext;
                                    updates.Add(nextEntryPendingUpdate);
                                }
                            }
                            else
                            {
                                if (!currentEntry.EventType.IsWork() || currentEntry.EventType != LogbookEventType.StartWork)
                                {
                                    currentEntryIsState = true;
                                }
                            }
                        }

                        firstEntry = false;
                    }
                }


                // update the next entry after a rest/work/unknown/other to have STARTWORKDAY = TRUE
                if (currentEntryIsState)
                {
                    if (currentEntry.EventType.IsWork() || currentEntry.EventType.IsRest() || currentEntry.EventType == LogbookEventType.StartWork)
                    {
                        //the event types with start work day are allowed as needed on any of Rest.. and work and Start Work

                        if (currentEntry.EventType == LogbookEventType.StartWork)
                        {
                            // A StartWork already opens the day, so it takes no attribute update.
                            currentEntryIsState = false;
                        }
                        else
                        {
                            if (!_commonFunctions.GetAttributeValueAsBool(currentEntry.Attributes, "STARTWORKDAY"))
                            {
                                updates.Add(GetStartWorkDayPendingUpdate(currentEntry, "TRUE", now));
                            }

                            currentEntryIsState = false;
                        }
                    }
                }
            }

            return updates;
        }

        public void ValidateEntriesWithSameEventType(IEnumerable<PendingEntryUpdate> pendingEntries, IEnumerable<LogbookEntry> newPeriodEntries, PendingEntriesValidationResult pendingEntriesValidationResult)
        {
            var workingEntries = _commonFunctions.Sorted(newPeriodEntries);
            foreach (var pendingEntryUpdate in pendingEntries)
            {
                var entryToValidate = pendingEntryUpdate.NewEntry;
                // Removed entries count as the next neighbour, but for the previous neighbour
                // FindPreviousEntry is called with its defaults.
                var next = _commonFunctions.FindNextEntry(workingEntries, entryToValidate);
                var previous = _commonFunctions.FindPreviousEntry(workingEntries, entryToValidate);

                // An error is recorded for each pending update that touches a same-type state. The
                // same pair can therefore be reported twice, once from each side.
                if (IsSameEventTypeAsAdjacentEntries(entryToValidate, next, previous))
                {
                    var result = new ManualEntryValidationResult();
                    result.Success = false;
                    result.PendingEntryUpdate = pendingEntryUpdate;
                    result.ValidationErrors.Add(new ManualEntryError(ManualEntryValidationErrorType.SameEventTypeAdjacency));
                    pendingEntriesValidationResult.ValidationResults.Add(result);
                }
            }
        }

        public void GetDayViewScreenEntries(PeriodTimelinesListItem item, List<LogbookEntryWrapper> timelineEntryList, List<LogbookEntry> pendingPeriodEntriesForUi, List<PendingEntryUpdate> pendingEntries, bool isPreviewModeActive, bool isEditModeEnabled, bool shouldShowChangeLog, DateTime summaryDayDate, bool hasPendingEntries, Guid tempId)
        {
            var start = _timerHolder.TimerStart();

            var dayListStartDate = summaryDayDate;
            var dayListEndDate = dayListStartDate.EndOfDay();

            var dayViewList = new List<LogbookEntryWrapper>();
            var periodEntries = LogbookEntryConverter.ConvertBack(timelineEntryList, _timeManager);
            var normalDayListViewItems = new List<LogbookDayListViewItem>();
            var versionHistoryDayListViewItems = new List<LogbookDayListViewItem>();

            // Null is treated as "no pending entries", so later Count and Find calls have a list
            // to work on.
            if (pendingPeriodEntriesForUi == null)
            {
                pendingPeriodEntriesForUi = new List<LogbookEntry>();
            }

            if (isPreviewModeActive)
            {
                var entry = _logbookEntryManager.GetLogbookEntry(item.LogbookEntryId);
                // Preview shows the day as it stood when this revision was current, not the live
                // period.
                var viewEntriesRaw = GetVersionDaySnapshotForEntry(entry).ToList();
                var viewEntries = LogbookEntryConverter.Convert(viewEntriesRaw).ToList();
                dayViewList = _logbookManager.GetFilteredDayEntriesForView(viewEntries, dayListStartDate, dayListEndDate);
                normalDayListViewItems = GetLogbookDayListViewItems(item, dayViewList, periodEntries);
            }
            else if (item.IsDateLookup)
            {
                dayViewList = _logbookManager.GetFilteredDayEntriesForView(_logbookManager.GetFilteredDayEntriesForViewByDate(summaryDayDate, _driverManager.CurrentDriver.DepotId), dayListStartDate, dayListEndDate);
            }
            else
            {
                dayViewList = _logbookManager.GetFilteredDayEntriesForView(timelineEntryList, dayListStartDate, dayListEndDate);
            }

            //if we are not in preview mode we will validate and calculate other days that might be affected by pending entries
            if (!isPreviewModeActive)
            {
                var refreshResult = GetActiveLogbookEntriesForDay(item, timelineEntryList, pendingPeriodEntriesForUi, pendingEntries, isPreviewModeActive, isEditModeEnabled, shouldShowChangeLog, summaryDayDate, dayListStartDate, dayListEndDate, hasPendingEntries);
                versionHistoryDayListViewItems = refreshResult.Entries;
                normalDayListViewItems = refreshResult.ActiveEntries;
            }

            // Results go out through the messenger, not as a return value. tempId lets the
            // receiver match a response to its own request.
            _mvxMessenger.Publish(new DayViewScreenEntriesLoadedMessage(this, dayViewList, normalDayListViewItems, versionHistoryDayListViewItems, dayListEndDate, tempId));
            _timerHolder.TimerStop(start, "PERFORMANCE ---> GetDayViewScreenEntries took ");
        }

        public List<LogbookDayListViewItem> GetPendingDayViewItems(List<PendingEntryUpdate> pendingEntries, DateTime dayListStartDate, DateTime dayListEndDate, PeriodTimelinesListItem periodTimelinesListItem, bool includeRemovedEntries = true)
        {
            var newPeriodEntries = new List<LogbookEntry>();
            var modelsForTimeline = new List<LogbookEntry>();

            var result = GetPendingNewPeriodEntries(pendingEntries);

            // Pending entries are rebuilt on every call, and any earlier publish result is dropped
            // because it no longer fits the list.
            PendingLogbookEntries = result.PendingPeriodEntries;
            ManualEntryValidationResult = null;

            modelsForTimeline.AddRange(PendingLogbookEntries);
            // Removed states are kept on the timeline models, where each ends the state before it.
            // Non-state removals are left off.
            var statesRemoved = pendingEntries.Where(pendingEntryUpdate => pendingEntryUpdate.RevisionType == RevisionType.Remove && pendingEntryUpdate.LogbookEventType.IsState()).Select(pendingEntryUpdate => pendingEntryUpdate.NewEntry);

            modelsForTimeline.AddRange(statesRemoved);

            var removedItems = new List<LogbookEntry>();
            if (includeRemovedEntries)
            {
                removedItems = _logbookManager.GetRemovedLogbookEntriesForPeriod(_logbookEntryManager.CurrentPeriod);
            }

            newPeriodEntries.AddRange(PendingLogbookEntries.ToList());
            newPeriodEntries.AddRange(removedItems);

            var viewEntries = _logbookManager.GetFilteredDayEntriesForView(LogbookEntryConverter.Convert(
                newPeriodEntries, true, _commonFunctions, _timeManager), dayListStartDate, dayListEndDate).OrderBy(t => t.StartTime).ToList();

            var viewPreviewSpecificEntries = _logbookManager.GetFilteredDayEntriesForView(LogbookEntryConverter.Convert(modelsForTimeline, true, _commonFunctions, _timeManager), dayListStartDate,
                dayListEndDate).OrderBy(t => t.StartTime).ThenBy(t => t.OrderHint).ToList();

            // Notes are taken from the same pending updates, after GetPendingNewPeriodEntries has
            // rebound their LogIds.
            PendingLogbookNotes = GetPendingNotes(pendingEntries);

            var dayViewItems = GetLogbookDayListViewItems(periodTimelinesListItem, viewEntries, PendingLogbookEntries, PendingLogbookNotes);
            _mvxMessenger.Publish(new NewDayViewListItemsMessage(this, dayViewItems, viewPreviewSpecificEntries, newPeriodEntries));

            return dayViewItems;
        }

        public List<LogbookDayListViewItem> GetLogbookDayListViewItems(PeriodTimelinesListItem periodTimelinesListItem, IEnumerable<LogbookEntryWrapper> dayEntries, IList<LogbookEntry> timelineEntries, Dictionary<string, List<LogbookNote>> notes = null)
        {
            var items = new List<LogbookDayListViewItem>();
            foreach (LogbookEntryWrapper entryWrapper in dayEntries)
            {
                List<LogbookNote> itemNotes;
                if (notes == null)
                {
                    itemNotes = _logbookNoteManager.GetNotesForLogbookEntry(LogbookEntryConverter.ConvertBack(entryWrapper, _timeManager), timelineEntries, true);
                }
                else
                {
                    // Entries without pending notes fall back to their stored notes.
                    if (!notes.TryGetValue(entryWrapper.ID, out itemNotes))
                    {
                        itemNotes = _logbookNoteManager.GetNotesForLogbookEntry(LogbookEntryConverter.ConvertBack(entryWrapper, _timeManager), timelineEntries, true);
                    }
                    else
                    {
                        // Dynamic notes depend on the surrounding entries. They are dropped and
                        // computed again against this timeline, so stale ones do not pile up. This
                        // changes the list held in the dictionary.
                        itemNotes.RemoveAll(note => note.IsDynamic);
                        var entry = LogbookEntryConverter.ConvertBack(entryWrapper, _timeManager);
                        itemNotes.AddRange(_logbookNoteManager.GetDynamicNotesForLogbookEntry(entry, timelineEntries));
                    }
                }

                var item = new LogbookDayListViewItem();
                item.Model = entryWrapper;
                item.Notes = itemNotes;
                item.ModelId = entryWrapper.ID;
                item.IsState = entryWrapper.EventType.IsState();

                // Superseded revisions are dimmed only in views where history can be seen, meaning
                // editable periods or the change log.
                if (!periodTimelinesListItem.IsNotEditable || periodTimelinesListItem.ShouldShowChangeLog)
                {
                    if (entryWrapper.RevisionSupersededTimeStamp.HasValue)
                    {
                        item.IsInactive = true;
                    }
                }

                items.Add(item);
            }

            return items;
        }

        public void MergePendingEntryUpdates(PendingEntryUpdate update, List<PendingEntryUpdate> pendingEntries, List<LogbookEntry> newPeriodEntries)
        {
            if (update.OriginalEntry != null)
            {
                if (update.OriginalEntry.IsPendingEntry)
                {
                    // Editing a pending insert folds into that insert. The earlier update is
                    // removed and OriginalEntry is cleared, so the result is saved once as a new
                    // entry and not as a version of something unsaved.
                    if (update.OriginalEntry.RevisionType == RevisionType.Insert)
                    {
                        var originalPendingEntryUpdate = pendingEntries.Find(t => t.NewEntry.Id == update.OriginalEntryId);
                        if (originalPendingEntryUpdate != null)
                        {
                            // remove pending items. This effectively will act like an update as we are modifying
                            // a pending item.
                            update.NewEntry.RevisionType = update.OriginalEntry.RevisionType;
                            update.RevisionType = update.OriginalEntry.RevisionType;
                            update.ManualEntryMode = originalPendingEntryUpdate.ManualEntryMode;
                            pendingEntries.RemoveAll(t => t.NewEntry.Id == update.OriginalEntryId);
                            newPeriodEntries.RemoveAll(t => t.Id == update.OriginalEntryId);
                            update.OriginalEntry = null;
                        }
                    }
                    else if (update.OriginalEntry.RevisionType == RevisionType.Modify)
                    {
                        var originalPendingEntryUpdate = pendingEntries.Find(t => t.NewEntry.Id == update.OriginalEntryId);
                        if (originalPendingEntryUpdate != null)
                        {
                            // Incorporate prior updates for this entry into the new one so we always get latest changes.
                            update.RevisionType = RevisionType.Modify; // as we're modifying a pending item, we should retain how the original entry was created as a pending item
                            update.ManualEntryMode = originalPendingEntryUpdate.ManualEntryMode;
                            pendingEntries.RemoveAll(t => t.NewEntry.Id == update.OriginalEntryId);
                            newPeriodEntries.RemoveAll(t => t.Id == update.OriginalEntryId);
                            update.OriginalEntry = originalPendingEntryUpdate.OriginalEntry;
                            update.NewEntry.OriginalEntry = originalPendingEntryUpdate.OriginalEntryId;
                        }
                    }
                }
            }
            else
            {
                // An update with no original may itself be the original of a later edit of a
                // pending insert. That edit then becomes the insert and replaces this one.
                var lastEditToEntry = pendingEntries.FindLast(t => t.OriginalEntryId == update.NewEntry.Id);
                if (lastEditToEntry != null && lastEditToEntry.OriginalEntry != null && lastEditToEntry.OriginalEntry.IsPendingEntry && lastEditToEntry.OriginalEntry.RevisionType == RevisionType.Insert)
                {
                    // this is an edit to a pending insert/add, so set the revision type to be an insert/add
                    lastEditToEntry.NewEntry.RevisionType = lastEditToEntry.OriginalEntry.RevisionType;
                    pendingEntries.RemoveAll(t => t.NewEntry.Id == lastEditToEntry.OriginalEntryId);
                }
            }
        }

        public void UpdatePeriodEntriesWithAdditionalChanges(IEnumerable<PendingEntryUpdate> additionalUpdates, List<LogbookEntry> newPeriodEntries, List<PendingEntryUpdate> pendingEntries)
        {
            foreach (PendingEntryUpdate additionalUpdate in additionalUpdates)
            {
                var update = additionalUpdate;
                // merge pending updates to prepare to store properly
                MergePendingEntryUpdates(update, pendingEntries, newPeriodEntries);

                // Either way the stored version is taken out of the period list and this update
                // becomes the only pending one for its NewEntry.Id. The else branch also drops an
                // older update with the same new Id.
                if (update.RevisionType == RevisionType.Modify)
                {
                    //Only modify if not already in PendingUpdates
                    if (pendingEntries.Find(t => t.NewEntry.Id == update.NewEntry.Id) == null)
                    {
                        newPeriodEntries.RemoveAll(t => t.Id == update.OriginalEntry.Id);
                        pendingEntries.Add(update);
                        update.NewEntry.IsPendingEntry = true;
                        newPeriodEntries.Add(update.NewEntry);
                    }
                    else
                    {
                        newPeriodEntries.RemoveAll(t => t.Id == update.OriginalEntry.Id);
                        pendingEntries.RemoveAll(t => t.NewEntry.Id == update.NewEntry.Id);
                        pendingEntries.Add(update);
                        update.NewEntry.IsPendingEntry = true;
                        newPeriodEntries.Add(update.NewEntry);
                    }

                }
                else if (additionalUpdate.RevisionType == RevisionType.Insert)
                {
                    // Violations are left out here and handled by the switch below, based on their
                    // mode.
                    if (update.NewEntry.EventType != LogbookEventType.Violation)
                    {
                        if (update.OriginalEntry != null)
                        {
                            newPeriodEntries.RemoveAll(t => t.Id == update.OriginalEntry.Id);
                        }
                        pendingEntries.RemoveAll(t => t.NewEntry.Id == update.NewEntry.Id);
                        pendingEntries.Add(update);
                        update.NewEntry.IsPendingEntry = true;
                        newPeriodEntries.Add(update.NewEntry);
                    }
                }

                if (update.NewEntry.EventType == LogbookEventType.Violation)
                {
                    switch (update.ManualEntryMode)
                    {

                        case ManualEntryMode.LogbookViolationInvalidate:
                            // An invalidated violation leaves the period view but stays pending,
                            // so publish can version it as removed.
                            newPeriodEntries.RemoveAll(t => t.Id == update.NewEntry.Id);
                            pendingEntries.RemoveAll(t => t.NewEntry.Id == update.NewEntry.Id);
                            pendingEntries.Add(update);
                            break;
                        case ManualEntryMode.LogbookViolationEdit:
                            var violationType = _commonFunctions.GetViolationTypeFromEntry(update.NewEntry);
                            // GetViolationTypeFromEntry must return a value here. Calling .Value
                            // on an empty nullable throws InvalidOperationException.
                            var systemNoteMessage = _logbookViolationManager.GetViolationSystemNote(violationType.Value);
                            var systemNoteToSave = CreateLogbookNote(additionalUpdate, systemNoteMessage, _timeManager.CurrentDateTime, LogbookNoteType.LogbookViolation);
                            update.Notes.Add(systemNoteToSave);
                            update.NewEntry.IsPendingEntry = true;
                            newPeriodEntries.Add(update.NewEntry);
                            pendingEntries.RemoveAll(t => t.NewEntry.Id == update.NewEntry.Id);
                            pendingEntries.Add(update);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Carries odometer values over between driving entries and the entries that follow them.
        /// </summary>
        /// <param name="pendingEntries">The ones that are to be inserted, modified or updated.</param>
        /// <param name="newPeriodEntries">The new period entry list to be imported.</param>
        /// <param name="now">Time to set to.</param>
        /// <param name="currentPeriodEntries">The current period entry list.</param>
        public List<PendingEntryUpdate> ValidateAndUpdateEntriesForDriving(List<PendingEntryUpdate> pendingEntries, List<LogbookEntry> newPeriodEntries, DateTime now, List<LogbookEntry> currentPeriodEntries)
        {
            var additionalUpdates = new List<PendingEntryUpdate>();
            foreach (PendingEntryUpdate pendingEntryUpdate in pendingEntries)
            {
                var entry = pendingEntryUpdate.NewEntry;

                //if its driving set the odometer of the next entry
                if (entry.EventType == LogbookEventType.Driving)
                {
                    var nextEntry = _commonFunctions.FindNextEntry(newPeriodEntries, entry);
                    // Automatic updates do not move odometers along again. This keeps an odo
                    // change from cascading through every following entry.
                    if (nextEntry != null && pendingEntryUpdate.ManualEntryMode != ManualEntryMode.Auto)
                    {
                        //modify the pending entry so it gets the entry driving's end odo
                        // if the entry is pending update the pending entries update to include the new odo
                        // otherwise an odo file adjust is needed
                        if (nextEntry.IsPendingEntry && nextEntry.RevisionType != RevisionType.Remove)
                        {
                            var pendingEntry = pendingEntries.Find(t => t.NewEntry.Id == nextEntry.Id);
                            if (pendingEntry != null)
                            {
                                pendingEntry.StartOdo = pendingEntryUpdate.EndOdo;
                                pendingEntry.NewEntry.Odo = pendingEntryUpdate.EndOdo;
                            }
                        }

                        else
                        {
                            PendingEntryUpdate modifyPendingEntryUpdate = null;

                            // A Modify of the next entry is created only when the odo actually
                            // differs, is missing, or the driving entry is new. This avoids empty
                            // revisions.
                            if (pendingEntryUpdate.RevisionType == RevisionType.Insert || !nextEntry.Odo.HasValue || nextEntry.Odo != pendingEntryUpdate.EndOdo)
                            {
                                modifyPendingEntryUpdate = CreateDrivingAttributesPendingEntryUpdate(pendingEntryUpdate, nextEntry, now);
                            }

                            if (modifyPendingEntryUpdate != null)
                            {
                                additionalUpdates.Add(modifyPendingEntryUpdate);
                            }
                        }
                    }
                }
                else
                {
                    // determine the previous entry from the type of update
                    LogbookEntry previousEntry;
                    if (pendingEntryUpdate.RevisionType == RevisionType.Remove)
                    {
                        // Handle removing a driving event that is to be removed.
                        if (currentPeriodEntries.Find(t => t.Id == entry.Id) != null)
                        {
                            previousEntry = _commonFunctions.FindPreviousEntry(currentPeriodEntries, entry);
                        }
                        else
                        {
                            // to handle updating an entry in the new period list BEFORE we add it.
                            previousEntry = _commonFunctions.FindPreviousEntry(newPeriodEntries, entry);
                        }
                    }
                    else
                    {
                        // to handle updating an entry in the new period list BEFORE we add it.
                        previousEntry = _commonFunctions.FindPreviousEntry(newPeriodEntries, entry);
                    }

                    // A stored driving entry right before this one supplies the odometer. A
                    // pending driving entry was already handled in the driving branch.
                    if (previousEntry != null && previousEntry.EventType == LogbookEventType.Driving && !previousEntry.IsPendingEntry)
                    {
                        var nextEntry = _commonFunctions.FindNextEntry(newPeriodEntries, previousEntry);
                        if (nextEntry != null)
                        {
                            if (pendingEntryUpdate.RevisionType == RevisionType.Insert)
                            {
                                // An inserted entry after a stored driving entry takes the odo of
                                // the entry now following that drive.
                                pendingEntryUpdate.NewEntry.Odo = nextEntry.Odo;
                            }
                            else if (pendingEntryUpdate.RevisionType == RevisionType.Remove)
                            {
                                // Removing the entry after a drive passes the removed entry's
                                // start odo on to the entry that now follows. Example: drive
                                // ending 1200, removed rest starting 1200, next entry gets 1200.
                                additionalUpdates.Add(CreateDrivingAttributesPendingEntryUpdate(pendingEntryUpdate, nextEntry, now, true));
                            }
                        }
                    }
                }
            }

            return additionalUpdates;
        }

        private PendingEntryUpdate CreateDrivingAttributesPendingEntryUpdate(PendingEntryUpdate pendingEntryUpdate, LogbookEntry entry, DateTime now, bool setStartOdoOnNewEntry = false)
        {
            // modify the next entry only
            var modifyPendingEntryUpdate = new PendingEntryUpdate();
            modifyPendingEntryUpdate.EndOdo = pendingEntryUpdate.EndOdo;
            modifyPendingEntryUpdate.StartOdo = pendingEntryUpdate.StartOdo;
            modifyPendingEntryUpdate.OriginalEntry = entry;
            modifyPendingEntryUpdate.ManualEntryMode = ManualEntryMode.Auto; // mark this as a pending update that happened automatically.
            modifyPendingEntryUpdate.LogbookEntryType = LogbookEntryType.Normal;
            modifyPendingEntryUpdate.RevisionType = RevisionType.Modify;
            modifyPendingEntryUpdate.LogbookEventType = entry.EventType;
            // A missing timestamp becomes DateTime.MinValue and not a nullable.
            modifyPendingEntryUpdate.EntryDateTime = entry.EntryTimeStamp ?? DateTime.MinValue;

            // create exact copy of entry
            var clonedNext = CreateLogbookEntryFromPendingUpdate(modifyPendingEntryUpdate, now, LogbookEntryType.Normal, true);
            // By default the target takes the driving end odo. Example: drive 1000 to 1200 gives
            // the next entry an odo of 1200. With the flag set it takes the source's start odo.
            clonedNext.Odo = !setStartOdoOnNewEntry ? pendingEntryUpdate.EndOdo : pendingEntryUpdate.StartOdo;
            clonedNext.RevisionType = RevisionType.Modify;

            if (entry != null)
            {
                clonedNext.OriginalEntry = entry.Id;
            }

            modifyPendingEntryUpdate.NewEntry = clonedNext;

            return modifyPendingEntryUpdate;
        }

        /// <summary>
        /// Gets the version history for a LogbookEntry, used by the logbook entry change log ui.
        /// </summary>
        /// <param name="id">Id of the entry.</param>
        /// <returns>Returns list of logbook entries version history for a given Logbook entry</returns>
        public IList<LogbookEntryWrapper> GetVersionHistoryForEntryId(string id)
        {
            var entry = _databaseManager.GetItem<LogbookEntry>(id);
            return GetVersionHistoryForEntry(entry);
        }

        /// <summary>
        /// Iterates through all stored versions of an existing entry and wraps each of them, with its next entry in the
        /// day snapshot of that version, for the change log panel.
        /// </summary>
        /// <param name="entry">The entry on which to build a version history.</param>
        /// <returns>Returns list of logbook entries version history for a given Logbook entry.</returns>
        public IList<LogbookEntryWrapper> GetVersionHistoryForEntry(LogbookEntry entry)
        {
            // An entry with no OriginalEntry has never been revised, so its history is just
            // itself, wrapped at the current time.
            if (string.IsNullOrEmpty(entry.OriginalEntry))
            {
                var list = new List<LogbookEntryWrapper>();
                list.Add(LogbookEntryConverter.Convert(entry, _timeManager.CurrentDateTime));
                return list;
            }

            // Newest first, and Order breaks ties between revisions saved at the same time.
            var entries = _databaseManager.GetItemHistory(entry.OriginalEntry).OrderByDescending(t => t.TimeStamp).ThenByDescending(t => t.Order).ToList();

            var resultList = new List<LogbookEntryWrapper>();
            foreach (var entryWrapper in entries)
            {
                // Each version is shown with the entry that followed it at that time, taken from
                // the snapshot of its own day.
                var versionEntryList = GetVersionDaySnapshotForEntry(entryWrapper);
                var nextEntry = _commonFunctions.FindNextEntry(versionEntryList, entryWrapper);
                resultList.Add(LogbookEntryConverter.Convert(entryWrapper, nextEntry, _timeManager.CurrentDateTime));
            }

            return resultList;
        }

        public bool HasEntryBeenUpdated(PendingEntryUpdate pendingEntryUpdate)
        {
            // removed events are always considered updated.
            if (pendingEntryUpdate.RevisionType == RevisionType.Remove)
            {
                return true;
            }

            var originalEntry = pendingEntryUpdate.OriginalEntry;
            if (originalEntry == null)
            {
                // No original means an insert, which is always a change.
                return true;
            }

            // The prefix is added to the edited location before comparing when the original had
            // it. Without this, an untouched manual address would compare as changed. This also
            // changes the update's Location.
            if (!string.IsNullOrEmpty(originalEntry.ManualAddress) && originalEntry.ManualAddress.StartsWith(LabelUtil.ManualLocationTextPrefix) && !pendingEntryUpdate.Location.StartsWith(LabelUtil.ManualLocationTextPrefix))
            {
                pendingEntryUpdate.Location = string.Format("{0}{1}", LabelUtil.ManualLocationTextPrefix, pendingEntryUpdate.Location);
            }

            // The end odo is compared with the value captured when editing began, because the
            // original entry stores only its start odo.
            if (originalEntry.EventType != pendingEntryUpdate.LogbookEventType || originalEntry.EntryTimeStamp != pendingEntryUpdate.EntryDateTime || originalEntry.Odo != pendingEntryUpdate.StartOdo || originalEntry.ManualAddress != pendingEntryUpdate.Location || (pendingEntryUpdate.EndOdo != pendingEntryUpdate.OriginalEndOdo))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the version history of an entry that may still be pending, merging the stored versions with the pending one.
        /// Stored versions not yet superseded are marked as superseded now when the pending entry is not stored yet.
        /// </summary>
        /// <param name="entry">The entry we wish to build a version history for.</param>
        /// <param name="pendingEntries">The pending period entries.</param>
        /// <returns>Returns list of logbook entries version history for a given Logbook entry.</returns>
        public IList<LogbookEntryWrapper> GetVersionHistoryForPendingEntry(LogbookEntry entry, IList<LogbookEntry> pendingEntries)
        {
            if (entry == null)
            {
                return new List<LogbookEntryWrapper>();
            }

            List<LogbookEntry> entries;
            if (string.IsNullOrEmpty(entry.OriginalEntry))
            {
                var nextEntry = _commonFunctions.FindNextEntry(pendingEntries, entry);
                var list = new List<LogbookEntryWrapper>();
                list.Add(LogbookEntryConverter.Convert(entry, nextEntry, _timeManager.CurrentDateTime));
                return list;
            }
            else
            {
                var historyEntries = _databaseManager.GetItemHistory(entry.OriginalEntry);
                entries = historyEntries.OrderByDescending(t => t.TimeStamp).ThenByDescending(t => t.Order).ToList();

                // CRITICAL - must be checking against Id and not OriginalEntry because thats what makes the base entry from which
                // all versioning is referenced
                var match = entries.Find(t => t.Id == entry.Id);
                if (match == null)
                {
                    // find all entries that have been superseded and populate them to supersede when appearing in the change log ui
                    foreach (var item in entries.ToList().FindAll(t => (t.Id == entry.OriginalEntry || t.OriginalEntry == entry.OriginalEntry) && t.Id != entry.Id && !t.RevisionSupersededTimeStamp.HasValue))
                    {
                        // CRITICAL - to ensure proper change dialog ordering by assigning these revisions a bogus superseded stamp that surpasses our start date for preview space.
                        item.RevisionSupersededTimeStamp = _timeManager.CurrentDateTime;
                    }

                    entries.Add(entry);
                }
            }

            var entryWrappers = new List<LogbookEntryWrapper>();
            // Superseded revisions are left out, so next-entry lookups for live and pending
            // versions only see current entries.
            var pendingEntryUpdates = pendingEntries.Where(t => !t.RevisionSupersededTimeStamp.HasValue).ToList();

            foreach (var entryWrapper in entries)
            {
                LogbookEntry nextEntry;
                // Pending and live versions find their next entry in the pending list. Superseded
                // versions use the snapshot of their own day.
                if (entryWrapper.IsPendingEntry || !entryWrapper.RevisionSupersededTimeStamp.HasValue)
                {
                    nextEntry = _commonFunctions.FindNextEntry(pendingEntryUpdates, entryWrapper);
                }
                else
                {
                    var versionList = GetVersionDaySnapshotForEntry(entryWrapper);
                    nextEntry = _commonFunctions.FindNextEntry(versionList, entryWrapper);
                }

                entryWrappers.Add(LogbookEntryConverter.Convert(entryWrapper, nextEntry, _timeManager.CurrentDateTime));
            }

            // Newest first, then by OrderHint. The order depends on the timestamps set above.
            entryWrappers = entryWrappers.OrderByDescending(t => t.TimeStamp).ThenBy(t => t.OrderHint).ToList();

            return entryWrappers;
        }

        public void UpdateLogbookEntryNotesForPendingEntryUpdate(PendingEntryUpdate pendingEntryUpdate)
        {
            // Notes are saved at once against the stored entry, outside the publish transaction,
            // because only notes changed.
            _logbookNoteManager.SaveNewEntryNotes(pendingEntryUpdate.OriginalEntry.Id, pendingEntryUpdate.NotesToAdd);

            foreach (var note in pendingEntryUpdate.NotesToRemove)
            {
                _logbookNoteManager.DeleteLogbookNote(note);
            }

            var message = new EntryNotesUpdatedMessage(this);
            // A NoteId of -1 tells receivers that notes for the whole entry changed, not a single
            // note.
            message.NoteId = -1;
            message.LogbookEntryId = pendingEntryUpdate.OriginalEntry.Id;
            _mvxMessenger.Publish(message);
        }

        public IList<LogbookEntry> GetVersionDaySnapshotForEntry(LogbookEntry entry)
        {
            IList<LogbookEntry> entries = new List<LogbookEntry>();

            // A live entry is read against its current period. A superseded one is read against
            // the snapshot between its own time and the time it was replaced.
            if (!entry.RevisionSupersededTimeStamp.HasValue)
            {
                entries = _databaseManager.GetLogbookEntriesByPeriod(entry.Period);
            }
            else
            {
                //the idea being we want to perform merges and lookups on the entries of the day/period to evaluate the entry itself
                entries =
                    _databaseManager.GetLogbookEntriesVersionSnapshot(entry.EntryTimeStamp.GetValueOrDefault(), entry.RevisionSupersededTimeStamp.Value);
            }

            return entries;
        }
        #endregion

        #region Shared Methods
        public ManualEntryValidationResult PublishPendingManualEntries(List<PendingEntryUpdate> pendingEntries, List<LogbookEntry> newPeriodEntries)
        {
            var start = _timerHolder.TimerStart();

            var result = new ManualEntryValidationResult();
            result.Success = true;

            result = PrePublishPendingManualEntries(pendingEntries, newPeriodEntries);            
            if (result.Success)
            {
                var pendingUpdates = result.Updates;
                var now = _timeManager.CurrentDateTime;
                // Every write below belongs to one transaction, so a failed update leaves none of
                // the batch saved.
                GARROTODriverDatabase.StartTransaction();
                try
                {
                    foreach (var update in pendingUpdates)
                    {
                        LogbookEntry logbookEntry = null;
                        // Handle added/updated/removed entries first. Basically if this is a manually added entry
                        if (update.ManualEntryMode == ManualEntryMode.Generated || update.ManualEntryMode == ManualEntryMode.Manual ||
                            update.ManualEntryMode == ManualEntryMode.ActivateRemove)
                        {
                            // RevisionEditor is set to the depot id for user edits, with -1 when
                            // there is none.
                            update.NewEntry.RevisionEditor = _driverManager.CurrentDriver.DepotId.GetValueOrDefault(-1).ToString(); 

                            switch (update.RevisionType)
                            {
                                case RevisionType.Insert:
                                    logbookEntry = AddNewManualEntry(update, update.RevisionType, now);
                                    break;
                                case RevisionType.Modify:
                                    logbookEntry = PersistEditManualEntry(update, update.RevisionType, now);
                                    break;
                                case RevisionType.Remove:
                                    logbookEntry = RemoveLogbookEntry(update, update.RevisionType, now);
                                    break;
                            }
                        }

                        // Handle auto generated modifications to logbook entries. Usually follow on edits from
                        // user based updates.
                        if (update.ManualEntryMode == ManualEntryMode.Auto)
                        {
                            var entryId = update.OriginalEntry.Id;
                            // Automatic follow-on changes are recorded as made by the system and
                            // not by the driver.
                            update.NewEntry.RevisionEditor = SystemUser;

                            // default(RevisionType) is passed as the revision type for the old
                            // version of automatic edits.
                            logbookEntry = VersionAndSaveExistingLogbookEntry(update.NewEntry, entryId, now, default(RevisionType));
                            update.NewEntry = logbookEntry;
                        }
                        else if (update.ManualEntryMode == ManualEntryMode.LogbookViolationInvalidate)
                        {
                            //for an invalidate we specify the RevisionType as remove
                            update.NewEntry.RevisionEditor = SystemUser;
                            logbookEntry = InvalidateLogbookViolation(update, RevisionType.Remove, now);
                        }
                        else if (update.ManualEntryMode == ManualEntryMode.LogbookViolationEdit)
                        {
                            update.NewEntry.RevisionEditor = SystemUser;
                            //for an edit we specify the RevisionType as insert
                            logbookEntry = AddNewManualEntry(update, RevisionType.Insert, now);
                        }

                        // handle notes for the entry
                        if (update.ManualEntryMode == ManualEntryMode.LocationEdit)
                        {
                            _logbookNoteManager.DeleteLogbookNotes(update.NotesToRemove);
                            SaveNotesForEntry(update, update.NotesToAdd, now);
                        }
                        else if (logbookEntry != null)
                        {
                            // away with the notes if entry has been removed.
                            if (update.RevisionType == RevisionType.Modify || update.RevisionType == RevisionType.Insert)
                            {
                                // Handle the notes for the inserted/added/modified notes
                                SaveNotesForEntry(update, update.Notes, now);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GARROTODriverDatabase.RollbackTransaction();
                    result.Success = false; 
                    result.ValidationErrors.Add(new ManualEntryError(ManualEntryValidationErrorType.Generic));
                    _logger.LogMessage(string.Format("Error PublishPendingManualEntries {0}", ex.Message), LogLevel.Error);
                }

                if (result.Success && !result.HasErrors)
                {
                    // Pending state is cleared before commit, so later reads do not see the old
                    // pending list.
                    PostPublishPendingManualEntries(pendingEntries);
                    PendingLogbookEntries.Clear();
                    PendingLogbookNotes.Clear();
                    ManualEntryValidationResult = null;

                    GARROTODriverDatabase.CommitTransaction();

                    // A sync is requested only after a successful commit.
                    _mvxMessenger.Publish(new LegacyForceStartSyncMessage(this));
                }
                else
                {
                    GARROTODriverDatabase.RollbackTransaction();
                    _mvxMessenger.Publish(new ManualEntryValidationErrorsMessage(this, result));
                }
            }
            else
            {
                GARROTODriverDatabase.RollbackTransaction();
                _mvxMessenger.Publish(new ManualEntryValidationErrorsMessage(this, result));
            }

            // This message is sent on every path, success or failure, so listeners can always
            // leave the publishing state.
            _mvxMessenger.Publish(new PendingEntriesPublishedToDatabaseMessage(this, result));
            _timerHolder.TimerStop(start, "Publishing manual entries took ");
            return result;
        }

        /// <summary>
        /// Validates entries during the process of period entry validation.
        /// </summary>
        /// <returns>Returns list of updates for violations that have been invalidated or newly found.</returns>
        public List<PendingEntryUpdate> ValidateLogbookViolationsForNewPeriodEntries(List<LogbookEntry> newPeriodEntries, DateTime now)
        {
            var updates = new List<PendingEntryUpdate>();

            var allNewViolations = CheckForViolationsForManualEntries(newPeriodEntries, now);

            foreach (var violation in allNewViolations)
            {
                var pendingEntryUpdate = new PendingEntryUpdate();
                ManualEntryMode manualEntryMode = ManualEntryMode.LogbookViolationInvalidate;
                pendingEntryUpdate.RevisionType = RevisionType.Remove;

                // Only a violation the simulation newly produced is inserted as a violation edit.
                // Every other one becomes a Remove with the stored violation as OriginalEntry, so
                // it can be versioned away on publish.
                if (violation.RevisionType == RevisionType.Insert)
                {
                    manualEntryMode = ManualEntryMode.LogbookViolationEdit;
                    pendingEntryUpdate.RevisionType = RevisionType.Insert;
                }
                else
                {
                    pendingEntryUpdate.OriginalEntry = violation;
                }

                pendingEntryUpdate.NewEntry = violation;
                pendingEntryUpdate.LogbookEventType = LogbookEventType.Violation;
                pendingEntryUpdate.LogbookEntryType = LogbookEntryType.Normal;
                // A violation without a timestamp gets DateTime.MinValue, so it sorts before every
                // real entry.
                pendingEntryUpdate.EntryDateTime = violation.EntryTimeStamp ?? DateTime.MinValue;
                pendingEntryUpdate.ManualEntryMode = manualEntryMode;
                updates.Add(pendingEntryUpdate);
            }

            return updates;
        }

        /// <summary>
        /// Runs a simulation of newly created entries via manual entry to enable the determination of new violations.
        /// </summary>
        /// <param name="periodEntries">A passed in list of logbook entries to check for violations. This should be the complete view of the period.</param>
        /// <returns>List of new violations.</returns>
        public IList<LogbookEntry> CheckForViolationsForManualEntries(List<LogbookEntry> periodEntries, DateTime now)
        {
            var newViolationList = new List<LogbookEntry>();
            // Null or empty input returns an empty list without running the simulation.
            if (periodEntries == null || periodEntries.Count <= 0)
            {
                return newViolationList;
            }

            // Simulate the working entries into allRuleEntries to check for new violations

            var simulationEntries = _ruleExecuterStrategy.SimulatePeriod(now, periodEntries);

            // Set difference uses LogbookEntryComparer, not reference equality. Entries the
            // simulation produced that are not already in the period count as new. Sorting by
            // time, Order and then Attributes keeps the resulting updates in a stable order.
            var newViolationEntries =
                simulationEntries.Except(periodEntries, new LogbookEntryComparer())
                    .OrderBy(t => t.EntryTimeStamp).ThenBy(t => t.Order).ThenBy(t => t.Attributes).ToList();

            // The reverse difference finds stored entries that the simulation no longer produces.
            // These are candidates for invalidation.
            var invalidatedViolationEntries =
                periodEntries.Except(simulationEntries, new LogbookEntryComparer())
                    .OrderBy(t => t.EntryTimeStamp).ThenBy(t => t.Order).ThenBy(t => t.Attributes).ToList();

            // Both calls append to the same list. New violations carry RevisionType.Insert and
            // dropped ones carry Remove. ValidateLogbookViolationsForNewPeriodEntries relies on
            // that flag to choose the edit or the invalidate mode.
            GetValidViolations(newViolationEntries, invalidatedViolationEntries, newViolationList, RevisionType.Insert);

            GetValidViolations(invalidatedViolationEntries, newViolationEntries, newViolationList, RevisionType.Remove);

            return newViolationList;
        }

        public List<PendingEntryUpdate> HandlePendingUpdate(PendingEntryUpdate pendingEntryUpdate, List<PendingEntryUpdate> currentPendingEntryUpdates, bool isUpdateToExistingPendingUpdate)
        {
            if (HasEntryBeenUpdated(pendingEntryUpdate))
            {
                if (isUpdateToExistingPendingUpdate)
                {
                    foreach (var existingUpdate in currentPendingEntryUpdates)
                    {
                        // Existing updates are matched by the root of the chain. All pending
                        // revisions of one stored entry are changed together.
                        if (string.IsNullOrEmpty(pendingEntryUpdate.OriginalEntry.OriginalEntry) ? existingUpdate.NewEntry.Id == pendingEntryUpdate.OriginalEntry.Id : existingUpdate.NewEntry.OriginalEntry == pendingEntryUpdate.OriginalEntry.OriginalEntry)
                        {
                            existingUpdate.NewEntry = CreateLogbookEntryFromPendingUpdate(pendingEntryUpdate);
                            existingUpdate.NewEntry.RevisionType = existingUpdate.RevisionType;

                            if (existingUpdate.LogbookEventType == LogbookEventType.Driving)
                            {
                                existingUpdate.EndOdo = pendingEntryUpdate.EndOdo;
                                existingUpdate.StartOdo = pendingEntryUpdate.StartOdo;
                            }

                            // A user edit turns an automatic update into a user update, so publish
                            // records it under the driver.
                            if (existingUpdate.ManualEntryMode.IsAuto())
                            {
                                existingUpdate.ManualEntryMode = pendingEntryUpdate.ManualEntryMode;
                            }

                            existingUpdate.NewEntry.IsPendingEntry = true;
                        }
                    }
                }
                else
                {
                    pendingEntryUpdate.NewEntry = CreateLogbookEntryFromPendingUpdate(pendingEntryUpdate);
                    pendingEntryUpdate.NewEntry.IsPendingEntry = true;

                    IList<LogbookEntry> periodEntries = PendingLogbookEntries;
                    var originalEntry = pendingEntryUpdate.OriginalEntry;
                    // Without a preview list built yet, the stored period is loaded to find the
                    // previous entry.
                    if (PendingLogbookEntries == null || PendingLogbookEntries.Count == 0)
                    {
                        periodEntries = _logbookEntryManager.GetLogbookEntriesByPeriod(originalEntry != null ? originalEntry.Period : _logbookEntryManager.CurrentPeriod.Id, true);
                    }

                    // keep the new entry ordered after a previous entry at the same time
                    var previousEntry = _commonFunctions.FindPreviousEntry(periodEntries, originalEntry ?? pendingEntryUpdate.NewEntry);
                    if (previousEntry != null)
                    {
                        // When the previous entry falls in the same second and its Order is not
                        // lower, the new entry's Order is raised to one past it. This keeps the
                        // sort by time and then Order placing the edit after its neighbour.
                        // Example: previous at 08:00:00 with Order 3, new entry at 08:00:00 with
                        // Order 2, so the new Order becomes 4. Different seconds, or a previous
                        // Order below the new one, leave Order unchanged.
                        if (_commonFunctions.CompareDateTimeWithSeconds(previousEntry.EntryTimeStamp.GetValueOrDefault(), pendingEntryUpdate.NewEntry.EntryTimeStamp.GetValueOrDefault()) == 0 && previousEntry.Order >= pendingEntryUpdate.NewEntry.Order)
                        {
                            pendingEntryUpdate.NewEntry.Order = previousEntry.Order + 1;
                        }
                    }

                    currentPendingEntryUpdates.Add(pendingEntryUpdate);
                }
            }
            else if (pendingEntryUpdate.NotesToAdd.Count > 0 || pendingEntryUpdate.NotesToRemove.Count > 0)
            {
                UpdateLogbookEntryNotesForPendingEntryUpdate(pendingEntryUpdate);
            }

            return currentPendingEntryUpdates;
        }

        /// <summary>
        /// Method that iterates thru entries and compares violations between groups of entries.
        /// </summary>
        /// <param name="entries"></param>
        /// <param name="otherEntries"></param>
        /// <param name="allNewViolations"></param>
        private void GetValidViolations(IEnumerable<LogbookEntry> entries, List<LogbookEntry> otherEntries, List<LogbookEntry> allNewViolations, RevisionType revisionType)
        {
            foreach (var logbookEntry in entries)
            {
                if (logbookEntry.EventType == LogbookEventType.Violation)
                {
                    var matchingEntries = otherEntries.FindAll(x => x.EventType == LogbookEventType.Violation);

                    // With no violation at all on the other side, every violation here is kept and
                    // tagged with revisionType.
                    if (matchingEntries.Count <= 0)
                    {
                        logbookEntry.RevisionType = revisionType;
                        allNewViolations.Add(logbookEntry);
                    }
                    else
                    {
                        var violationType = _commonFunctions.GetViolationTypeFromEntry(logbookEntry);

                        // A match needs the same violation type and the same time after CleanTime.
                        // A missing timestamp is compared as DateTime.MinValue.
                        var matchingViolationsTypesAtTime = _commonFunctions.Sorted(matchingEntries.FindAll(x => _commonFunctions.GetViolationTypeFromEntry(x) == violationType && _commonFunctions.CleanTime(logbookEntry.EntryTimeStamp ?? DateTime.MinValue) == _commonFunctions.CleanTime(x.EntryTimeStamp ?? DateTime.MinValue)));

                        // A violation with no same-type, same-time counterpart is added. The loop
                        // below can still add it again, once for each differing counterpart at a
                        // different time, so the list may hold duplicates of one entry.
                        if (matchingViolationsTypesAtTime.Count <= 0)
                        {
                            logbookEntry.RevisionType = revisionType;
                            allNewViolations.Add(logbookEntry);
                        }

                        foreach (var matchedItem in matchingViolationsTypesAtTime)
                        {
                            //Check that we still need a violation here.
                            var matchedViolationType = _commonFunctions.GetViolationTypeFromEntry(matchedItem);
                            var matchedTime = _commonFunctions.CleanTime(logbookEntry.EntryTimeStamp ?? DateTime.MinValue);
                            var violationTime = _commonFunctions.CleanTime(matchedItem.EntryTimeStamp ?? DateTime.MinValue);

                            if (matchedViolationType == violationType && matchedTime == violationTime)
                            {
                                // All Good - Matching violation exists already
                                continue;
                            }

                            // Different violation at same time
                            if (matchedViolationType != violationType && matchedTime == violationTime)
                            {
                                // Needs removing
                                continue;
                            }

                            // Different violation at different time
                            if (matchedViolationType != violationType && matchedTime != violationTime)
                            {
                                // Needs adding
                                logbookEntry.RevisionType = revisionType;
                                allNewViolations.Add(logbookEntry);
                            }
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Invalidates a logbook violation based on the pending entry update object and the revision type we send it.
        /// </summary>
        /// <param name="violation">Update.</param>
        /// <returns>Updated logbook entry representing the newest version in the database.</returns>
        public LogbookEntry InvalidateLogbookViolation(PendingEntryUpdate violation, RevisionType revisionType, DateTime now)
        {
            return RemoveLogbookEntry(violation, revisionType, now);
        }

        /// <summary>
        /// Validates that entries next to each entry that could be updated via logbook manual entry
        /// are not of the same event type. If so reject the update.
        /// </summary>
        /// <param name="result">The validation result initiated by the calling function.</param>
        /// <param name="newPeriodEntries">New period entries.</param>
        public bool ValidateAdjacentEntries(ManualEntryValidationResult result, List<LogbookEntry> newPeriodEntries)
        {
            bool returnValue = true;

            var statesOnly = new List<LogbookEntry>();
            // Removed entries are left out, and only states are compared, in the order given. The
            // caller must pass a time-sorted list.
            statesOnly.AddRange(newPeriodEntries.Where(t => t.RevisionType != RevisionType.Remove && t.EventType.IsState()));
            LogbookEntry previous = null;

            foreach (var current in statesOnly)
            {
                if (previous != null && previous.EventType == current.EventType)
                {
                    result.Success = false;
                    result.ValidationErrors.Add(new ManualEntryError(ManualEntryValidationErrorType.SameEventTypeAdjacency));
                    returnValue = false;
                }

                previous = current;
            }

            return returnValue;
        }

        /// <summary>
        /// Method that is called to allow the checking of manually edited entries for splitsleeper berths.
        /// </summary>
        /// <param name="result">Our logbook manual entry manager validation result object to populate errors for.</param>
        /// <param name="pendingEntries">The entry updates we need to check.</param>
        /// <param name="newPeriodEntries">The full list of entries from the database for the period including entries which have been deleted in this context.</param>
        /// <returns>Returns a bool which indicates if the checks have passed or not.</returns>
        public bool ValidateEditingEntriesAcrossPeriods(ManualEntryValidationResult result, List<PendingEntryUpdate> pendingEntries, List<LogbookEntry> newPeriodEntries)
        {
            var returnValue = true;

            var statesOnly = new List<LogbookEntry>();
            statesOnly.AddRange(newPeriodEntries.Where(t => t.RevisionType != RevisionType.Remove && t.EventType.IsState()));

            LogbookEntry previousEntry = null;
            foreach (var pendingEntryUpdate in pendingEntries)
            {
                if (pendingEntryUpdate.NewEntry.EventType.IsState())
                {
                    previousEntry = _commonFunctions.FindPreviousEntry(newPeriodEntries, pendingEntryUpdate.NewEntry);
                    if (previousEntry != null)
                    {
                        // A state placed after a finish work in the same period, with a gap of at
                        // least MinBreakAfterPeriod, would split what was already a completed
                        // break. That edit is rejected whatever the entry's own type.
                        if (previousEntry.EventType.IsFinishWork() && previousEntry.Period == pendingEntryUpdate.NewEntry.Period && _commonFunctions.GetDurationInSeconds(previousEntry.EntryTimeStamp, pendingEntryUpdate.NewEntry.EntryTimeStamp) >= _logbookRuleManager.CurrentRule.MinBreakAfterPeriod)
                        {
                            result.Success = false;
                            result.ValidationErrors.Add(new ManualEntryError(ManualEntryValidationErrorType.InvalidSplitSleeperEditedEntryAcrossFinishWork));
                            returnValue = false;
                        }
                        else if (pendingEntryUpdate.NewEntry.EventType.IsFinishWork())
                        {
                            //Check to see if the entry is a split sleeper, if its no longer a split sleeper, it needs to be invalidated, otherwise if its newly a split sleeper validate
                            var entryEndTime = _logbookEntryManager.GetEntryEndTime(pendingEntryUpdate.OriginalEntry);

                            var ogCalc = _commonFunctions.GetDurationInSeconds(pendingEntryUpdate.OriginalEntry.EntryTimeStamp, entryEndTime);

                            // Find out how long it's been since the edited entry
                            var nextEntry = _commonFunctions.FindNextEntry(newPeriodEntries, pendingEntryUpdate.NewEntry);

                            // Zero is kept when no next entry is found and the entry is in the
                            // current period.
                            double newCalc = 0;
                            if (nextEntry != null)
                            {
                                newCalc = _commonFunctions.GetDurationInSeconds(pendingEntryUpdate.NewEntry.EntryTimeStamp, nextEntry.EntryTimeStamp.GetValueOrDefault());
                            }
                            else if (pendingEntryUpdate.NewEntry.Period != _logbookEntryManager.CurrentPeriod.Id)
                            {
                                DateTime periodEndTime;
                                // An entry in an earlier period looks across the period edge to
                                // find the real next entry.
                                nextEntry = _logbookEntryManager.GetNextLogbookEntry(pendingEntryUpdate.NewEntry, out periodEndTime);
                                newCalc = _commonFunctions.GetDurationInSeconds(pendingEntryUpdate.NewEntry.EntryTimeStamp, nextEntry.EntryTimeStamp.GetValueOrDefault());
                            }

                            // If it's a valid split sleeper originally but isn't anymore it's invalid
                            // If it's invalid originally but now is a split sleeper then it's invalid.
                            if (ogCalc >= _logbookRuleManager.CurrentRule.MinBreakAfterPeriod &&
                                newCalc < _logbookRuleManager.CurrentRule.MinBreakAfterPeriod ||
                                ogCalc < _logbookRuleManager.CurrentRule.MinBreakAfterPeriod &&
                                newCalc >= _logbookRuleManager.CurrentRule.MinBreakAfterPeriod)
                            {
                                result.Success = false;
                                result.ValidationErrors.Add(new ManualEntryError(ManualEntryValidationErrorType.InvalidSplitSleeperEditedEntryAcrossFinishWork));
                                returnValue = false;
                            }
                        }
                    }
                }

            }

            return returnValue;
        }

        /// <summary>
        /// Validates pending entries before they are published and assigns logbook periods to inserted entries.
        /// </summary>
        /// <param name="pendingEntries">The entries that are being manipulated to the new state.</param>
        /// <returns>Returns validation result.</returns>
        public ManualEntryValidationResult PrePublishPendingManualEntries(List<PendingEntryUpdate> pendingEntries, List<LogbookEntry> newPeriodEntries)
        {
            var result = new ManualEntryValidationResult() { Success = true };

            var updates = new List<PendingEntryUpdate>();
            try
            {
                // Check if any adjacent entries have the same event type
                ValidateAdjacentEntries(result, newPeriodEntries);

                // A user may edit a rest in the current period that will affect a finish work in the most recent period.
                // We need to border check and validate. Take for instance a user edits a 13 hour split sleeper into a state rest for less than
                // an hour. We need this to cause invalidation of a split sleeper on the most recent period.
                ValidateEditingEntriesAcrossPeriods(result, pendingEntries, newPeriodEntries);

                //get the logbook periods
                var logbookPeriods = _logbookManager.GetLogbookPeriods().ToList();

                foreach (var pendingEntryUpdate in pendingEntries)
                {
                    // Check every pending entry update and add logbook period values
                    var entry = pendingEntryUpdate.NewEntry;
                    // Only inserts get a period assigned. Modified entries keep the period copied
                    // from their original.
                    if (entry.RevisionType == RevisionType.Insert)
                    {
                        entry.Period = TryFindLogbookPeriodIdForNewEntry(entry, logbookPeriods);
                    }

                    pendingEntryUpdate.NewEntry.Period = entry.Period;
                    updates.Add(pendingEntryUpdate);
                }
            }
            catch (Exception ex)
            {
                _logger.LogMessage("Error thrown running pre publish manual entries", LogLevel.Error);
                _logger.LogMessage(string.Format("{0} \n {1}", ex.Message, ex.StackTrace), LogLevel.Error);
                result.Success = false;
                result.ValidationErrors.Add(new ManualEntryError(ManualEntryValidationErrorType.Generic));
            }

            result.Updates = updates;


            return result;
        }

        /// <summary>
        /// Validates split sleeper berth.
        /// </summary>
        /// <param name="newPeriodEntries">The new entries including pending entries and influences from pending removes.</param>
        /// <param name="pendingEntryUpdates">The pending entry updates.</param>
        public IEnumerable<PendingEntryUpdate> InvalidateSplitSleeperAttributes(DateTime now, IEnumerable<LogbookEntry> newPeriodEntries, List<PendingEntryUpdate> pendingEntryUpdates)
        {
            IList<PendingEntryUpdate> updates = new List<PendingEntryUpdate>();
            var newPeriodWorkingEntries = _commonFunctions.Sorted(newPeriodEntries);

            var equiv = new List<LogbookEntry>();
            var working = new List<LogbookEntry>();

            //we will track entries that have attribute to reset and which is the last to have it.
            LogbookEntry lastEquivEntry = null;
            LogbookEntry lastStartWorkDayEntry = null;

            for (int i = 0; i < newPeriodWorkingEntries.Count; i++)
            {
                var currentEntry = newPeriodWorkingEntries[i];
                working.Add(currentEntry);

                if (currentEntry.EventType.IsState())
                {
                    LogbookEntry entryToTag;
                    var nextEntry = _commonFunctions.FindNextEntry(newPeriodWorkingEntries, currentEntry);

                    // Each state's rest check is measured up to the start of the next entry, or up
                    // to now for the last one.
                    var restCheckEndTime = now;
                    if (nextEntry != null)
                    {
                        restCheckEndTime = nextEntry.EntryTimeStamp.GetValueOrDefault();
                    }

                    //We must find existing split sleeper updates and invalidate them
                    //this invalidates many attribute settings and can prevent us from seeing a previously settled split sleeper if we don't, as we are unable to see the updated
                    //pendingEntries AS part of the wider working view, which is typical and can cause regressions.
                    if (_commonFunctions.GetAttributeValueAsBool(currentEntry.Attributes, "MET_EQUIV"))
                    {
                        lastEquivEntry = currentEntry;

                        equiv.Add(currentEntry);

                        // Existing split-sleeper flags are cleared while scanning and then set
                        // again from the equivalence result. Old flags cannot survive an edit that
                        // breaks the chain.
                        currentEntry.Attributes = _commonFunctions.SetAttributeValue(currentEntry.Attributes, "MET_EQUIV", "FALSE");
                    }

                    if (_commonFunctions.GetAttributeValueAsBool(currentEntry.Attributes, "MET_EQUIV_STARTWORKDAY"))
                    {
                        lastStartWorkDayEntry = currentEntry;

                        currentEntry.Attributes = _commonFunctions.SetAttributeValue(currentEntry.Attributes, "MET_EQUIV_STARTWORKDAY", "FALSE");
                    }

                    DateTime? equivalenceTime;
                    // The check covers all entries up to and including the current one. entryToTag
                    // is the rest that satisfied the equivalence.
                    var calcCheck = _logbookUsManager.IsRestEquivelanceMet(working, out equivalenceTime, out entryToTag, false, true, restCheckEndTime);

                    //handles known split sleeper entries that have a work event after we already have put our attribute in place - then remove it here for those work events
                    if (calcCheck && currentEntry.EventType.IsWork())
                    {
                        //see if the entry to tag is already in the path to being a split sleeper and if it is make it equiv
                        var foundMatch = equiv.Find(t => t.Id == entryToTag.Id);
                        if (foundMatch == null)
                        {
                            //so if the tagged entry is pending set that too so the update gets to the database too 'cause we may never see it again
                            //as the tag may have happened at a state change long ago!
                            if (!_commonFunctions.GetAttributeValueAsBool(entryToTag.Attributes, "MET_EQUIV"))
                            {
                                if (entryToTag.IsPendingEntry)
                                {
                                    //hence, find it in pendingEntries and set to be equiv
                                    var pendingEntry = pendingEntryUpdates.FirstOrDefault(t => t.NewEntry.Id == entryToTag.Id);
                                    if (pendingEntry != null)
                                    {
                                        pendingEntry.NewEntry.Attributes = _commonFunctions.SetAttributeValue(pendingEntry.NewEntry.Attributes, "MET_EQUIV", "TRUE");
                                        entryToTag.Attributes = pendingEntry.NewEntry.Attributes;//mirror the attributes on the database record above to the instance we both will be talking about for logic flow
                                    }
                                }
                                else
                                {
                                    var update = CreateSplitSleeperBerthPendingEntryUpdate(entryToTag, now, "MET_EQUIV", "TRUE");
                                    updates.Add(update);
                                }
                            }
                        }
                        else
                        {
                            //all in one
                            foundMatch.Attributes = _commonFunctions.SetAttributeValue(foundMatch.Attributes, "MET_EQUIV", "TRUE");

                            foreach (var equivalenceEntry in equiv)
                            {
                                if (!_commonFunctions.GetAttributeValueAsBool(equivalenceEntry.Attributes, "MET_EQUIV"))
                                {
                                    //same pending entry update writing check dance as above, this is for known split sleepers, the above
                                    //is building the path to what we know already and making sure we don't skip it.                                
                                    if (equivalenceEntry.IsPendingEntry)
                                    {
                                        var pendingEntry = pendingEntryUpdates.FirstOrDefault(t => t.NewEntry.Id == equivalenceEntry.Id);
                                        if (pendingEntry != null)
                                        {
                                            pendingEntry.NewEntry.Attributes = _commonFunctions.SetAttributeValue(pendingEntry.NewEntry.Attributes, "MET_EQUIV", "FALSE");
                                            equivalenceEntry.Attributes = pendingEntry.NewEntry.Attributes;
                                        }
                                    }
                                    else
                                    {
                                        var update = CreateSplitSleeperBerthPendingEntryUpdate(equivalenceEntry, now, "MET_EQUIV", "FALSE");
                                        updates.Add(update);
                                    }
                                }
                            }
                        }

                        //respect our start work day on the last item in the chain of equivalents
                        //we don't want to invalidate it if the passed entry on which we look forward to make the decision is also the entry we're supposed to invalidate that attribute on
                        if (lastStartWorkDayEntry == null || lastStartWorkDayEntry.Id != currentEntry.Id)
                        {
                            if (!_commonFunctions.GetAttributeValueAsBool(currentEntry.Attributes, "MET_EQUIV_STARTWORKDAY"))
                            {
                                if (currentEntry.IsPendingEntry)//as above
                                {
                                    var pendingEntry = pendingEntryUpdates.FirstOrDefault(t => t.NewEntry.Id == currentEntry.Id);
                                    if (pendingEntry != null)
                                    {
                                        pendingEntry.NewEntry.Attributes = _commonFunctions.SetAttributeValue(pendingEntry.NewEntry.Attributes, "MET_EQUIV_STARTWORKDAY", "TRUE");
                                        currentEntry.Attributes = pendingEntry.NewEntry.Attributes;//mirror the attributes on the database record above to the instance we both will be talking about for logic flow
                                    }
                                }
                                else
                                {
                                    var update = CreateSplitSleeperBerthPendingEntryUpdate(currentEntry, now, "MET_EQUIV_STARTWORKDAY", "TRUE");
                                    updates.Add(update);
                                }
                            }
                        }
                        else
                        {
                            currentEntry.Attributes = _commonFunctions.SetAttributeValue(currentEntry.Attributes, "MET_EQUIV_STARTWORKDAY", "TRUE");
                        }
                    }
                    //the core of splitsleeper validation logic. most of the stuff above is just rule state maintenance/hygeine.
                    else if (!calcCheck && nextEntry != null && currentEntry.EventType.IsWork() && _commonFunctions.GetAttributeValueAsBool(currentEntry.Attributes, "MET_EQUIV_STARTWORKDAY"))
                    {
                        //core operation
                        if (currentEntry.IsPendingEntry)
                        {
                            var pendingEntry = pendingEntryUpdates.FirstOrDefault(t => t.NewEntry.Id == currentEntry.Id);
                            if (pendingEntry != null)
                            {
                                pendingEntry.NewEntry.Attributes = _commonFunctions.SetAttributeValue(pendingEntry.NewEntry.Attributes, "MET_EQUIV_STARTWORKDAY", "FALSE");
                                currentEntry.Attributes = pendingEntry.NewEntry.Attributes;
                            }
                        }
                        else
                        {
                            var update = CreateSplitSleeperBerthPendingEntryUpdate(currentEntry, now, "MET_EQUIV_STARTWORKDAY", "FALSE");
                            updates.Add(update);
                        }


                        if (lastEquivEntry != null)
                        {
                            if (lastEquivEntry.IsPendingEntry)
                            {
                                var pendingEntry = pendingEntryUpdates.FirstOrDefault(t => t.NewEntry.Id == lastEquivEntry.Id);
                                if (pendingEntry != null)
                                {
                                    pendingEntry.NewEntry.Attributes = _commonFunctions.SetAttributeValue(pendingEntry.NewEntry.Attributes, "MET_EQUIV", "FALSE");
                                    lastEquivEntry.Attributes = pendingEntry.NewEntry.Attributes;
                                }
                            }
                            else
                            {
                                var update = CreateSplitSleeperBerthPendingEntryUpdate(lastEquivEntry, now, "MET_EQUIV", "FALSE");
                                updates.Add(update);
                            }
                        }
                    }
                }
            }

            return updates;
        }

        private PendingEntryUpdate CreateSplitSleeperBerthPendingEntryUpdate(LogbookEntry entry, DateTime now, string attrKey, string attrValue)
        {
            var modifyPendingEntryUpdate = new PendingEntryUpdate();
            modifyPendingEntryUpdate.OriginalEntry = entry;
            modifyPendingEntryUpdate.RevisionType = RevisionType.Modify;
            modifyPendingEntryUpdate.ManualEntryMode = ManualEntryMode.Auto; // mark this as a pending update that happened automatically.

            var clonedNext = CreateLogbookEntryFromPendingUpdate(modifyPendingEntryUpdate, now, LogbookEntryType.Normal, true);
            clonedNext.Attributes = _commonFunctions.SetAttributeValue(clonedNext.Attributes, attrKey, attrValue);
            modifyPendingEntryUpdate.NewEntry = clonedNext;

            // The working entry gets the new attributes straight away, so later steps of the same
            // scan see them.
            entry.Attributes = clonedNext.Attributes;
            return modifyPendingEntryUpdate;
        }

        /// <summary>
        /// Validates rest entries and their notes given that it is possible to have changed their durations.
        /// </summary>
        /// <param name="pendingEntryUpdate">the pending entry update for the entry in question.</param>
        /// <param name="newPeriodEntries">new period entries</param>
        /// <param name="now">now</param>
        /// <returns>Returns list of entries affected by the invalidation actions .</returns>
        private IEnumerable<PendingEntryUpdate> InvalidateEntryRestNotesAndStartWorkDayAndRestAttributes(PendingEntryUpdate pendingEntryUpdate, List<LogbookEntry> newPeriodEntries, DateTime now, List<LogbookEntry> currentPeriodEntries)
        {
            IList<PendingEntryUpdate> updates = new List<PendingEntryUpdate>();
            var newEntry = pendingEntryUpdate.NewEntry;
            
            // Can depend on a previous entry checking the database
            LogbookEntry previousEntry;
            LogbookEntry nextEntry;
            if (pendingEntryUpdate.RevisionType == RevisionType.Remove)
            {
                if (currentPeriodEntries.Find(t => t.Id == newEntry.Id) != null)
                {
                    previousEntry = _commonFunctions.FindPreviousEntry(currentPeriodEntries, newEntry);         
                    nextEntry = _commonFunctions.FindNextEntry(currentPeriodEntries, newEntry);
                }
                else
                {
                    previousEntry = _commonFunctions.FindPreviousEntry(newPeriodEntries, newEntry);
                    nextEntry = _commonFunctions.FindNextEntry(newPeriodEntries, newEntry);
                }
            }
            else
            {
                previousEntry = _commonFunctions.FindPreviousEntry(newPeriodEntries, newEntry);                
                nextEntry = _commonFunctions.FindNextEntry(newPeriodEntries, newEntry);
            }

            // clear old violation notes for this entry as this may no longer be a rest.
            pendingEntryUpdate.Notes.RemoveAll(t => t.IsPending && t.NoteType == LogbookNoteType.LogbookViolation);

            if (newEntry.EventType.IsRest() || newEntry.EventType == LogbookEventType.SplitSleeperBerth)
            {
                // Don't allow edits of the active rest. It will update its own notes while we record it.
                if (!string.IsNullOrEmpty(newEntry.OriginalEntry) && _logbookEntryManager.CurrentEntry.Id == newEntry.OriginalEntry)
                {

                    return updates;
                }

                if (pendingEntryUpdate.RevisionType == RevisionType.Modify || pendingEntryUpdate.RevisionType == RevisionType.Insert)
                {

                    // First check for rest state change validation
                    var consecRest = _logbookNoteManager.CalculateConsecutiveRestDurationForRestEntry(newEntry, newPeriodEntries, now);
                    
                    var itsANewDay = _logbookRuleManager.IsNewDay(newEntry.EventType, consecRest);

                    var restStatus = "INVALID";
                    // REST_STATUS is VALID only when the consecutive rest reaches MinBreak. It is
                    // written directly on the pending new entry.
                    if(consecRest >= _ruleManager.CurrentRule.MinBreak)                    
                        restStatus = "VALID";

                    pendingEntryUpdate.NewEntry.Attributes = _commonFunctions.SetAttributeValue(pendingEntryUpdate.NewEntry.Attributes, "REST_STATUS", restStatus);
                   
                    if (nextEntry != null)
                    {
                        var startWorkDayAttrNext = _commonFunctions.GetAttributeValueAsBool(nextEntry.Attributes, "STARTWORKDAY");

                        // The next entry's STARTWORKDAY is moved to match whether this rest
                        // started a new day. The flag is switched only when it differs.
                        if (itsANewDay && !startWorkDayAttrNext)
                        {
                            updates.Add(GetStartWorkDayPendingUpdate(nextEntry, "TRUE", now));
                        }
                        else if (startWorkDayAttrNext && !itsANewDay)
                        {
                            updates.Add(GetStartWorkDayPendingUpdate(nextEntry, "FALSE", now));
                        }
                    }
                }

            }
            else if (previousEntry != null) //we don't touch another start work if the entry is the very start of the period
            {
                // Validate the previous state as changes to this entry can affect it
                if (previousEntry.EventType.IsRest() || previousEntry.EventType == LogbookEventType.SplitSleeperBerth)
                {
                    // If it's a new entry or there's a change in time it can
                    // affect state.
                    if (pendingEntryUpdate.RevisionType == RevisionType.Insert ||
                        pendingEntryUpdate.NewEntry.EntryTimeStamp !=
                        pendingEntryUpdate.OriginalEntry.EntryTimeStamp)
                    {
                        // Previous entry can be invalid if we add/update a work entry in the duration.
                        var consecRest = _logbookNoteManager.CalculateConsecutiveRestDurationForRestEntry(previousEntry, newPeriodEntries, now);
                        
                        var itsANewDay = _logbookRuleManager.IsNewDay(previousEntry.EventType, consecRest);

                        if (pendingEntryUpdate.NewEntry.EventType.IsWork()) // only work entries are concerned for start work day validation on this check
                        {
                            var startWorkDay = _commonFunctions.GetAttributeValueAsBool(pendingEntryUpdate.NewEntry.Attributes,
                            "STARTWORKDAY");
                            if (itsANewDay && !startWorkDay)
                            {
                                pendingEntryUpdate.NewEntry.Attributes = _commonFunctions.SetAttributeValue(
                                   pendingEntryUpdate.NewEntry.Attributes, "STARTWORKDAY", "TRUE");
                            }
                            else if (startWorkDay && !itsANewDay) // these few lines off edge case handles going from true to false only
                            {
                                pendingEntryUpdate.NewEntry.Attributes = _commonFunctions.SetAttributeValue(
                                pendingEntryUpdate.NewEntry.Attributes, "STARTWORKDAY", "FALSE");
                            }
                        }
                    }
                    else if (pendingEntryUpdate.RevisionType == RevisionType.Remove)
                    {
                        // Removing an entry could require a new start work day on the next entry.
                        // Note that we need to make sure there's always a form of starting work day after a rest period
                        if (_commonFunctions.GetAttributeValueAsBool(pendingEntryUpdate.NewEntry.Attributes, "STARTWORKDAY") && nextEntry != null && !(_commonFunctions.GetAttributeValueAsBool(nextEntry.Attributes, "STARTWORKDAY")))
                        {
                            updates.Add(GetStartWorkDayPendingUpdate(nextEntry, "TRUE", now));
                        }
                    }
                }

            }

            return updates;
        }

        /// <summary>
        /// Gets an instance of PendingEntryUpdate for the purpose of updating an entries start work day attribute.
        /// </summary>
        /// <param name="nextEntry">The entry to get the start work day attribute from.</param>
        /// <param name="tag">The value to use when setting the updates.</param>
        /// <param name="now">DateTime.Now</param>
        /// <returns>Returns a pending entry update to start work day.</returns>
        private PendingEntryUpdate GetStartWorkDayPendingUpdate(LogbookEntry nextEntry, string tag, DateTime now)
        {
            PendingEntryUpdate modifyPendingEntryUpdate = new PendingEntryUpdate();

            modifyPendingEntryUpdate.OriginalEntry = nextEntry;
            modifyPendingEntryUpdate.LogbookEventType = nextEntry.EventType;
            modifyPendingEntryUpdate.LogbookEntryType = nextEntry.EntryType;
            modifyPendingEntryUpdate.EntryDateTime = nextEntry.EntryTimeStamp.GetValueOrDefault();
            modifyPendingEntryUpdate.RevisionType = RevisionType.Modify;
            modifyPendingEntryUpdate.ManualEntryMode = ManualEntryMode.Auto; // mark this as a pending update that happened automatically.

            var clonedNext = CreateLogbookEntryFromPendingUpdate(modifyPendingEntryUpdate, now, nextEntry.EntryType, true);
            clonedNext.Attributes = _commonFunctions.SetAttributeValue(clonedNext.Attributes, "STARTWORKDAY", tag);
            modifyPendingEntryUpdate.NewEntry = clonedNext;

            return modifyPendingEntryUpdate;
        }

        /// <summary>
        /// Creates a pending note for the new entry of a pending entry update.
        /// </summary>
        /// <param name="pendingEntryUpdate">The update whose new entry the note belongs to.</param>
        /// <param name="noteText">The text of the note.</param>
        /// <param name="now">NOW.</param>
        /// <param name="noteType">The note type, a logbook violation note by default.</param>
        /// <returns>Returns a new log book note ready for saving.</returns>
        private LogbookNote CreateLogbookNote(PendingEntryUpdate pendingEntryUpdate, string noteText, DateTime now, LogbookNoteType noteType = LogbookNoteType.LogbookViolation)
        {
            var note = new LogbookNote();
            note.Note = noteText;
            note.RevisionType = RevisionType.Insert;
            note.LogId = pendingEntryUpdate.NewEntry.Id;
            note.CreatedTimeStamp = now;
            note.NoteType = noteType;
            note.IsPending = true;
            return note;
        }

        public void PostPublishPendingManualEntries(List<PendingEntryUpdate> pendingEntries)
        {
        }

        public bool IsSameEventTypeAsAdjacentEntries(LogbookEntry entryToValidate, LogbookEntry next, LogbookEntry previous)
        {
            // True when either neighbour is a state of the same event type. Neighbours that are
            // not states never count.
            return (next != null && next.EventType.IsState() && next.EventType == entryToValidate.EventType) || previous != null && previous.EventType.IsState() && previous.EventType == entryToValidate.EventType;
        }

        /// <summary>
        /// Versions and saves an existing logbook entry.
        /// </summary>
        /// <param name="newEntry">The new entry representing the saved state to which the old entry needs to revisioned to.</param>
        /// <param name="idOfOldVersion">The ID of the logbook entry to be revisioned.</param>
        /// <returns>THe saved version of the logbook entry to which the new revision is dependant. </returns>
        public LogbookEntry VersionAndSaveExistingLogbookEntry(LogbookEntry newEntry, string idOfOldVersion, DateTime now, RevisionType revisionType)
        {
            var updatedEntry = _logbookEntryManager.VersionLogbookEntry(idOfOldVersion, now, revisionType);
            // OriginalEntry always points at the first version, taken from the versioned record's
            // own link or its Id.
            newEntry.OriginalEntry = string.IsNullOrEmpty(updatedEntry.OriginalEntry) ? updatedEntry.Id : updatedEntry.OriginalEntry;
            newEntry.TimeStamp = now;
            newEntry.IsPendingEntry = false;
            return _databaseManager.SaveLogbookEntry(newEntry);
        }

        public LogbookEntry UpdateLogbookEntry(LogbookEntry entry, DateTime now)
        {
            entry.Device = _deviceModel.DeviceID;
            return _logbookManager.SaveLogbookEntry(entry);
        }

        public void SaveNotesForEntry(PendingEntryUpdate pendingEntryUpdate, List<LogbookNote> notes, DateTime now)
        {
            foreach (var note in notes)
            {
                if (!note.IsDynamic)
                {
                    // Setting the Id to 0 makes every save an insert of a new note row.
                    note.ID = 0; // to keep the same operation as RevisionType.Insert
                    _logbookNoteManager.SaveLogbookEntryNote(note);
                }
            }
        }

        /// <summary>
        /// Adds a new manual entry from the logbook entry of a pending entry update.
        /// </summary>
        /// <param name="pendingEntryUpdate">Pending entry update with the new entry which embodies the manual entry</param>
        /// <param name="revisionType">Revision type.</param>
        /// <param name="now">Now to seperate into the saved version's time stamp.</param>
        /// <returns>Returns the saved version of the the updated entry.</returns>
        public LogbookEntry AddNewManualEntry(PendingEntryUpdate pendingEntryUpdate, RevisionType revisionType, DateTime now)
        {
            pendingEntryUpdate.NewEntry.RevisionType = revisionType;
            pendingEntryUpdate.NewEntry.TimeStamp = now;
            pendingEntryUpdate.NewEntry.Device = _deviceModel.DeviceID;
            // Only the pending flag is cleared. OriginalEntry is left as built, because an insert
            // has no version to link.
            pendingEntryUpdate.NewEntry.IsPendingEntry = false;
            //don't set original area and save the merged version of the entry from the pending entry update par.
            return _databaseManager.SaveLogbookEntry(pendingEntryUpdate.NewEntry);
        }

        /// <summary>
        /// Removes the logbook entry based on the criteria set in the pending entry update passed as a param.
        /// </summary>
        /// <returns>Returns a versioned and saved entry of the pending entry updates original entry.</returns>
        public LogbookEntry RemoveLogbookEntry(PendingEntryUpdate pendingEntryUpdate, RevisionType revisionType, DateTime now)
        {
            //versioning a removed entry results in marking it remove and updating it with a now offset to signify its been changed at runtime.
            return _logbookEntryManager.VersionLogbookEntry(pendingEntryUpdate.OriginalEntry.Id, now, revisionType, true);
        }

        /// <summary>
        /// Persist the edit of an existing logbook entry to simple mutation of an existing entry.
        /// </summary>
        /// <param name="pendingEntryUpdate">Pending entry update.</param>
        /// <param name="revisionType">Revision type assigned to the versioned entry.</param>
        /// <param name="now">Now.</param>
        /// <returns>Returns a refreshed instance of the validated and version logbook entry.</returns>
        public LogbookEntry PersistEditManualEntry(PendingEntryUpdate pendingEntryUpdate, RevisionType revisionType, DateTime now)
        {
            pendingEntryUpdate.NewEntry.Device = _deviceModel.DeviceID;
            return
                VersionAndSaveExistingLogbookEntry(pendingEntryUpdate.NewEntry, pendingEntryUpdate.OriginalEntry.Id, now, revisionType);
        }

        public string TryFindLogbookPeriodIdForNewEntry(LogbookEntry entry, IEnumerable<ILogbookPeriod> periods)
        {
            foreach (var logbookPeriod in periods)
            {
                // Periods that end before the entry are skipped. A period with no EndDate is open,
                // so only its StartDate is checked. The first period in enumeration order that
                // fits wins. Example: for an entry at 10:00, a period running 06:00 to 09:00 is
                // skipped, and a period starting 09:00 with no end is returned.
                if (logbookPeriod.EndDate != null && !(entry.EntryTimeStamp <= logbookPeriod.EndDate))
                {
                    continue;
                }

                if (entry.EntryTimeStamp >= logbookPeriod.StartDate)
                {
                    return logbookPeriod.Id;
                }
            }

            // Null when no period covers the entry, for instance an entry earlier than every
            // StartDate. The caller stores that null as the entry's Period.
            return null;
        }

        #endregion

    }
}
