/*
 * Activity form that lets a driver enter past work periods by hand, previews them as a timeline of
 * work and rest, and hands the result back with Result.Ok. A period spinner fixes the earliest
 * day, a start-date spinner and time picker set each start, and a SeekBar in 15-minute steps sets
 * the duration; the add button turns these into a ManualWorkFormEntryData and runs an add task.
 * The add, delete, refresh and confirm flows share manualWorkEntries: each background step
 * validates against the driver's logbook rule, sorts the list in place and rebuilds interleaved
 * REST and WORK entries tagged with list positions, and each post-execute step redraws the
 * expandable timeline or shows toasts. Confirmation validates the whole set, appends a closing
 * rest and stores the entries in a static context that PopManualEntryContext hands out once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.Adapters;
using MelreNex.Core.Shared.Utils.Interfaces;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using Android.Runtime;
using MelreNex.Droid.NZ.ViewControllers;
using Android.Text;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Enums;
using Android.Content;
using MelreNex.Droid.NZ.Controls.Tooltips;
using System.Threading.Tasks;
using Driver.Core;
using MelreNex.Droid.NZ.ViewControllers.ManualEntryPreviousWork;
using Java.Util;
using Java.Text;
using MelreNex.Droid.NZ.Models;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Manual Entry of Previous Work", Theme = "@style/eroadstandardscreen")]
    public class LogbookManualEntryPreviousWorkActivity : BaseActivity
    {
        private const string LOGGER_TAG = "LogbookManualEntryPreviousWorkActivity";

        public const string INTENT_PARAM_DATE_FROM = "ManualEntryFromDate";
        /// <summary>
        /// Format of the INTENT_PARAM_DATE_FROM extra, parsed by DF_INTENT_PARAM in
        /// getMinimumAllowedDate: day/month/year with a 24-hour time.
        /// </summary>
        public const string INTENT_PARAM_DATE_FROM_FORMAT = "dd/MM/yyyy HH:mm"; //Note: changing this is not allowed!

        /// <summary>
        /// The four shared formatters each have one role: parsing the intent extra, the day strings
        /// shown in both spinners (and parsed back from them), the date and time shown inside
        /// messages, and the date keys returned by the timeline builder.
        /// </summary>
        static SimpleDateFormat DF_INTENT_PARAM = new SimpleDateFormat(INTENT_PARAM_DATE_FROM_FORMAT);
        static SimpleDateFormat DF_FOR_DISPLAY = new SimpleDateFormat ( Main.DATE_FORMAT + " (E)");
        static SimpleDateFormat DF_FOR_DISPLAY_MESSAGES = new SimpleDateFormat(Main.DATE_FORMAT + " h:mm a");
        static SimpleDateFormat DF_FROM_TIMELINE_BUILDER = new SimpleDateFormat(Main.DATE_FORMAT_SORT);


        //Note: changing this value would also require re-visiting:
        //1) DF_INTENT_PARAM as the format might need to be changed and,
        //2) the position where People currently required this activity (e.g. Logbook Day screen)
        public const int MAX_DAYS_PREVIOUS = 7; 

        /// <summary>
        /// Minutes per SeekBar step: used as the key increment and as the size the ProgressChanged
        /// handler snaps the duration to.
        /// </summary>
        private const int DURATION_INCREMENTS = 15;

        /// <summary>
        /// Static so the confirmed entries outlive this activity once it finishes; it holds at most
        /// one context, and a later push replaces an earlier one.
        /// </summary>
        private static ManualEntryPreviousWorkContext manualEntryContext;

        /// <summary>
        /// Called from OnConfirmationPostExecute just before SetResult and Finish.
        /// </summary>
        public static void PushManualEntryContext(ManualEntryPreviousWorkContext context)
        {
            manualEntryContext = context;
        }

        /// <summary>
        /// Returns the stored context and clears the slot, so a second call returns null until the
        /// next push.
        /// </summary>
        public static ManualEntryPreviousWorkContext PopManualEntryContext()
        {
            var ctx = manualEntryContext;
            manualEntryContext = null;
            return ctx;
        }

        /// <summary>
        /// Backing list of the start-date adapter; refreshManualEntryForm replaces its contents
        /// whenever the period changes.
        /// </summary>
        List<String> startDateData = new List<String>();
        /// <summary>
        /// Work entries added through the form. CalculateWorkAndRestEntries and
        /// validateForFinalConfirmation sort this list in place by start date, so the position tags
        /// on preview rows and the index given to OnDeleteManualWorkBackground both refer to this
        /// sorted order.
        /// </summary>
        List<ManualWorkFormEntryData> manualWorkEntries = new List<ManualWorkFormEntryData>();

        /// <summary>
        /// Set once in OnCreate from the intent extra or the default of six days back; entries
        /// starting before it are rejected.
        /// </summary>
        private Java.Util.Date minimumAllowedDate;
        /// <summary>
        /// SeekBar maximum in minutes, taken from the logbook rule.
        /// </summary>
        private int maxNumberOfMinutesForWork;

        /// <summary>
        /// Earliest day picked in the period spinner; stays null until the first selection, so that
        /// first selection removes no entries.
        /// </summary>
        private Java.Util.Date earliestDateForEntry;

        private Spinner startDateSpinner;


        private TimePicker startTimePicker;
        private ArrayAdapter<string> startDateAdapter;


        private ToolTipRelativeLayout tooltipContainer;

        private SeekBar durationBar;
        private TextView durationText;

        private EditText workDetailText;

        private Button addWorkButton;
        private Button confirmButton;

        private View infoMessageBox;
        private TextView infoMessageText;

        private SlidingUpPanelLayout slidingPanel;

        private ExpandableListView summaryListView;

        private ManualEntryPreviewListAdapter summaryListViewAdapter;

        /// <summary>
        /// Rule for the current country and driver; every break, rest and max-work check and the
        /// duration limit read from it.
        /// </summary>
        private LogbookRuleModel logbookRule;


        private ICommonFunctions _commonFunctions;
        private ITimeManager _timeManager;
        private ILogger _logger;
        private IProgressDialogManager _progressDialogManager;


        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // The int request code is cast to the shared RequestCode enum; codes this activity
            // does not handle go to the base class.
            var requestCodeValue = (MelreNex.Core.Shared.Enums.RequestCode)requestCode;
            switch (requestCodeValue)
            {
                case Core.Shared.Enums.RequestCode.RETURNED_BACK_FROM_DELETE_CONFIRMATION_VIEW:
                    if (resultCode == Result.Ok)
                    {
                        // The adapter is only invalidated here and not given new data.
                        summaryListViewAdapter.NotifyDataSetInvalidated();   // because we would have edited one or more entries manaually the nthis is all we need.
                    }
                    break;
                default:
                    base.OnActivityResult(requestCode, resultCode, data);
                    break;
            }
        }

        public override void OnBackPressed()
        {
            // Back first collapses an expanded summary panel, and leaves the activity only when
            // the panel is already collapsed.
            if (slidingPanel.isExpanded())
            {
                slidingPanel.collapsePane();
            }
            else
            {
                base.OnBackPressed();
            }
        }
      

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.layout_activity_manual_entry_previous_work);


            if (this.ActionBar != null)
            {
                this.ActionBar.SetHomeButtonEnabled(false);
                this.ActionBar.SetDisplayHomeAsUpEnabled(false);
            }
            
            // AdjustNothing keeps the soft keyboard from resizing or panning the layout that holds
            // the sliding panel.
            this.Window.SetSoftInputMode(SoftInput.AdjustNothing);


            //Get Dependancies
            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            // Services are resolved before any handler is wired, since the handlers and the
            // background callbacks use them.
            _timeManager = Mvx.Resolve<ITimeManager>();
            _logger = Mvx.Resolve<ILogger>();
            _progressDialogManager = Mvx.Resolve<IProgressDialogManager>();


            slidingPanel = FindViewById<SlidingUpPanelLayout>(Resource.Id.sliding_layout_manual_entry_previous_work);
            slidingPanel.setPanelHeight((int)this.Resources.GetDimension(Resource.Dimension.manual_entry_slide_layout_min_height));
            slidingPanel.SetClipChildren(false);
            slidingPanel.setEnableDragViewTouchEvents(true);
            var newWorkButton = FindViewById<Button>(Resource.Id.manualEntry_btn_AddNewWork);
            // The listener gets the add-new-work button so it can react to the panel sliding.
            slidingPanel.setPanelSlideListener(new ManualEntryFormPanelListener(this, newWorkButton));


            tooltipContainer = FindViewById<ToolTipRelativeLayout>(Resource.Id.sliding_panel_expanded_header_tick_tooltip_container);


            var _logbookRuleFuse = Mvx.Resolve<ILogbookRuleManager>();
            var appConfigManager = Mvx.Resolve<IAppConfigurationManager>();
            var driverManager = Mvx.Resolve<IDriverManager>();
            var driver = driverManager.CurrentDriver;
            // Must be resolved before getMaxMinsForWork runs below, which reads logbookRule.
            logbookRule = _logbookRuleFuse.GetLogbookRuleByCountryAndDriver(appConfigManager.CountryCode, driver.LicenseNo);


            #region TIMELINE 

            // get the timeline container views
            summaryListView = FindViewById<ExpandableListView>(Resource.Id.manual_entry_summary_timeline_exapandable_list_view);

            // Null removes the default expand/collapse indicator; every group is expanded in code
            // after each refresh.
            summaryListView.SetGroupIndicator(null); //disable the group indicator as it was cutting off the timeline views

            // create the adapter
            summaryListViewAdapter = new ManualEntryPreviewListAdapter(this);

            // set the adapter on the ListView
            summaryListView.SetAdapter(summaryListViewAdapter);

            summaryListView.GroupClick += (sender, e) => {
            };
            #endregion

            #region NOTES FIELD
            workDetailText = (EditText)FindViewById(Resource.Id.manual_entry_work_details);
            #endregion


            #region DATE & START TIME FIELDS

            // Both values are computed before the duration bar and spinners are set up, because
            // the SeekBar maximum and the date lists depend on them.
            this.minimumAllowedDate = this.getMinimumAllowedDate();
            this.maxNumberOfMinutesForWork = this.getMaxMinsForWork();


            #endregion

            #region REST OF DURATION FIELD
            durationBar = (SeekBar)FindViewById(Resource.Id.manual_entry_duration_bar);
            durationText = (TextView)FindViewById(Resource.Id.manual_entry_duration_text);

            //setup the progress bar
            durationBar.Max = this.maxNumberOfMinutesForWork;
            // Only affects key presses; drags are snapped by the ProgressChanged handler below.
            durationBar.KeyProgressIncrement = DURATION_INCREMENTS;


            // determine what value the user has slid to, then calculate what the nearest 15 min interval is to round it off
            durationBar.ProgressChanged += (sender, e) => {
                // The division is on ints, so the quotient is already whole before Math.Round: a
                // progress of 37 gives 37 / 15 = 2, so 30, and 44 also gives 30.
                var incrementedProgress = ((int)Math.Round(Convert.ToDecimal(e.Progress / DURATION_INCREMENTS))) * DURATION_INCREMENTS;
                durationBar.Progress = incrementedProgress;
                // Progress is in minutes and FormatDuration is given seconds, so 30 becomes 1800.
                durationText.Text = _commonFunctions.FormatDuration(incrementedProgress * 60);
            };
            #endregion


            #region MIN ALLOWED DATE INFO FIELD
            infoMessageBox = FindViewById<View>(Resource.Id.manual_entry_date_limit_information_wrapper);
            infoMessageText = FindViewById<TextView>(Resource.Id.manual_entry_date_limit_information_message);

            //set the standard body text view
            var minimumRequiredRest = Main.Current.LogbookRulesStrategy.GetMinimumRestRequired(logbookRule, Core.Shared.Enums.LogbookBreakType.PREDICTED);

            // The body text shows the rule's predicted minimum rest, converted with the
            // seconds-to-hours helper and suffixed with " hours".
            string breakMainMessageStr = String.Format(Resources.GetString(Resource.String.manual_entry_page_body), _commonFunctions.FormatSecondsToHours(minimumRequiredRest, " hours"));
            var mainMessageBox = FindViewById<TextView>(Resource.Id.manual_entry_standard_body);
            mainMessageBox.Text = breakMainMessageStr;


            startTimePicker = (TimePicker)FindViewById(Resource.Id.manual_entry_work_start_time);
            startDateSpinner = (Spinner)FindViewById(Resource.Id.manual_entry_work_start_date);

            startDateAdapter = new ArrayAdapter<string>(this, Resource.Layout.layout_activity_manual_entry_previous_work_spinner_student, startDateData);
            startDateAdapter.SetDropDownViewResource(Resource.Layout.layout_activity_manual_entry_previous_work_spinner_dropdown_item);            
            // With auto-notify off, Clear and AddAll in refreshManualEntryForm do not redraw the
            // spinner; that method calls NotifyDataSetChanged itself once the list is refilled.
            startDateAdapter.SetNotifyOnChange(false);

            startDateSpinner.Adapter = startDateAdapter;
            // Each start day is parsed back to midnight of that day;
            // refreshManualEntryFormTimePicker then moves the picker to that midnight, or to the
            // time of minimumAllowedDate when the picked day starts before it (a minimum of 14:30
            // on the same day sets the picker to 14:30).
            startDateSpinner.ItemSelected += (sender, e) => {
                var selectedDateString = startDateAdapter.GetItem(e.Position);

                try {
                    refreshManualEntryFormTimePicker(DF_FOR_DISPLAY.Parse(selectedDateString), minimumAllowedDate);
                }
                catch (ParseException parseException)
                {
                    _logger.LogMessage(parseException.Message, LogLevel.Error, LOGGER_TAG);
                    throw new Exception(parseException.Message);
                }
            };

            #endregion

            // SETUP THE DROPDOWN MENU CONTAINING PERIODS
            string[] previousDays = getDatesAllowed(minimumAllowedDate);
            Spinner roomNumberSpinner = (Spinner)FindViewById(Resource.Id.manual_entry_work_start_period);
            ArrayAdapter<string> roomNumberAdapter = new ArrayAdapter<string>(
                this,
                Resource.Layout.layout_activity_manual_entry_previous_work_spinner_student,
                previousDays);
            roomNumberAdapter.SetDropDownViewResource(Resource.Layout.layout_activity_manual_entry_previous_work_spinner_dropdown_item);
            roomNumberSpinner.Adapter = roomNumberAdapter;
            // Picking a period sets earliestDateForEntry and rebuilds the start-date list and
            // preview from that day.
            roomNumberSpinner.ItemSelected += (sender, e) =>
            {
                var dateText = previousDays[e.Position];
                try
                {
                    var selectedDate = DF_FOR_DISPLAY.Parse(dateText);

                    var displayWarning = false;
                    // Entries are pruned only when the period moves to a later day; a move to an
                    // earlier day keeps every entry.
                    if (earliestDateForEntry != null && selectedDate.After(earliestDateForEntry))
                    {
                        displayWarning = removeExistingManualEntryOlderThan(selectedDate);
                    }

                    if (displayWarning)
                    {
                        // Shown as an orange warning, and only when at least one entry was
                        // removed.
                        displayMessage(this.Resources.GetString(Resource.String.manual_entry_changing_period_to_later_date), false);
                    }

                    earliestDateForEntry = selectedDate;
                    // The refresh starts a task that recalculates the preview from the remaining
                    // entries, so removed entries also leave the timeline.
                    refreshManualEntryForm(earliestDateForEntry, minimumAllowedDate);
                }
                catch (ParseException parseException)
                {
                    _logger.LogMessage(parseException.Message, LogLevel.Error, LOGGER_TAG);
                    throw new Exception(parseException.Message);
                }
            };

            addWorkButton = (Button)FindViewById(Resource.Id.manual_entry_add_new_work);
            addWorkButton.Click += (sender, e) =>
            {
                // Clearing focus commits any value still being typed into the time picker before
                // it is read.
                startTimePicker.ClearFocus();
                var newWorkSession = new ManualWorkFormEntryData();
                try
                {
                    // The selected day parses to midnight, and the picker time is added as
                    // minutes: a picker at 7:45 adds 7 * 60 + 45 = 465 minutes, giving 07:45 on
                    // that day.
                    var selectedStartDate = DF_FOR_DISPLAY.Parse(startDateSpinner.SelectedItem.ToString());

                    var startTimeMinsToAdd = TimePickerUtil.GetHour(startTimePicker) * 60;
                    startTimeMinsToAdd += TimePickerUtil.GetMinute(startTimePicker);

                    var modifiedEndDate = Calendar.Instance;
                    modifiedEndDate.Time = selectedStartDate;
                    modifiedEndDate.Add(CalendarField.Minute, startTimeMinsToAdd);
                    newWorkSession.StartDate = modifiedEndDate.Time;
                }
                catch (ParseException parseException)
                {
                    _logger.LogMessage(parseException.Message, LogLevel.Error, LOGGER_TAG);
                    throw new Exception(parseException.Message);
                }

                var notes = workDetailText.Text;
                LogbookNote notesEntry = null;
                // Blank or whitespace-only text adds no note, and validateNewEntry then rejects
                // the entry for having none.
                if (notes != null && notes.Trim().Length > 0)
                {
                    notesEntry = new LogbookNote();
                    // The note timestamp comes from the time manager, while the entry itself is
                    // built from the form's date and time.
                    notesEntry.CreatedTimeStamp = Mvx.Resolve<ITimeManager>().CurrentDateTime;
                    notesEntry.NoteType = LogbookNoteType.WORK_NOTE;
                    notesEntry.Note = workDetailText.Text.ToString();
                    newWorkSession.Notes.Add(notesEntry);
                }

                // Progress is in minutes, so a start of 07:45 with 90 minutes ends at 09:15; a
                // progress of 0 makes start and end equal, which validation rejects.
                var duration = durationBar.Progress;
                var modifiedEndDate1 = Calendar.Instance;
                modifiedEndDate1.Time = newWorkSession.StartDate;
                modifiedEndDate1.Add(CalendarField.Minute, duration);
                newWorkSession.EndDate = modifiedEndDate1.Time;

                // Validation, adding to manualWorkEntries and rebuilding the preview happen in the
                // task's stages, not in this handler.
                var task = new AddManualWorkTask(this, newWorkSession);
                task.Execute();
            };

            var btnCancel = (Button)FindViewById(Resource.Id.manual_entry_work_cancel);
            btnCancel.Click += (sender, e) =>
            {
                // Cancel leaves the static context untouched.
                this.SetResult(Result.Canceled);
                this.Finish();
            };


            confirmButton = (Button)FindViewById(Resource.Id.manual_entry_work_ConfirmChanges);
            confirmButton.Click += (sender, e) =>
            {
                // Final validation and the hand-off to the caller happen in the task's stages via
                // OnConfirmationPreExecute, OnConfirmationBackground and
                // OnConfirmationPostExecute.
                var task = new ConfirmManualWorkTask(this);
                task.Execute();
            };
        }

        /// <summary>
        /// Errors show on a red background and warnings on orange; each toast lasts 4500 ms and can
        /// be swiped away.
        /// </summary>
        private void displayMessage(string message, bool isError)
        {
            var superCardToast = new Com.Github.Johnpersano.Supertoasts.SuperCardToast(this, Com.Github.Johnpersano.Supertoasts.SuperToast.Type.Standard);  

            if (isError) {                                                                             
                superCardToast.SetBackgroundResource(Com.Github.Johnpersano.Supertoasts.SuperToast.BackgroundRedtranslucent);
            } else {
                superCardToast.SetBackgroundResource(Com.Github.Johnpersano.Supertoasts.SuperToast.BackgroundOrangetranslucent);
            }

           
            superCardToast.SetSwipeToDismiss(true);
            superCardToast.SetText(message);
            superCardToast.SetDuration(4500);                                                           
            superCardToast.Show();
        }

        /// <summary>
        /// Drops every entry that starts strictly before the given date and reports whether
        /// anything was removed; a null or empty list gives false.
        /// </summary>
        private bool removeExistingManualEntryOlderThan(Date newSelectedDate)
        {
            if (manualWorkEntries == null || manualWorkEntries.Count == 0)
                return false;

            // An entry that starts exactly at the date is kept, since Before is strict.
            return manualWorkEntries.RemoveAll(item => item.StartDate.Before(newSelectedDate)) > 0;
        }

        /// <summary>
        /// Resets only the notes, duration and panel; the start date spinner and time picker keep
        /// their values for the next entry.
        /// </summary>
        public void clearFormFields()
        {
            this.workDetailText.Text = "";
            this.durationBar.Progress = 0;
            this.hideSoftkeyboard();
            this.slidingPanel.collapsePane();
        }

        public void hideSoftkeyboard() {
            var inputManager = (InputMethodManager)this.GetSystemService(Android.Content.Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(this.workDetailText.WindowToken, HideSoftInputFlags.None);
        }

        #region Background Task Methods
        /// <summary>
        /// Shared by the add and delete flows, which also share OnAddOrDeleteManualWorkPostExecute.
        /// </summary>
        public void OnAddOrDeleteManualWorkPreExecute()
        {
            _progressDialogManager.ShowProgressDialog("Validating entry and generating preview of work period...");
        }

        public void OnConfirmationPreExecute()
        {
            // Clears any context left from an earlier confirmation, so only the one pushed by this
            // confirmation can be picked up.
            PopManualEntryContext();

            _progressDialogManager.ShowProgressDialog("Validating and processing manual logbook entries...");
        }

        public void OnCompleteRefreshPreExecute()
        {
            _progressDialogManager.ShowProgressDialog("Generating preview of work period...");
        }

        /// <summary>
        /// The new entry is checked against the current entries before it is added; on any error
        /// the list is left unchanged and an empty entry list is returned.
        /// </summary>
        public ValidationAndProcessingContext OnAddManualWorkBackground(ManualWorkFormEntryData data)
        {
            var context = new ValidationAndProcessingContext();
            context.ErrorMessages = this.validateNewEntry(manualWorkEntries, data);

            if (context.ErrorMessages == null || context.ErrorMessages.Count == 0)
            {
                manualWorkEntries.Add(data);
                // This call sorts manualWorkEntries in place, so the new entry's tag is its sorted
                // position.
                context.Entries = CalculateWorkAndRestEntries(manualWorkEntries, false);
            }
            else
            {
                context.Entries = new List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>();
            }


            return context;
        }


        /// <summary>
        /// The index is a tag from the preview, which matches the sorted order of
        /// manualWorkEntries; no validation runs, so ErrorMessages stays null.
        /// </summary>
        public ValidationAndProcessingContext OnDeleteManualWorkBackground(short entryToDelete)
        {
            var context = new ValidationAndProcessingContext();

            // RemoveAt throws for an index outside the list, such as the -1 tag on generated rest
            // rows.
            manualWorkEntries.RemoveAt(entryToDelete);

            context.ErrorMessages = null;            
            context.Entries = CalculateWorkAndRestEntries(manualWorkEntries, false);

            return context;
        }

        /// <summary>
        /// Rebuilds the preview without validating or changing the entries, used after the period
        /// changes.
        /// </summary>
        public ValidationAndProcessingContext OnCompleteRefreshBackground()
        {
            return new ValidationAndProcessingContext
            {
                ErrorMessages = null,
                Entries = CalculateWorkAndRestEntries(manualWorkEntries, false)
            };
        }

        /// <summary>
        /// Only a set that passes validation gets the closing rest added; otherwise the returned
        /// entry list is empty.
        /// </summary>
        public ValidationAndProcessingContext OnConfirmationBackground()
        {
            var context = new ValidationAndProcessingContext();
            context.ErrorMessages = this.validateForFinalConfirmation(manualWorkEntries);

            if (context.ErrorMessages == null || context.ErrorMessages.Count == 0)
            {
                context.Entries = CalculateWorkAndRestEntries(manualWorkEntries, true);
            }
            else
            {
                context.Entries = new List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>();
            }

            return context;
        }

        /// <summary>
        /// On success the form is reset and the timeline is redrawn from earliestDateForEntry; on
        /// error every message gets its own red toast and the form keeps its values for correction.
        /// </summary>
        public void OnAddOrDeleteManualWorkPostExecute(ValidationAndProcessingContext validationContext)
        {
            if (validationContext.HasErrors()) {
                foreach (var error in validationContext.ErrorMessages) {
                    displayMessage(error, true);
                }
            } else {
                this.clearFormFields();
                this.refreshSummaryTimeLineViews(validationContext.Entries, earliestDateForEntry);
            }

            // The dialog is hidden in both branches, after the views are updated.
            _progressDialogManager.HideProgressDialog();
        }

        public void OnConfirmationPostExecute(ValidationAndProcessingContext validationContext)
        {
            // Hidden first because the success path finishes the activity.
            _progressDialogManager.HideProgressDialog();

            if (validationContext.HasErrors())
            {
                foreach (var error in validationContext.ErrorMessages)
                {
                    displayMessage(error, true);
                }

                return;
            }

            // The context carries every generated entry in order, the REST_START, WORK_START, WORK
            // and REST ones included, not just the form entries.
            var context = new ManualEntryPreviousWorkContext();
            foreach (var wrappedData in validationContext.Entries)
            {
                var data = wrappedData.Data;
                // data and wrappedData.Data are the same object, so this line gives the entry its
                // own copy of its notes.
                data.AssociatedNotes = new List<LogbookNote>(wrappedData.Data.AssociatedNotes);

                context.EnteredData.Add(data);
            }

            // Pushed before Finish, so the caller can pop it when handling the Ok result.
            PushManualEntryContext(context);

            this.SetResult(Result.Ok);
            this.Finish();
        }
        #endregion


        /// <summary>
        /// Refresh the summary timeline views
        /// </summary>
        private void refreshSummaryTimeLineViews(List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>> entries, Java.Util.Date earliestEntryDate)
        {
            // The timeline builder takes a DateTime, so the Java date is converted through its
            // epoch milliseconds.
            var earliestEntryDateAsDateTime = _commonFunctions.DateFromJavaEpoch(earliestEntryDate.Time);
            var summaryTimelineData = generateSummaryTimelineData(earliestEntryDateAsDateTime, entries);
            summaryListViewAdapter.refreshData(summaryTimelineData);


            // Every day group is expanded after each refresh, so the whole preview stays visible
            // without taps.
            var groupCount = summaryListViewAdapter.GroupCount;
            for (var i = 0; i < groupCount; i++)
            {
                summaryListView.ExpandGroup(i);
            }
        }


        //Usage of this method requires following Java pattern of key/value pair without duplicating the TimeLineBuilder 
        //class etc. As we are using this method behind-the-sceen in a "hacky" way, I dont feel the need to spend more time
        //debating the correctness of the structures here and simply returning the best data structure I think to be
        //appropriate.
        private List<KeyValuePair <Android.Widget.RelativeLayout, List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>>> generateSummaryTimelineData(DateTime earliestEntryDate, List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>> entries)
        {
            // Lets each entry the timeline builder hands back be matched to its tagged wrapper;
            // Add throws if the same entry object appears twice.
            var dataLookup = new Dictionary<LogbookEntryWrapper, TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>();
            var simpleEntries = new List<LogbookEntryWrapper>();
            foreach (var data in entries)
            {
                dataLookup.Add(data.Data, data);
                simpleEntries.Add(data.Data);
            }


            // Returns one item per day: a date key string in Main.DATE_FORMAT_SORT, paired with a
            // template layout and that day's entries.
            var timelineBuilder = new PeriodTimelimeBuilder();

            var timelines = timelineBuilder.renderTimelines(
                this,
                earliestEntryDate,
                _timeManager.CurrentDateTimeLocal,
                simpleEntries,
                Main.Current.DriverState,
                this.Resources.GetDimension(Resource.Dimension.web_log_configuration_shape_height),
                this.Resources.GetDimension(Resource.Dimension.web_log_configuration_shape_spacing),
                this.Resources.GetDimension(Resource.Dimension.web_log_configuration_text_size),
                new List<Android.Widget.Button>(),
                tooltipContainer,
                false,
                PeriodTimelimeBuilder.TimelineStyle.BAR 
            );

            // One group per day, in the order the builder yields them, each pairing its decorated
            // layout with its tagged rows.
            var orderedListOfData = new List<KeyValuePair<Android.Widget.RelativeLayout, List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>>>();

            foreach (var item in timelines)
            {
                var dateOfEntry = item.Key;
                var entriesForThisDate = item.Value.Value;

                var timelineTemplateView = item.Value.Key;

                // Adds a one-pixel divider at the top of each day's layout, inset 10 on both
                // sides.
                var groupRuleParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                groupRuleParams.AddRule(LayoutRules.AlignParentTop);
                groupRuleParams.LeftMargin = 10;
                groupRuleParams.RightMargin = 10;
                var topDiv = new View(this);
                topDiv.SetMinimumHeight(1);
                topDiv.SetBackgroundColor(this.Resources.GetColor(Resource.Color.form_divider));
                timelineTemplateView.AddView(topDiv, groupRuleParams);

                var dateLabelRuleParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                dateLabelRuleParams.LeftMargin = 10;
                dateLabelRuleParams.TopMargin = 8;

               
                // The builder's sort-format key is parsed back to a date so it can be shown in the
                // same format as the spinners.
                var timeline = DF_FROM_TIMELINE_BUILDER.Parse(dateOfEntry); 

                var dateLabel = new TextView(this);
                dateLabel.Text = DF_FOR_DISPLAY.Format(timeline);                
                dateLabel.TextSize = 15f;
                dateLabel.SetTypeface(dateLabel.Typeface, Android.Graphics.TypefaceStyle.Bold);
                timelineTemplateView.AddView(dateLabel, dateLabelRuleParams);
               

                var rowsForThisDate = new List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>();

                //The entriesForThisDate here are pre-sorted as previous implemntation were done that way. 
                foreach (var dateEntry in entriesForThisDate)
                {
                    // Entries the builder produced itself are not in the lookup and get a -1 tag,
                    // like the generated rest rows.
                    if (dataLookup.ContainsKey(dateEntry))
                    {
                        rowsForThisDate.Add(dataLookup[dateEntry]);
                    }
                    else
                    {
                        rowsForThisDate.Add(new TaggableJavaObjectWrapper<LogbookEntryWrapper, short>(dateEntry, -1));
                    }
                }

                var orderedListOfDataForThisDate = new KeyValuePair<Android.Widget.RelativeLayout, List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>>(timelineTemplateView, rowsForThisDate);
                orderedListOfData.Add(orderedListOfDataForThisDate);
            }

            return orderedListOfData;
        }
                

        // facilitates the main logic to set the manual entry Form's Time Picker settings
        private void refreshManualEntryFormTimePicker(Java.Util.Date selectedDate, Java.Util.Date minimumAllowedDate)
        {
            // Calendar.Instance starts at the current time, but its time is always replaced below.
            var baseTime = Calendar.Instance;
            // A day whose midnight is before the minimum uses the minimum's time; any later day
            // starts the picker at 00:00.
            if (selectedDate.Before(minimumAllowedDate))
            {
                baseTime.Time = minimumAllowedDate;
            }
            else
            {
                baseTime.Time = selectedDate;
            }


            TimePickerUtil.SetHour(startTimePicker, baseTime.Get(CalendarField.HourOfDay));
            TimePickerUtil.SetMinute(startTimePicker, baseTime.Get(CalendarField.Minute));
        }

        // ensures to refresh all the views on the manual entry form on changing the date dropdown (zero day is not allowed!)
        private void refreshManualEntryForm(Java.Util.Date selectedEarliestDate, Java.Util.Date minimumAllowedDate)
        {
            // The notice is filled in whenever the picked day's midnight falls before the exact
            // minimum, which happens when the minimum carries a time later than midnight.
            if (selectedEarliestDate.Before(minimumAllowedDate))
            {
                string standardMessage = string.Format(this.Resources.GetString(Resource.String.manual_entry_information_message), DF_FOR_DISPLAY_MESSAGES.Format(minimumAllowedDate));
                infoMessageText.Text = standardMessage;

                // The dimension acts as an on/off switch: the box is shown only when it equals 1,
                // and a value other than 1 leaves its visibility as it was.
                if ((int)this.Resources.GetDimension(Resource.Dimension.manual_entry_display_limits_information) == 1)
                {
                    infoMessageBox.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                infoMessageBox.Visibility = ViewStates.Gone;
            }

            // The list is cleared, refilled from the new earliest day through today, and only then
            // announced, since auto-notify is off.
            startDateAdapter.NotifyDataSetInvalidated();
            startDateAdapter.Clear();
            var days = getDatesAllowed(selectedEarliestDate);
            startDateAdapter.AddAll(new List<string>(days));
            startDateAdapter.NotifyDataSetChanged();

            // Recalculates the preview with the entries left after any pruning and the new
            // earliest day.
            var task = new RefreshSummaryTimelineTask(this, selectedEarliestDate);
            task.Execute();
        }

        // gets a minimum allowable date (number of days into the past allowed) and sets the form UI
        private Date getMinimumAllowedDate()
        {
            var defMinDate = this.getDefaultMinDate();

            // Without the extra, or with an unparseable one, the default minimum is used.
            var passedInMinDate = this.Intent.GetStringExtra(INTENT_PARAM_DATE_FROM);

            // The Trim check also sends whitespace-only extras to the default.
            if (string.IsNullOrEmpty(passedInMinDate) || passedInMinDate.Trim().Length == 0)
            {
                return defMinDate;
            }
            else
            {
                try
                {
                    // The parsed date keeps its time of day, so the minimum can fall part way
                    // through a day.
                    var minDate = DF_INTENT_PARAM.Parse(passedInMinDate);

                    //If the intent passed date is earlier than the defMinDate, then use the defMinDate instead.
                    if (minDate.Before(defMinDate))
                    {
                        // Clamped so the window never reaches past the default of six days before
                        // today.
                        minDate = defMinDate;
                    }

                    return minDate;
                }
                catch (ParseException parseException)
                {
                    _logger.LogMessage(parseException.Message, LogLevel.Error, LOGGER_TAG);
                }

                // Reached only when parsing fails, after logging; the error is not rethrown.
                return getDefaultMinDate();
            }
        }

        // calculates and gets an array of dates that are valid from the minimum (more than zero days in the past)
        private string[] getDatesAllowed(Date dateLimit)
        {
            // Both calendars are cut to midnight so the loop compares whole days.
            Calendar today = Calendar.Instance;
            today.Set(CalendarField.HourOfDay, 0);
            today.Set(CalendarField.Minute, 0);
            today.Set(CalendarField.Second, 0);
            today.Set(CalendarField.Millisecond, 0);

            var defMinDate = Calendar.Instance;
            defMinDate.Time = dateLimit;
            defMinDate.Set(CalendarField.HourOfDay, 0);
            defMinDate.Set(CalendarField.Minute, 0);
            defMinDate.Set(CalendarField.Second, 0);
            defMinDate.Set(CalendarField.Millisecond, 0);
            
            var datesForMenu = new List<string>();

            // Lists every day from the limit's day up to and including today: a limit six days
            // back gives 7 strings, and a limit of today gives 1.
            while (defMinDate.Before(today) || defMinDate.TimeInMillis == today.TimeInMillis)
            {
                datesForMenu.Add(DF_FOR_DISPLAY.Format(defMinDate.Time));
                // DayOfYear is used so the calendar rolls across month and year ends.
                defMinDate.Add(CalendarField.DayOfYear, 1);
            }
            return datesForMenu.ToArray();
        }

        private Date getDefaultMinDate()
        {            

            Calendar today = Calendar.Instance;
            today.Set(CalendarField.HourOfDay, 0);
            today.Set(CalendarField.Minute, 0);
            today.Set(CalendarField.Second, 0);
            today.Set(CalendarField.Millisecond, 0);
            // Midnight six days before today, so with today included the allowed window spans 7
            // days.
            today.Add(CalendarField.DayOfYear, -6);

            return today.Time;

        }

        // get the maximum work that can be done in a manner respecting the logbook rules for the driver
        private int getMaxMinsForWork()
        {
            // The rule value is divided by 60 and rounded to an int, so 46800 gives a SeekBar
            // maximum of 780.
            return Convert.ToInt32(logbookRule.MaxWorkDayDuration / 60d);
        }

        #region Validation Helper Methods

        /// <summary>
        /// Collects every failed rule instead of stopping at the first, except that the break rule
        /// adds at most one message; an empty list means the entry can be added.
        /// </summary>
        private List<string> validateNewEntry(List<ManualWorkFormEntryData> existingEntries, ManualWorkFormEntryData newEntry)
        {
            var errorMessages = new List<string>();

            //Rule: A new manual work entry must contain a note! 
            if (newEntry.Notes.Count == 0)
            {
                errorMessages.Add(this.Resources.GetString(Resource.String.manual_entry_validation_error_notes_must_be_provided));
            }

            //Rule: A new manual work entry must have a duration greater than zero.
            var newEntryDuration = TimeSpan.FromMilliseconds(newEntry.EndDate.Time).Subtract(TimeSpan.FromMilliseconds(newEntry.StartDate.Time));
            // TotalMinutes is a double, so only an exact zero fails; the form always builds
            // whole-minute durations.
            if (newEntryDuration.TotalMinutes == 0)
            {
                errorMessages.Add(this.Resources.GetString(Resource.String.manual_entry_validation_error_duration_must_be_greater_than_zero));
            }

            //Rule: A new manual work entry must be within range of the allowed start time.
            if (newEntry.StartDate.Before(this.minimumAllowedDate))
            {
                var msg = string.Format(this.Resources.GetString(Resource.String.manual_entry_validation_error_date_outside_maximum_allowed_period), DF_FOR_DISPLAY_MESSAGES.Format(this.minimumAllowedDate));
                errorMessages.Add(msg);
            }

            //Rule: A manual entry must not have occurred in the future
            var currentDate = new Date();
            if (newEntry.StartDate.After(currentDate) || newEntry.EndDate.After(currentDate))
            {
                errorMessages.Add(this.Resources.GetString(Resource.String.manual_entry_validation_error_cannot_occur_in_the_future));
            }


            //Rule: Any breaks between work events needs to be at least "minimum break duration"
            var workEvents     = new List<ManualWorkFormEntryData>();
            // A separate list is sorted here, so the field's order is not touched by validation.
            workEvents.AddRange(existingEntries);
            workEvents.Add(newEntry);
            workEvents.Sort(MANUAL_ENTRY_SORT_BY_START_DATE);

            var accumulatedWorkDuration = TimeSpan.FromMilliseconds(0);
            ManualWorkFormEntryData lastProcessedWorkEvent = null;
            foreach (var workEvent in workEvents)
            {
                var durationOfThisEntry = TimeSpan.FromMilliseconds(workEvent.EndDate.Time).Subtract(TimeSpan.FromMilliseconds(workEvent.StartDate.Time));
                // Durations are summed as the loop runs; because of the break below, a failed gap
                // stops the sum at that entry.
                accumulatedWorkDuration = accumulatedWorkDuration.Add(durationOfThisEntry);

                if (lastProcessedWorkEvent != null)
                {
                    // The gap runs from the previous entry's end to this entry's start;
                    // overlapping entries give a negative gap.
                    var breakDuration = TimeSpan.FromMilliseconds(workEvent.StartDate.Time).Subtract(TimeSpan.FromMilliseconds(lastProcessedWorkEvent.EndDate.Time));

                    if (Main.Current.LogbookRulesStrategy.HasMinimumRequiredBreakDurationMet(this.logbookRule, breakDuration) == false)
                    {
                        // The message shows the rule's MinBreak formatted with FormatDuration.
                        var msg = string.Format(this.Resources.GetString(Resource.String.manual_entry_validaton_error_less_than_minimum_break), _commonFunctions.FormatDuration(this.logbookRule.MinBreak));
                        errorMessages.Add(msg);

                        break;
                    }
                }

                lastProcessedWorkEvent = workEvent;
            }

            //Rule: Max work (allowed to be done continuously) must not be exceded.
            if (Main.Current.LogbookRulesStrategy.HasMaxWorkAllowedReached(this.logbookRule, accumulatedWorkDuration, LogbookBreakType.PREDICTED))
            {
                var msg = string.Format(this.Resources.GetString(Resource.String.manual_entry_validaton_error_max_work_allowed_reached), _commonFunctions.FormatSecondsToHours(Main.Current.LogbookRulesStrategy.GetMaximumWorkAllowed(this.logbookRule, LogbookBreakType.PREDICTED)));
                errorMessages.Add(msg);
            }

            return errorMessages;
        }


        /// <summary>
        /// This method is based on the assumption that any entry must have been first processed by 
        /// "validateNewEntry" method and hence any underlying issues has been identified by the user as an outcome.
        /// </summary>
        private List<string> validateForFinalConfirmation(List<ManualWorkFormEntryData> entries)
        {
            // Sorts the entries list itself in place before checking, so the caller's list ends up
            // in start order.
            var errorMessages = new List<string>();

            //Sort the work time chronologically in ascending order (from earliest to latest)
            entries.Sort(MANUAL_ENTRY_SORT_BY_START_DATE);

            //Validate if the dataset is valid in respect of the logbook rules (a fail safe validation in case "inMemory" assumptions
            // in the other are invalidated over time.
            var accumulatedWorkDuration = TimeSpan.FromMilliseconds(0);
            ManualWorkFormEntryData lastProcessedWorkEvent = null;
            foreach (var workEvent in entries)
            {
                var work = TimeSpan.FromMilliseconds(workEvent.EndDate.Time).Subtract(TimeSpan.FromMilliseconds(workEvent.StartDate.Time));
                accumulatedWorkDuration = accumulatedWorkDuration.Add(work);


                if (lastProcessedWorkEvent != null)
                {
                    var breakDuration = TimeSpan.FromMilliseconds(workEvent.StartDate.Time).Subtract(TimeSpan.FromMilliseconds(lastProcessedWorkEvent.EndDate.Time));

                    // This check uses the overload with PREDICTED and, like the break rule in
                    // validateNewEntry, adds one message and stops at the first gap it flags.
                    if (Main.Current.LogbookRulesStrategy.HasMinimumRequiredBreakDurationMet(this.logbookRule, breakDuration, LogbookBreakType.PREDICTED))   {
                        var msg = string.Format(this.Resources.GetString(Resource.String.manual_entry_validaton_error_less_than_minimum_rest_before_confirming), _commonFunctions.FormatSecondsToHours(Main.Current.LogbookRulesStrategy.GetMinimumRestRequired(this.logbookRule, LogbookBreakType.PREDICTED), " hours"));
                        errorMessages.Add(msg);

                        break;
                    }
                }

                lastProcessedWorkEvent = workEvent;
            }


            //Validate Trailing Break!
            if (lastProcessedWorkEvent != null)
            {
                // The trailing gap runs from the last entry's end to the device clock's current
                // time; it is skipped when there are no entries.
                var breakDuration = TimeSpan.FromMilliseconds(new Java.Util.Date().Time).Subtract(TimeSpan.FromMilliseconds(lastProcessedWorkEvent.EndDate.Time));
                if (Main.Current.LogbookRulesStrategy.HasMinimumRequiredBreakDurationMet(this.logbookRule, breakDuration, LogbookBreakType.PREDICTED))   {
                    var msg = string.Format(this.Resources.GetString(Resource.String.manual_entry_validaton_error_less_than_minimum_rest_while_confirming), _commonFunctions.FormatSecondsToHours(Main.Current.LogbookRulesStrategy.GetMinimumRestRequired(this.logbookRule, LogbookBreakType.PREDICTED), " hours"));
                    errorMessages.Add(msg);
                }
            }

            //Rule: During add (and/or delete) operations, we would have recalculated the whole working set. As max-work allowance is more calculation
            //      heavy, we have decided to focus on it during the final commit operation. 
            if (Main.Current.LogbookRulesStrategy.HasMaxWorkAllowedReached(this.logbookRule, accumulatedWorkDuration, LogbookBreakType.PREDICTED))
            {
                var msg = string.Format(this.Resources.GetString(Resource.String.manual_entry_validaton_error_max_work_allowed_reached), _commonFunctions.FormatSecondsToHours(Main.Current.LogbookRulesStrategy.GetMaximumWorkAllowed(this.logbookRule, LogbookBreakType.PREDICTED)));
                errorMessages.Add(msg);
            }

            return errorMessages;
        }

        #endregion

        #region Entry Processing (Validate, Create Rests & Finalize )

        /// <summary>
        /// The same routines that is used to Process the whole manually entered work set, is completely re-used for both
        /// "add" & "delete" operations. It is completely wrong to expect the context passed to this method to be well formed!
        /// We gotta be validating these thoroughly.
        /// </summary>
        private List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>> CalculateWorkAndRestEntries(List<ManualWorkFormEntryData> manualWorkEntries, bool finalConfirmation)
        {
            // Sorting the field in place is what makes the position tags set below match indexes
            // into manualWorkEntries.
            manualWorkEntries.Sort(MANUAL_ENTRY_SORT_BY_START_DATE);

            var entries = new List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>();
            var manualEntryEnumerator = manualWorkEntries.GetEnumerator();


            ManualWorkFormEntryData lastProcessedWorkEvent = null;
            // Starts at -1 and is incremented before use, so the first entry is tagged 0.
            short workRelativeEntryIndex = -1;

            while (manualEntryEnumerator.MoveNext())
            {
                workRelativeEntryIndex++; //i++

                var workEvent = manualEntryEnumerator.Current;

                // Only the earliest entry is preceded by a zero-length REST_START and opens with
                // WORK_START. Every later entry is a WORK event after a REST from the previous end.
                if (lastProcessedWorkEvent != null)
                {
                    // The generated rest spans the gap from the previous end to this start and
                    // gets tag -1 because no form entry backs it.
                    var breakEntry = createModelWithNotesEntry(LogbookEventType.REST, LogbookEntryType.MANUAL, _commonFunctions.DateFromJavaEpoch(lastProcessedWorkEvent.EndDate.Time), _commonFunctions.DateFromJavaEpoch(workEvent.StartDate.Time), null);
                    entries.Add(new TaggableJavaObjectWrapper<LogbookEntryWrapper, short>(breakEntry, -1));
                    var workEntry = createModelWithNotesEntry(LogbookEventType.WORK, LogbookEntryType.MANUAL, _commonFunctions.DateFromJavaEpoch(workEvent.StartDate.Time), _commonFunctions.DateFromJavaEpoch(workEvent.EndDate.Time), workEvent.Notes);
                    entries.Add(new TaggableJavaObjectWrapper<LogbookEntryWrapper, short>(workEntry, workRelativeEntryIndex));
                }
                else
                {
                    //We have to Manually Construct a Rest Start, as this is a Kind-Of-New-Event ... 

                    var notes = new List<LogbookNote>();

                    var restStartNote = new LogbookNote();
                    restStartNote.CreatedTimeStamp = _timeManager.CurrentDateTime;
                    restStartNote.NoteType = LogbookNoteType.AUTO;
                    // The auto note records the start time in Main.NOTE_DATETIME_FORMAT and is
                    // stamped with the time manager's current time.
                    restStartNote.Note = string.Format(this.GetString(Resource.String.manual_entry_auto_break_start_note), _commonFunctions.DateFromJavaEpoch(workEvent.StartDate.Time).ToString(Main.NOTE_DATETIME_FORMAT));
                    notes.Add(restStartNote);

                    // A zero-length REST_START at the first start, tagged with that entry's index
                    // like the WORK_START that follows.
                    var restStartEntry = createModelWithNotesEntry(LogbookEventType.REST_START, LogbookEntryType.MANUAL, _commonFunctions.DateFromJavaEpoch(workEvent.StartDate.Time), _commonFunctions.DateFromJavaEpoch(workEvent.StartDate.Time), notes);
                    entries.Add(new TaggableJavaObjectWrapper<LogbookEntryWrapper, short>(restStartEntry, workRelativeEntryIndex));


                    var workEntry = createModelWithNotesEntry(LogbookEventType.WORK_START, LogbookEntryType.MANUAL, _commonFunctions.DateFromJavaEpoch(workEvent.StartDate.Time), _commonFunctions.DateFromJavaEpoch(workEvent.EndDate.Time), workEvent.Notes);
                    entries.Add(new TaggableJavaObjectWrapper<LogbookEntryWrapper, short>(workEntry, workRelativeEntryIndex));
                }

                lastProcessedWorkEvent = workEvent;
            }

            //Rule: If this is a final cache flush, lets add a rest start from this current timestamp. Otherwise, not needed,
            //      as someone might have to edit the earlier dataset an entry needs to be added.
            if (finalConfirmation && entries.Count > 0)
            {
                var previousWorkEvent = entries[entries.Count - 1]; 
                // Starts and ends at the last entry's end time; GetValueOrDefault returns the
                // default DateTime if that end time is null.
                var closingBreakStart = createModelWithNotesEntry(LogbookEventType.REST, LogbookEntryType.MANUAL, previousWorkEvent.Data.EndTime.GetValueOrDefault(), previousWorkEvent.Data.EndTime.GetValueOrDefault(), null);
                entries.Add(new TaggableJavaObjectWrapper<LogbookEntryWrapper, short>(closingBreakStart, -1));
            }

            return entries;
        }

        /// <summary>
        /// Builds one preview or output entry; a null notes list leaves AssociatedNotes as the new
        /// wrapper has it, otherwise the given list object is assigned as is.
        /// </summary>
        private LogbookEntryWrapper createModelWithNotesEntry(LogbookEventType logbookEventType, LogbookEntryType logbookEntryType, DateTime startDate, DateTime endDate, List<LogbookNote> notes)
        {
            var entry = new LogbookEntryWrapper();
            entry.EntryType = logbookEntryType;
            entry.EventType = logbookEventType;
            entry.StartTime = startDate;
            entry.EndTime = endDate;

            if (notes != null)
            {
                entry.AssociatedNotes = notes;
            }

            return entry;
        }
        #endregion

        #region Comparers

        /// <summary>
        /// Ascending by start date using the Java Date comparison; entries with equal starts keep
        /// no guaranteed order, since List.Sort is not stable.
        /// </summary>
        static Comparison<ManualWorkFormEntryData> MANUAL_ENTRY_SORT_BY_START_DATE = (x, y) => x.StartDate.CompareTo(y.StartDate);

        #endregion
    }
}
