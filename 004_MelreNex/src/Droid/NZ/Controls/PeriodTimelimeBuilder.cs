/*
 * Builds per-day logbook timeline views for a date period on Android, one per calendar day from
 * the period's end date back to its start, each keyed by the date formatted with
 * Main.DATE_FORMAT_SORT. createMarkers sorts the period's entries into per-day lists of entries,
 * status markers and violation markers, and CreateDummyMarkers splits entries that cross midnight
 * into one marker per day. renderTimelines puts TimelineBar or TimelineRuler views into tagged
 * layouts and draws the work-day-limit zone on the last day's bar. For NZ it also lays violation
 * buttons over the timeline through addViolationMarker. GroupDataInTimelineRuler builds bare
 * TimelineRuler objects instead and attaches local notes to the entries. Both return each day's
 * timeline paired with that day's entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Controls.Tooltips;
using MelreNex.Droid.NZ.Models;
using MelreNex.Droid.NZ.ViewControllers;

using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.Controls
{
    /// <summary>
    /// Instance methods use the four services resolved in the constructor. The static methods
    /// resolve what they need themselves, so they can run without an instance.
    /// </summary>
    class PeriodTimelimeBuilder
    {
        /// <summary>
        /// Time an automatically opened tooltip stays up before a posted action removes it: 60000
        /// ms, one minute.
        /// </summary>
        private const int TOOLTIP_DURATION_MS = 60000;

        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly IAppConfigurationManager _appConfigurationManager;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ITimeManager _timeManager;

        /// <summary>
        /// Resolves every service from the MvvmCross container at construction, so they must be
        /// registered before a builder is created.
        /// </summary>
        public PeriodTimelimeBuilder()
        {
            _logbookEntryManager = Mvx.Resolve<ILogbookEntryManager>();
            _appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _timeManager = Mvx.Resolve<ITimeManager>();
        }

        /// <summary>
        /// Prefix of each day's inner timeline layout tag. createTimelineContainer appends the day
        /// key, and renderTimelines finds the layout again with FindViewWithTag on the same string.
        /// </summary>
        public static string TIMELINE_TAG = "TIMELINE";
        /// <summary>
        /// Tag of the work-day-limit button, used to find and remove an earlier one before a new
        /// one is built.
        /// </summary>
        public static string WORK_DAY_LIMIT_TAG = "WDL";
        /// <summary>
        /// Tag set on the work-day-limit reminder tooltip so the delayed removal can look it up in
        /// the tooltip container.
        /// </summary>
        public static String WORK_DAY_LIMIT_TOOLTIP_TAG = "WDL_TOOLTIP";

        /// <summary>
        /// Forwards to the full overload with enableAddNote true, so violation tooltips show a
        /// usable notes button.
        /// </summary>
        public Dictionary<string, KeyValuePair<RelativeLayout, List<LogbookEntryWrapper>>> renderTimelines(Context context, DateTime periodStartDate, DateTime periodEndDate, IList<LogbookEntryWrapper> periodEntries, LogbookDriverState driverState, float xPos, float yPos, float layoutHeight, List<Button> timeLineOverlays, ToolTipRelativeLayout toolTipContainer, bool showWorkDayLimit = true, TimelineStyle style = TimelineStyle.BAR)
        {
            return renderTimelines(context, periodStartDate, periodEndDate, periodEntries, driverState, xPos, yPos, layoutHeight, timeLineOverlays, toolTipContainer, showWorkDayLimit, true, style);
        }

        /// <summary>
        /// Returns one item per calendar day from periodEndDate back to periodStartDate, keyed by
        /// the sort-format date. Each item pairs that day's outer layout with the period entries
        /// starting on that day, or an empty list if there are none. The layouts are created here
        /// but not attached to any parent, and timeLineOverlays receives every violation button
        /// added for NZ.
        /// </summary>
        public Dictionary<string, KeyValuePair<RelativeLayout, List<LogbookEntryWrapper>>> renderTimelines(Context context, DateTime periodStartDate, DateTime periodEndDate, IList<LogbookEntryWrapper> periodEntries, LogbookDriverState driverState, float xPos, float yPos, float layoutHeight, List<Button> timeLineOverlays, ToolTipRelativeLayout toolTipContainer, bool showWorkDayLimit, bool enableAddNote, TimelineStyle timelineStyle)
        {
            var rulesStrategy = Main.Current.LogbookRulesStrategy;

            var currentEntry = _logbookEntryManager.CurrentEntry;
            var timelineWidth = 0f;

            var currentCountry = _appConfigurationManager.CountryCode;
            // For NZ the current entry comes from the driver state rather than the entry manager.
            // It only gates the work-day-limit zone below.
            if (currentCountry == CountryCode.NZ)
            {
                currentEntry = Main.Current.DriverState.CurrentEntry;
            }

            // Usable width is the device width minus the left and right section margins. Every
            // pixel scale below is derived from it.
            timelineWidth = ViewHelper.GetDeviceWidth(context) - context.Resources.GetDimension(Resource.Dimension.eld_main_sec_margin) - context.Resources.GetDimension(Resource.Dimension.eld_main_sec_margin_right);

            Dictionary<string, RelativeLayout> timelineDictionary = new Dictionary<string, RelativeLayout>();
            Dictionary<string, List<LogbookEntryWrapper>> entriesDictionary = new Dictionary<string, List<LogbookEntryWrapper>>();

            // Key of the period's last day. It selects where the work-day-limit zone is drawn and
            // which ruler stops short of the end of the day.
            string endPeriodDate = periodEndDate.ToString(Main.DATE_FORMAT_SORT);
            string dateKey = string.Empty;

            RelativeLayout layout = null;
            RelativeLayout layoutSection = new RelativeLayout(context);
            // The day walk starts at the end date and steps backward, so the last day's view is
            // created first.
            DateTime currentLogTime = new DateTime(periodEndDate.Ticks);
            ITimeline timeBarTimeline = null;

            // BAR and RULER read different dimensions for the label x offset.
            var labelXOffset = context.Resources.GetDimension(timelineStyle == TimelineStyle.BAR ? Resource.Dimension.label_x_offset : Resource.Dimension.eld_ruler_timeline_vertical_spacing);
            var textVerticalSpacing = context.Resources.GetDimension(Resource.Dimension.eld_canada_timeline_text);
            var rulesLabels = rulesStrategy.LogbookLabels;
            string[] statusLabels = null;

            // Both styles show two status rows: the rule's work label, then its rest label.
            statusLabels = new string[] { rulesLabels.GetRulerWorkLabel(), rulesLabels.GetRulerRestLabel() };

            // creating timeline layouts
            while (_commonFunctions.CompareDateTime(periodStartDate.Date, currentLogTime.Date) <= 0)
            {
                dateKey = currentLogTime.ToString(Main.DATE_FORMAT_SORT);
                // Builds an outer layout holding an inner layout tagged with this day's key. The
                // inner one is then fetched by that tag and receives a TimelineBar carrying only
                // the status labels.
                layout = createTimelineContainer(context, layoutSection, currentLogTime, xPos, yPos, (int)timelineWidth, (int)layoutHeight);
                layoutSection = layout.FindViewWithTag(TIMELINE_TAG + dateKey) as RelativeLayout;

                // Placeholder bar. Days with markers have it cleared and replaced in the next
                // loop, while days without markers keep it.
                timeBarTimeline = new TimelineBar(context, timelineWidth, labelXOffset, textVerticalSpacing);
                timeBarTimeline.StatusList = statusLabels;

                layoutSection.AddView(timeBarTimeline as TimelineBar);

                // Add throws on a duplicate key. The whole-day steps give each date a single key.
                timelineDictionary.Add(dateKey, layout);

                // Subtracting 24 hours from a DateTime lands on the previous calendar date at the
                // same time of day.
                currentLogTime = currentLogTime.AddHours(-24);
            }

            Dictionary<string, List<LogbookMarkerModel>> markersDictionary = new Dictionary<string, List<LogbookMarkerModel>>();
            Dictionary<string, List<LogbookMarkerModel>> violationMarkersDictionary = new Dictionary<string, List<LogbookMarkerModel>>();
            List<LogbookMarkerModel> currentBarMarkerListItems = new List<LogbookMarkerModel>();
            // Fills the three dictionaries, all keyed by the entries' start dates. Keys for days
            // outside the period have no timeline and are skipped below.
            createMarkers(periodEntries, entriesDictionary, markersDictionary, violationMarkersDictionary);
            List<LogbookMarkerModel> currentRulerViolationMarkerListItems = new List<LogbookMarkerModel>();

            float leftLabelsXOffset = TimelineBar.getLeftLabelsXOffset(timelineWidth);
            float rightLabelsXOffset = TimelineBar.getRightLabelsXOffset(timelineWidth);
            // Pixel scale shared by the work-day-limit zone and the NZ violation button positions.
            // It depends only on the timeline width.
            float pixelsPerMinute = TimelineBar.getPixelsPerMinute(timelineWidth, leftLabelsXOffset, rightLabelsXOffset);

            foreach (KeyValuePair<string, List<LogbookMarkerModel>> markerEntry in markersDictionary)
            {
                currentBarMarkerListItems = markerEntry.Value;
                currentRulerViolationMarkerListItems = null;
                if (violationMarkersDictionary.ContainsKey(markerEntry.Key))
                {
                    currentRulerViolationMarkerListItems = violationMarkersDictionary[markerEntry.Key];
                }

                // Marker days with no timeline in this period are ignored.
                if (timelineDictionary.ContainsKey(markerEntry.Key))
                {
                    layout = timelineDictionary[markerEntry.Key];
                    // Finds the inner layout again through the tag createTimelineContainer set.
                    layoutSection = layout.FindViewWithTag(TIMELINE_TAG + markerEntry.Key) as RelativeLayout;

                    if (layoutSection != null)
                    {

                        // Clears the placeholder bar from the first loop before the styled view is
                        // added.
                        layoutSection.RemoveAllViews();
                        if (timelineStyle == TimelineStyle.RULER)
                        {
                            var timeRulerTimeline = new TimelineRuler(context, timelineWidth, labelXOffset);
                            timeRulerTimeline.StatusList = statusLabels;
                            // Every day except the period's last one extends its line to the end
                            // of the day.
                            timeRulerTimeline.ExtendLineToEndOfDay = !markerEntry.Key.Equals(endPeriodDate);

                            layoutSection.AddView(timeRulerTimeline as TimelineRuler);

                            // Kept in timeBarTimeline so the shared MarkerList assignment below
                            // works for both styles through ITimeline.
                            timeBarTimeline = timeRulerTimeline;

                        }
                        else
                        {
                            timeBarTimeline = new TimelineBar(context, timelineWidth, labelXOffset, textVerticalSpacing);

                            if (markerEntry.Key.Equals(endPeriodDate) && showWorkDayLimit) // WorkDayLimit is shown for the last day only
                            {
                                // Show timeline work zone
                                var workDayLimitDateTime = driverState.WorkDayLimitDueTime;
                                // The zone is drawn only when the limit due date falls on or after
                                // the period's end date and a current entry exists. A current
                                // entry whose USER_ENTERED attribute parses as true skips it.
                                if (_commonFunctions.CompareDatePartOnly(workDayLimitDateTime, periodEndDate) >= 0 && currentEntry != null)
                                {
                                    Boolean userEnteredStatus = false;
                                    // A missing or unparsable attribute leaves userEnteredStatus
                                    // false, so the zone is drawn.
                                    Boolean.TryParse(_commonFunctions.GetAttributeValue(currentEntry.Attributes, "USER_ENTERED"), out userEnteredStatus);

                                    if (!userEnteredStatus)
                                    {
                                        // The bar must get its work zone before it is added to the
                                        // layout below. notifyViolations is false here, so only the zone is
                                        // set and no limit tag button is placed.
                                        setTimebarWorkZoneAndAddWorkDayLimitTag(context, periodEndDate, driverState, timeBarTimeline as TimelineBar, layoutSection, toolTipContainer, false, false, timelineWidth, pixelsPerMinute);
                                    }

                                }
                            }

                            layoutSection.AddView(timeBarTimeline as TimelineBar);
                        }

                        // Only status markers are given to the timeline here. Violations are drawn
                        // solely by the NZ block below, as separate buttons.
                        timeBarTimeline.MarkerList = currentBarMarkerListItems;
                    }
                }
            }


            // NZ only: each violation marker becomes a tappable button laid over its day's
            // timeline, with its tooltip closed until tapped.
            if (currentCountry == CountryCode.NZ)
            {
                LogbookEntryWrapper violation = null;
                currentRulerViolationMarkerListItems = new List<LogbookMarkerModel>();
                float ViolationCensorStartXOffsetForImage = 0;
                // Button x is this fixed dimension plus the marker start time's pixel position at
                // pixelsPerMinute, not the left label offset used for the work zone.
                float ViolationCensorStartXOffset = (float)context.Resources.GetDimension(Resource.Dimension.eld_ruler_timeline_marker_offset);

                foreach (KeyValuePair<string, List<LogbookMarkerModel>> markerEntry in violationMarkersDictionary)
                {
                    currentRulerViolationMarkerListItems = markerEntry.Value;
                    if (timelineDictionary.ContainsKey(markerEntry.Key))
                    {
                        layout = timelineDictionary[markerEntry.Key];
                        layoutSection = layout.FindViewWithTag(TIMELINE_TAG + markerEntry.Key) as RelativeLayout;
                        if (layoutSection != null)
                        {
                            foreach (var violationMarker in currentRulerViolationMarkerListItems)
                            {
                                // Matches the marker back to its entry by ID. Violation markers
                                // are built from real entries, so they carry an ID, unlike the
                                // dummy markers.
                                violation = periodEntries.ToList().Find(i => i.ID == violationMarker.EntryId);
                                if (violation != null)
                                {
                                    //variable time part of XPosition for the overlay
                                    ViolationCensorStartXOffsetForImage = ViolationCensorStartXOffset + TimelineBar.getTimePositionInPixels(violationMarker.StartTime.GetValueOrDefault(), pixelsPerMinute);

                                    // yPos 0 places the button at the top of the day's layout.
                                    // showTooltip false leaves the tooltip closed.
                                    addViolationMarker(context, layoutSection, timeLineOverlays, ViolationCensorStartXOffsetForImage, 0, driverState, violation, toolTipContainer, false, enableAddNote);
                                }
                            }
                        }
                    }
                }
            }


            Dictionary<string, KeyValuePair<RelativeLayout, List<LogbookEntryWrapper>>> dateEntryDictionary = new Dictionary<string, KeyValuePair<RelativeLayout, List<LogbookEntryWrapper>>>();

            // Pairs every day in the period with its entries, including days without any.
            foreach (KeyValuePair<string, RelativeLayout> timelineEntry in timelineDictionary)
            {
                List<LogbookEntryWrapper> entries = new List<LogbookEntryWrapper>();
                if (entriesDictionary.ContainsKey(timelineEntry.Key))
                {
                    entries = entriesDictionary[timelineEntry.Key];
                }

                dateEntryDictionary.Add(timelineEntry.Key, new KeyValuePair<RelativeLayout, List<LogbookEntryWrapper>>(timelineEntry.Value, entries));
            }


            return dateEntryDictionary;
        }

        /// <summary>
        /// Static variant that builds detached TimelineRuler objects instead of layouts and sets
        /// their markers, violation markers and end-of-day flags. It also attaches matching local
        /// notes to each day's entries and returns the days sorted by key string.
        /// </summary>
        public static Dictionary<string, KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>>> GroupDataInTimelineRuler(Context context, bool endOfPeriod, DateTime periodStartDate, DateTime periodEndDate, IList<LogbookEntryWrapper> periodEntries, float xPos, float yPos, int timelineHeight, bool showWorkDayLimit, TimelineStyle timelineStyle)
        {

            var commonFunctions = Mvx.Resolve<ICommonFunctions>();

            Dictionary<string, TimelineRuler> timelineDictionary = new Dictionary<string, TimelineRuler>();
            Dictionary<string, List<LogbookEntryWrapper>> entriesDictionary = new Dictionary<string, List<LogbookEntryWrapper>>();

            string endPeriodDate = periodEndDate.ToString(Main.DATE_FORMAT_SORT);
            string dateKey = string.Empty;

            // Same backward walk, one day per pass, as in renderTimelines.
            DateTime currentLogTime = new DateTime(periodEndDate.Ticks);
            TimelineRuler ruler = null;

            var rulerLabels = Main.Current.LogbookRulesStrategy.LogbookLabels;
            string[] statusLabels = null;

            statusLabels = new string[] { rulerLabels.GetRulerWorkLabel(), rulerLabels.GetRulerRestLabel() };

            // creating timeline layouts
            while (commonFunctions.CompareDateTime(periodStartDate.Date, currentLogTime.Date) <= 0)
            {
                dateKey = currentLogTime.ToString(Main.DATE_FORMAT_SORT);
                // Every day gets a ruler with the status labels. Days without markers keep it
                // bare.
                ruler = new TimelineRuler(context);
                ruler.StatusList = statusLabels;
                timelineDictionary.Add(dateKey, ruler);

                currentLogTime = currentLogTime.AddHours(-24);
            }

            Dictionary<string, List<LogbookMarkerModel>> markersDictionary = new Dictionary<string, List<LogbookMarkerModel>>();
            Dictionary<string, List<LogbookMarkerModel>> violationMarkersDictionary = new Dictionary<string, List<LogbookMarkerModel>>();
            List<LogbookMarkerModel> currentBarMarkerListItems = new List<LogbookMarkerModel>();
            createMarkers(periodEntries, entriesDictionary, markersDictionary, violationMarkersDictionary);

            List<LogbookMarkerModel> currentRulerViolationMarkerListItems = null;
            foreach (var markerEntry in markersDictionary)
            {
                currentBarMarkerListItems = markerEntry.Value;
                currentRulerViolationMarkerListItems = null;
                if (violationMarkersDictionary.ContainsKey(markerEntry.Key))
                {
                    currentRulerViolationMarkerListItems = violationMarkersDictionary[markerEntry.Key];
                }

                if (timelineDictionary.ContainsKey(markerEntry.Key))
                {
                    ruler = timelineDictionary[markerEntry.Key];

                    if (ruler != null)
                    {
                        ruler.MarkerList = currentBarMarkerListItems;
                        // Null when the day has no violations, because the variable is reset for
                        // each day.
                        ruler.ViolationLogbookMarkerModelList = currentRulerViolationMarkerListItems;
                        ruler.ExtendLineToEndOfDay = !markerEntry.Key.Equals(endPeriodDate);

                        // EndOfPeriod is set only on the last day and only when the caller passes
                        // endOfPeriod. Each ruler is new, so no earlier value needs clearing.
                        if (endOfPeriod && markerEntry.Key.Equals(endPeriodDate))
                        {
                            ruler.EndOfPeriod = true;
                        }
                    }
                }
            }

            // Looking for entry notes
            var localLogbookNotes = Mvx.Resolve<ILogbookNoteManager>().GetAllLocalLogbookNotes() as List<LogbookNote>;

            Dictionary<string, KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>>> dateEntryDictionary = new Dictionary<string, KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>>>();

            foreach (KeyValuePair<string, TimelineRuler> timelineEntry in timelineDictionary)
            {
                List<LogbookEntryWrapper> entries = new List<LogbookEntryWrapper>();
                if (entriesDictionary.ContainsKey(timelineEntry.Key))
                {
                    foreach (var entry in entriesDictionary[timelineEntry.Key])
                    {
                        // entry is the caller's own wrapper object, so the notes are set on the
                        // caller's entries. Calling this again for the same entries
                        // (the snapshot's PDF and its record both group them) sets the same notes.
                        var associatedNotes = localLogbookNotes.FindAll(n => n.LogId == entry.ID);
                        entry.AssociatedNotes = associatedNotes;

                        entries.Add(entry);
                    }
                }

                dateEntryDictionary.Add(timelineEntry.Key, new KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>>(timelineEntry.Value, entries));
            }


            // Sorts the days by key string before copying them into a new dictionary.
            return dateEntryDictionary.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Shared by both builders. It files every entry under its start date in entriesDictionary
        /// and every violation as a marker in violationMarkersDictionary. Work, rest, off-duty and
        /// ferry-crossing entries become markers in markersDictionary, except off-duty in NZ. Other
        /// event types are kept for tooltips but get no marker. Each entry needs a StartTime, since
        /// its Value is read.
        /// </summary>
        private static void createMarkers(IList<LogbookEntryWrapper> periodEntries, Dictionary<string, List<LogbookEntryWrapper>> entriesDictionary, Dictionary<string, List<LogbookMarkerModel>> markersDictionary, Dictionary<string, List<LogbookMarkerModel>> violationMarkersDictionary)
        {
            var commonFunctions = Mvx.Resolve<ICommonFunctions>();
            var rulesStrategy = Main.Current.LogbookRulesStrategy;

            LogbookMarkerModel marker = null;
            var countryCode = Mvx.Resolve<IAppConfigurationManager>().CountryCode;

            string entryKey = string.Empty;
            string currentKey = string.Empty;
            DateTime currentDate;
            DateTime previousLogDay;

            List<LogbookMarkerModel> markerListItems = new List<LogbookMarkerModel>();
            List<LogbookMarkerModel> violationMarkerListItems = new List<LogbookMarkerModel>();
            List<LogbookEntryWrapper> entriesListItems = new List<LogbookEntryWrapper>();
            foreach (LogbookEntryWrapper eLog in periodEntries)
            {
                // Entry is within the current day, create marker
                entryKey = eLog.StartTime.Value.ToString(Main.DATE_FORMAT_SORT);
                currentDate = new DateTime(eLog.StartTime.Value.Year, eLog.StartTime.Value.Month, eLog.StartTime.Value.Day, 0, 0, 0);
                previousLogDay = currentDate.AddHours(-24);
                currentKey = previousLogDay.ToString(Main.DATE_FORMAT_SORT);

                // Add entry to the entryGroupsCollection - for Tool tip purposes.
                if (!entriesDictionary.ContainsKey(entryKey))
                {
                    markerListItems = new List<LogbookMarkerModel>();
                    entriesListItems = new List<LogbookEntryWrapper>();
                }
                else
                {
                    // Remove then Add puts the same list object back under the same key, so the
                    // entry is appended to that day's list.
                    entriesListItems = entriesDictionary[entryKey];
                    entriesDictionary.Remove(entryKey);
                }

                entriesListItems.Add(eLog);
                entriesDictionary.Add(entryKey, entriesListItems);

                // Create Marker                
                marker = new LogbookMarkerModel();
                // This marker keeps the entry's own start and end, which may span midnight. Only
                // markersDictionary receives the split per-day version.
                marker.StartTime = eLog.StartTime;
                marker.EndTime = eLog.EndTime;
                marker.LogTime = eLog.StartTime.Value;
                if (eLog.EventType == LogbookEventType.Violation)
                {
                    // Only violation markers get a description: the VIOLATION_TYPE attribute
                    // value.
                    marker.Desc = commonFunctions.GetAttributeValue(eLog.Attributes, "VIOLATION_TYPE");
                }
                marker.EventType = eLog.EventType;
                marker.EntryId = eLog.ID;
                // Manual marks entries created through AddEntry.
                marker.Manual = (eLog.EntryType == LogbookEntryType.AddEntry);

                // Violation entries must be handle separated from other entries due they have their own markers
                if (eLog.EventType == LogbookEventType.Violation)
                {
                    // Violations go only to the violation dictionary, never to markersDictionary,
                    // whatever their dates.
                    if (!violationMarkersDictionary.ContainsKey(entryKey))
                    {
                        violationMarkerListItems = new List<LogbookMarkerModel>();
                    }
                    else
                    {
                        violationMarkerListItems = violationMarkersDictionary[entryKey];
                        violationMarkersDictionary.Remove(entryKey);
                    }


                    violationMarkerListItems.Add(marker);
                    violationMarkersDictionary.Add(entryKey, violationMarkerListItems);
                }
                else if (eLog.EventType.IsWork() || eLog.EventType.IsRest() || eLog.EventType == LogbookEventType.OffDuty || eLog.EventType == LogbookEventType.FerryCrossing)
                {
                    // In NZ, off-duty entries get no timeline marker but still appear in
                    // entriesDictionary.
                    if (!(countryCode == CountryCode.NZ && eLog.EventType == LogbookEventType.OffDuty))
                    {
                        // Compares day-of-month numbers only. A different day sends the entry to
                        // CreateDummyMarkers. A null EndTime reads as DateTime.MinValue here,
                        // whose Day is 1.
                        if (eLog.StartTime.GetValueOrDefault().Day != eLog.EndTime.GetValueOrDefault().Day)
                        {
                            CreateDummyMarkers(markersDictionary, eLog);
                        }
                        else
                        {
                            // Entry belongs to current day, simply add a marker
                            if (!markersDictionary.ContainsKey(entryKey))
                            {
                                markerListItems = new List<LogbookMarkerModel>();
                            }
                            else
                            {
                                markerListItems = markersDictionary[entryKey];
                                markersDictionary.Remove(entryKey);
                            }


                            markerListItems.Add(marker);
                            markersDictionary.Add(entryKey, markerListItems);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create Dummy markers when spaning multiple days
        /// </summary>
        /// <param name="markersDictionary"></param>
        /// <param name="elog"></param>
        public static void CreateDummyMarkers(Dictionary<string, List<LogbookMarkerModel>> markersDictionary, LogbookEntryWrapper elog)
        {
            // Makes one marker per calendar day from the entry's start date through its end date,
            // each under its own day key. Example: an entry from 22:00 on the 10th to 03:00 on the
            // 12th yields 22:00–23:59 on the 10th, 00:00–23:59 on the 11th and 00:00–03:00 on the
            // 12th. Keys outside the period are added too, and callers skip them.
            var commonFunctions = Mvx.Resolve<ICommonFunctions>();

            DateTime startTime = new DateTime(elog.StartTime.GetValueOrDefault().Ticks);
            var endTime = elog.EndTime;
            DateTime currentDate = new DateTime(elog.EndTime.GetValueOrDefault().Year, elog.EndTime.GetValueOrDefault().Month, elog.EndTime.GetValueOrDefault().Day, 0, 0, 0);
            string entryKey = startTime.ToString(Main.DATE_FORMAT_SORT);

            List<LogbookMarkerModel> markerListItems = new List<LogbookMarkerModel>();
            while (commonFunctions.CompareDatePartOnly(startTime, endTime.GetValueOrDefault()) <= 0)
            {
                // Create Marker                
                LogbookMarkerModel marker = new LogbookMarkerModel();
                marker.StartTime = startTime;

                // A matching day-of-month marks the final piece, which ends at the entry's real
                // end time.
                if (startTime.Day == endTime.GetValueOrDefault().Day)
                {
                    marker.EndTime = endTime.GetValueOrDefault();
                }
                else
                {
                    // 23:59 is the Default End Of Day Time
                    marker.EndTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 23, 59, 0);
                }

                // LogTime follows each piece's own start, not the entry's.
                marker.LogTime = startTime;
                marker.Desc = string.Empty;
                marker.EventType = elog.EventType;
                marker.EntryId = null;    // Dummy entries dont have IDs
                marker.Manual = (elog.EntryType == LogbookEntryType.AddEntry);

                // Same remove-and-re-add append as in createMarkers.
                if (!markersDictionary.ContainsKey(entryKey))
                {
                    markerListItems = new List<LogbookMarkerModel>();
                }
                else
                {
                    markerListItems = markersDictionary[entryKey];
                    markersDictionary.Remove(entryKey);
                }

                markerListItems.Add(marker);
                markersDictionary.Add(entryKey, markerListItems);

                // Set up for nextday
                startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0);
                // startTime was reset to midnight just before, so every piece after the first
                // starts at 00:00 and each pass advances exactly one date.
                startTime = startTime.AddHours(24);
                entryKey = startTime.ToString(Main.DATE_FORMAT_SORT);
            }
        }

        /// <summary>
        /// Sets the work zone on timeBarToUpdate, from the last work-day start to the limit due
        /// time, and builds a WDL-tagged button. The button shows a duty sign at the due time when
        /// startDate is the due date, or otherwise a next-duty sign at the right end with the zone
        /// running to that end. A tap reminder is wired only when there is no work-day-limit
        /// violation, and the button is added only with notifyViolations. isStatusWorking then
        /// opens the reminder for one minute.
        /// </summary>
        public void setTimebarWorkZoneAndAddWorkDayLimitTag(Context context, DateTime startDate, LogbookDriverState driverState, TimelineBar timeBarToUpdate, RelativeLayout timeBarContainer, ToolTipRelativeLayout toolTipContainer, Boolean notifyViolations, Boolean isStatusWorking, float timelineWidth, float pixelsPerMinute)
        {
            // Without a recorded work-day start, no zone or tag is produced.
            if (driverState.LastStartWorkDayEntry == null || context == null)
                return;

            // Removing any earlier WDL view keeps repeated calls from stacking tags in the same
            // container.
            View viewTagToRemove = timeBarContainer.FindViewWithTag(WORK_DAY_LIMIT_TAG);

            // Remove existing WDL
            if (viewTagToRemove != null)
                timeBarContainer.RemoveView(viewTagToRemove);

            // Placeholder 10x10 parameters. Both branches below replace them with a square sized
            // from resources.
            Android.Widget.RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(10, 10);

            // This tag button is created on every call, though it is added to the container only
            // further down.
            Button workDayLimitTag = new Button(context);

            workDayLimitTag.Tag = WORK_DAY_LIMIT_TAG;

            float leftLabelsXOffset = TimelineBar.getLeftLabelsXOffset(timelineWidth);
            float rightLabelsXOffset = TimelineBar.getRightLabelsXOffset(timelineWidth);
            // Width of 35 minutes at the current scale. The duty sign is shifted left by this
            // amount from the due-time position.
            float dailyViolationBoxOffset = pixelsPerMinute * 35;

            // Zone start is the left label offset plus the pixel position of the local last
            // work-day start. A null converted time becomes DateTime.MinValue through
            // GetValueOrDefault.
            float workDayLimitStartXPos = leftLabelsXOffset + TimelineBar.getTimePositionInPixels(_timeManager.ToLocalDateTime(driverState.LastStartWorkDayEntry.EntryTimeStamp).GetValueOrDefault(), pixelsPerMinute);

            // Different logic depending on the day we are showing
            if (_commonFunctions.CompareDatePartOnly(startDate, _timeManager.ToLocalDateTime(driverState.WorkDayLimitDueTime)) == 0)
            {
                // Zone end is the due time's position on this same day.
                float workDayLimitEndXPos = leftLabelsXOffset + TimelineBar.getTimePositionInPixels(_timeManager.ToLocalDateTime(driverState.WorkDayLimitDueTime), pixelsPerMinute);

                // (height) works also as the width since its rotated
                int squareSize = (int)context.Resources.GetDimension(Resource.Dimension.eld_ruler_last_work_today_duty_signal_width);
                layoutParams = new RelativeLayout.LayoutParams(squareSize, squareSize);
                // Square duty sign, its side taken from a resource dimension.
                workDayLimitTag.SetBackgroundResource(Resource.Drawable.logbook_duty_sign);

                // Sign x is the due-time position minus the 35-minute width minus a resource
                // offset.
                workDayLimitTag.SetX(workDayLimitEndXPos - dailyViolationBoxOffset - context.Resources.GetDimension(Resource.Dimension.eld_ruler_last_work_today_duty_signal_offset_x));
                workDayLimitTag.SetY(context.Resources.GetDimension(Resource.Dimension.logbook_daily_driving_marker_offset_top));

                // Starting yesterday or a new pill

                if (_commonFunctions.CompareDatePartOnly(_timeManager.ToLocalDateTime(driverState.LastStartWorkDayEntry.EntryTimeStamp).GetValueOrDefault(), _timeManager.ToLocalDateTime(driverState.WorkDayLimitDueTime)) != 0)
                {
                    // A work day that began on another date starts the zone at the left edge of
                    // the time area.
                    workDayLimitStartXPos = leftLabelsXOffset;
                }

                timeBarToUpdate.setWorkStartEnd(workDayLimitStartXPos, workDayLimitEndXPos);
            }
            else
            {
                // (height) works also as the width since its rotated
                int squareSize = (int)context.Resources.GetDimension(Resource.Dimension.eld_ruler_next_work_day_duty_signal_width);
                // The other branch uses a different size and drawable, the next-duty sign.
                layoutParams = new RelativeLayout.LayoutParams(squareSize, squareSize);
                workDayLimitTag.SetBackgroundResource(Resource.Drawable.logbook_next_duty_sign);


                // The next-duty sign sits near the right end of the time area, pulled in by a
                // resource offset, at a fixed y of 8 pixels.
                workDayLimitTag.SetX(timelineWidth - rightLabelsXOffset - context.Resources.GetDimension(Resource.Dimension.eld_ruler_next_work_day_duty_signal_offset_x));
                workDayLimitTag.SetY(8);
                // The zone runs from the work-day start to the end of the time area because
                // startDate is not the due date.
                timeBarToUpdate.setWorkStartEnd(workDayLimitStartXPos, timelineWidth - rightLabelsXOffset);
            }

            // With a violation recorded, the zone above is still set, but no reminder handler is
            // attached and the tag is never added.
            if (driverState.WorkDayLimitViolation == null)
            {
                workDayLimitTag.Click += delegate
                {
                    // Taps while driving do nothing.
                    if (driverState.IsDriving)
                    {
                        return;
                    }

                    // The tag stays unclickable while its tooltip is open. Tapping the tooltip
                    // re-enables it, and so does the delayed action below.
                    workDayLimitTag.Clickable = false;

                    var viewLayout = LayoutInflater.From(context).Inflate(Resource.Layout.logbook_start_work_day_reminder_tool_tip, null);

                    // Mutate gives this inflated view its own background drawable state, so
                    // colouring it does not change other views sharing that drawable.
                    viewLayout.Background.Mutate();

                    TextView logbook_start_work_day_reminder_text = (TextView)viewLayout.FindViewById(Resource.Id.logbook_start_work_day_reminder_text);
                    // The message shows the local due time in the localised date-time format.
                    logbook_start_work_day_reminder_text.Text = String.Format(context.GetString(Resource.String.next_work_day_limit_info), _timeManager.ToLocalDateTime(driverState.WorkDayLimitDueTime).ToString(LocalisedDateFormats.GetDateTimeFormat()));
                    // Yellow tooltip anchored to the tag.
                    var reminderToolTip = toolTipContainer.showToolTipForView(new ToolTip().withContentView(viewLayout).withColor(context.Resources.GetColor(Resource.Color.eld_yellow)), workDayLimitTag);

                    // The tag lets the delayed action find this tooltip in toolTipContainer.
                    reminderToolTip.Tag = WORK_DAY_LIMIT_TOOLTIP_TAG;
                    reminderToolTip.OnToolTipViewClicked = new OnToolTipViewClicked((ToolTipView toolTipView) =>
                    {
                        workDayLimitTag.Clickable = true;
                    });
                };

                // With notifyViolations false, the handler is still attached to the tag, but the tag is
                // never added to the view.
                if (notifyViolations)
                {
                    // Add View for the WDL
                    timeBarContainer.AddView(workDayLimitTag, layoutParams);

                    // Autoclick tooltip
                    if (isStatusWorking)
                    {
                        // The programmatic click opens the reminder at once. The Handler posts to
                        // the current thread's Looper and closes the reminder after one minute if
                        // it is still found.
                        workDayLimitTag.PerformClick();
                        var handler = new Handler();
                        Action action = () =>
                        {
                            workDayLimitTag.Clickable = true;
                            var workDayLimitToolTip = (ToolTipView)toolTipContainer.FindViewWithTag(WORK_DAY_LIMIT_TOOLTIP_TAG);
                            if (workDayLimitToolTip != null)
                            {
                                workDayLimitToolTip.remove();
                            }
                        };
                        handler.PostDelayed(action, TOOLTIP_DURATION_MS);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one violation button to layout at xPos and yPos and records it in overlays. A tap
        /// opens a red tooltip with the violation time, its message and a notes button. Button size
        /// and x depend on the violation marker style. With showTooltip, the tooltip opens at once
        /// and closes after one minute.
        /// </summary>
        public void addViolationMarker(Context context, RelativeLayout layout, List<Button> overlays, float xPos, float yPos, LogbookDriverState driverState, LogbookEntryWrapper violation, ToolTipRelativeLayout toolTipContainer, Boolean showTooltip = true, Boolean enableAddNote = true)
        {
            var violationBehavior = Main.Current.LogbookViolationBehavior;

            // Clears the container's padding, which would otherwise offset the button from its
            // computed x.
            layout.SetPadding(0, 0, 0, 0);

            RelativeLayout.LayoutParams layoutParams = null;
            int height = 0;

            Button currentMarkerButton = new Button(context);
            currentMarkerButton.SetPadding(0, 0, 0, 0);
            // The caller's overlays list receives every button, whether or not its tooltip opens
            // now.
            overlays.Add(currentMarkerButton);
            currentMarkerButton.SetY(yPos);

            // Height for violation markers
            height = (int)context.Resources.GetDimension(Resource.Dimension.eld_ruler_timeline_violation_height);
            float xCorrection;

            if (violationBehavior.GetViolationMarkerStyle() == ViolationMarkerStyle.CENSORBAR)
            {
                // the value here must be the same one as in ruler.cs violationPath Height
                layoutParams = new RelativeLayout.LayoutParams(height, height);
                currentMarkerButton.SetBackgroundResource(Resource.Drawable.logbook_violation);
                // Censor-bar markers place their left edge at xPos.
                xCorrection = xPos;
            }
            else
            {
                int criticalHeight = (int)context.Resources.GetDimension(Resource.Dimension.eld_timeline_violation_critical_height);
                // Height is 85% of the critical height, truncated by the int cast. For 45 pixels:
                // 45 minus (int)6.75, which is 45 - 6 = 39.
                layoutParams = new RelativeLayout.LayoutParams(height, criticalHeight - (int)(criticalHeight * 0.15));
                currentMarkerButton.SetBackgroundResource(Resource.Drawable.logbook_violation_critical);
                currentMarkerButton.Alpha = 0.65f;
                // Shifted left by half the button width, using integer division, so the button is
                // centred on xPos.
                xCorrection = xPos - (height / 2);
            }

            currentMarkerButton.SetX(xCorrection);
            // The button is tagged with the violation's entry ID.
            currentMarkerButton.Tag = violation.ID;

            ToolTipView violationToolTip = null;

            // Each tap inflates a fresh tooltip view, so the notes handler below is attached to a
            // new button every time.
            currentMarkerButton.Click += delegate
            {
                currentMarkerButton.Clickable = false;
                var viewLayout = LayoutInflater.From(context).Inflate(Resource.Layout.logbook_violation_tool_tip, null);

                viewLayout.Background.Mutate();

                TextView logbook_violation_tool_tip_time = (TextView)viewLayout.FindViewById(Resource.Id.logbook_violation_tool_tip_time);
                TextView logbook_violation_tool_tip_message = (TextView)viewLayout.FindViewById(Resource.Id.logbook_violation_tool_tip_message);

                // Time
                logbook_violation_tool_tip_time.Text = violation.StartTime.GetValueOrDefault().ToString(Main.TIME_FORMAT);

                //Get the violation message
                var violationMessageType = Main.Current.LogbookViolationBehavior.GetViolationTextAttribute(violation.Attributes);
                var dutyPeriodMessageType = Main.Current.LogbookViolationBehavior.GetDutyPeriodViolationTextAttribute(violation.Attributes);
                // The message uses the driver state's current rule at tap time, not at the time
                // the marker was built.
                var violationMessageText = Main.Current.LogbookRulesStrategy.LogbookLabels.GetViolationTypeText(Main.Current.DriverState.CurrentRule, violationMessageType, dutyPeriodMessageType);

                logbook_violation_tool_tip_message.Text = violationMessageText;

                Button viewNotesButton = (Button)viewLayout.FindViewById(Resource.Id.logbook_violation_tool_tip_view_notes);
                // Button text comes from the rules strategy's labels.
                viewNotesButton.Text = Main.Current.LogbookRulesStrategy.LogbookLabels.GetNotesText();

                if (enableAddNote)
                {
                    viewNotesButton.Click += delegate
                    {
                        Intent i = new Intent(context, typeof(LogbookAddNoteScreenActivity));
                        // context must be an Activity. It is cast to start
                        // LogbookAddNoteScreenActivity for a result with the ViewNote request
                        // code.
                        i.PutExtra("entry_id", violation.ID);
                        ((Activity)context).StartActivityForResult(i, Convert.ToInt16(RequestCode.ViewNote));
                    };

                    // Driving state is read when the tooltip opens. While driving, the notes
                    // button is half-transparent and disabled.
                    if (driverState.IsDriving)
                    {
                        viewNotesButton.Alpha = 0.5f;
                        viewNotesButton.Enabled = false;
                    }
                    else
                    {
                        viewNotesButton.Alpha = 1f;
                        viewNotesButton.Enabled = true;
                    }
                }
                else
                {
                    // Without add-note support, the notes button takes no space in the layout.
                    viewNotesButton.Visibility = ViewStates.Gone;
                }

                // Assigned inside the handler. The delayed removal below reads this captured
                // variable.
                violationToolTip = toolTipContainer.showToolTipForView(new ToolTip().withContentView(viewLayout).withColor(context.Resources.GetColor(Resource.Color.eld_offduty_red)), currentMarkerButton);
                violationToolTip.OnToolTipViewClicked = new OnToolTipViewClicked((ToolTipView toolTipView) =>
                {
                    currentMarkerButton.Clickable = true;
                });
            };

            layout.AddView(currentMarkerButton, layoutParams);

            if (showTooltip)
            {
                // PerformClick runs the handler synchronously, so violationToolTip is set before
                // the action is posted. After one minute the action re-enables the button and
                // removes the tooltip.
                currentMarkerButton.PerformClick();
                var handler = new Handler();
                Action action = () =>
                {
                    currentMarkerButton.Clickable = true;
                    violationToolTip.remove();
                };
                handler.PostDelayed(action, TOOLTIP_DURATION_MS);
            }

        }

        /// <summary>
        /// Returns a new outer RelativeLayout holding an inner layout tagged TIMELINE_TAG plus the
        /// day key, placed at xPos and yPos with size gridWidth by height. The timelineLayout
        /// argument is replaced by the new inner layout, so callers look it up by tag.
        /// </summary>
        private RelativeLayout createTimelineContainer(Context context, RelativeLayout timelineLayout, DateTime logStartTime, float xPos, float yPos, int gridWidth, int height)
        {
            RelativeLayout sourceLayout = new RelativeLayout(context);
            sourceLayout.SetPadding(0, 0, 0, 0);

            string dateKey = logStartTime.ToString(Main.DATE_FORMAT_SORT);
            timelineLayout = new RelativeLayout(context);
            // This tag is the only handle callers have on the inner layout.
            timelineLayout.Tag = TIMELINE_TAG + dateKey;
            timelineLayout.SetX(xPos);
            timelineLayout.SetY(yPos);
            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(gridWidth, height);

            sourceLayout.AddView(timelineLayout, layoutParams);

            return sourceLayout;
        }

        /// <summary>
        /// BAR draws TimelineBar views, with the work-day-limit zone on the last day. RULER draws
        /// TimelineRuler views.
        /// </summary>
        public enum TimelineStyle
        {
            BAR,
            RULER
        }
    }
}
