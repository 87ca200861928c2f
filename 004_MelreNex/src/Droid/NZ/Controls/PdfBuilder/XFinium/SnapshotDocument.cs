/*
 * Builds a PDF logbook report with the XFinium library. It draws a title and ID header, then a
 * two-column driver and organisation summary with period totals. Next come per-day sections, each
 * holding a timeline image, a column table of entries with their notes and work-day totals.
 * Footers go on every page. WritePeriodSummarySection sets the shared currentYpos that
 * WriteDetailSection then advances, and entry drawing records which pages need the legend before
 * WriteFooter reads that set. So the Write methods depend on being called in that order, and
 * GetPdfDocument closes each page's graphics and wraps the document for output.
 */
using Android.Graphics;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using Cirrious.CrossCore;
using Java.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xfinium.Pdf;
using Xfinium.Pdf.Graphics;
using Font = Xfinium.Pdf.Graphics.PdfFont;
using TimeZone = Java.Util.TimeZone;

namespace MelreNex.Droid.NZ.Controls.PdfBuilder.XFinium
{
    /// <summary>
    /// Acts both as the page creator handed to the line, text and image writer helpers and as the
    /// snapshot document whose output type is PdfOutputInfo.
    /// </summary>
    public class SnapshotDocument : PdfPageCreator<PdfPage>, ISnapshotPdfDocument<PdfOutputInfo>
    {
        #region Member Variables
        /// <summary>
        /// Running totals for the work day being drawn; WriteDetailSection makes one instance,
        /// writeSingleEntrySection adds to it and DrawWorkDaySummary prints and clears it.
        /// </summary>
        private class DaySummaryInfo
        {
            public int TotalViolations { get; set; }
            /// <summary>
            /// Holds seconds: each closed work entry adds its duration's TotalSeconds, and the sum
            /// goes to FormatDuration unchanged.
            /// </summary>
            public double TotalHoursWorkedInSeconds { get; set; }

            /// <summary>
            /// Zeroes both totals so the next work day counts from nothing.
            /// </summary>
            internal void Reset()
            {
                this.TotalViolations = 0;
                this.TotalHoursWorkedInSeconds = 0;
            }
        }

        private readonly ICommonFunctions _commonFunctions;
        private readonly ITimeManager _timeManager;

        /// <summary>
        /// One-based page numbers, as returned by GetCurrentPageNumber, on which a manual or
        /// violation entry was drawn; being a set, a page with several such entries is stored once,
        /// and WriteFooter draws the legend only on these pages.
        /// </summary>
        HashSet<int> showFooterLegendForPage = new HashSet<int>();
        PdfFixedDocument doc;
        PdfPageLayoutInfo pageLayoutInfo;
        LogbookSnapshotModel snapshot;
        /// <summary>
        /// Keyed by a date string in Main.DATE_FORMAT_SORT; each value pairs the day's timeline
        /// ruler view with that day's entries, and both the detail section and the look-ahead map
        /// walk the keys in the dictionary's enumeration order.
        /// </summary>
        Dictionary<string, KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>>> data;

        PdfGenerationContext context;
        /// <summary>
        /// Vertical drawing position shared between WritePeriodSummarySection and
        /// WriteDetailSection; it stays 0 until the summary section sets it.
        /// </summary>
        double currentYpos;
        #endregion
        /// <inheritdoc/>
        public SnapshotDocument(PdfGenerationContext context)
        {
            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _timeManager = Mvx.Resolve<ITimeManager>();
            doc = new PdfFixedDocument();
            // The first page is added before the layout info so its height and width can size
            // every later layout calculation.
            var firstPage = CreateNewPage();

            pageLayoutInfo = new PdfPageLayoutInfo();
            pageLayoutInfo.Height = firstPage.Height;
            pageLayoutInfo.Width = firstPage.Width;
            pageLayoutInfo.MarginTop = ReportStyleOptions.INSTANCE.PageMarginTop;
            pageLayoutInfo.MarginBottom = ReportStyleOptions.INSTANCE.PageMarginBottom;
            pageLayoutInfo.MarginLeft = ReportStyleOptions.INSTANCE.PageMarginLeft;
            pageLayoutInfo.MarginRight = ReportStyleOptions.INSTANCE.PageMarginRight;

            // The context itself is also kept because the time zone, locale and registration
            // number are read from it later.
            snapshot = context.Snapshot;
            data = context.Data;
            this.context = context;
        }

        #region Interface Methods
        /// <inheritdoc/>
        public PdfPage CreateNewPage()
        {
            return doc.Pages.Add();
        }

        /// <inheritdoc/>
        public int GetCurrentPageNumber()
        {
            // The page count doubles as the number of the last page, since numbering starts at 1.
            return doc.Pages.Count;
        }

        /// <inheritdoc/>
        public int GetNextPageNumber()
        {
            return doc.Pages.Count + 1;
        }

        /// <inheritdoc/>
        public PdfPage GetCurrentPage()
        {
            // With no pages, null is returned instead of indexing position -1.
            if (doc.Pages.Count == 0)
            {
                return null;
            }
            return doc.Pages[doc.Pages.Count - 1];
        }

        /// <inheritdoc/>
        public void WriteTitleHeader()
        {
            // Only CompletedWorkPeriod gets its own title; every other snapshot type uses the
            // snapshot title.
            if (snapshot.SnapshotType == LogbookSnapshotType.CompletedWorkPeriod)
            {
                GetCurrentPage().Graphics.DrawString("Completed Work Period Report", ReportStyleOptions.INSTANCE.TitleFont, ReportStyleOptions.INSTANCE.Brush, 20, 20);
            }
            else
            {
                GetCurrentPage().Graphics.DrawString("Logbook Snapshot Report", ReportStyleOptions.INSTANCE.TitleFont, ReportStyleOptions.INSTANCE.Brush, 20, 20);
            }
                // The double rule sits 40 points below the title font size; for example a size of
                // 18 puts it at y 58.
                double lineY = ReportStyleOptions.INSTANCE.TitleFont.Size + 40;
            PdfLineWriter.DrawDoubleLineWithAutoPageBreak(this, pageLayoutInfo, ReportStyleOptions.INSTANCE.LinePen, 10, lineY, pageLayoutInfo.GetMaxX());
        }

        /// <inheritdoc/>
        public void WriteSubTitleHeader()
        {
            PdfGraphics g = GetCurrentPage().Graphics;

            // "Snapshot ID" is used only for the Snapshot type; any other type is labelled "Report
            // ID".
            var snapshotIdText = (LogbookSnapshotType.Snapshot.Equals(snapshot.SnapshotType) ? "Snapshot ID : " : "Report ID : ") + snapshot.SnapshotIdentifier;
            g.DrawString(snapshotIdText, ReportStyleOptions.INSTANCE.SubTitleFont, ReportStyleOptions.INSTANCE.Brush, 20, 50);

            var options = new PdfStringLayoutOptions();
            options.HorizontalAlign = PdfStringHorizontalAlign.Right;
            // The right-aligned box runs from x 320 to 20 points short of the page width, so the
            // text ends 20 points from the right edge; on a 612-wide page the box is 272 wide.
            options.Width = pageLayoutInfo.Width - 20 - 320;
            options.X = 320;
            options.Y = 50;

            var appearanceOptions = new PdfStringAppearanceOptions();
            appearanceOptions.Font = ReportStyleOptions.INSTANCE.SubTitleFont;
            appearanceOptions.Brush = ReportStyleOptions.INSTANCE.Brush;

            // Without a registration number nothing is drawn on the right side.
            if (!String.IsNullOrEmpty(context.LogbookRegistrationNo))
            {
                g.DrawString("NZTA Approval # : " + context.LogbookRegistrationNo, appearanceOptions, options);
            }
        }

        /// <inheritdoc/>
        public void WriteReportSummarySection()
        {
        }

        /// <inheritdoc/>
        public void WritePeriodSummarySection()
        {
            // The summary block starts 20 points below the top margin, and the y it returns
            // becomes the starting point for the detail section.
            currentYpos = DrawHeader(this, pageLayoutInfo, snapshot, context.TimeZone, context.Locale, pageLayoutInfo.MarginTop + 20);
        }

        /// <inheritdoc/>
        public void WriteDetailSection()
        {
			TimelineRuler ruler = null;

			MemoryStream stream = null;
            List<LogbookEntryWrapper> entries = new List<LogbookEntryWrapper>();
            // This initial value is overwritten by the parsed key before any use.
            DateTime timelineDate = _timeManager.CurrentDateTimeLocal;
			LogbookEntryWrapper entry = null;
			DaySummaryInfo daySummaryInfo = new DaySummaryInfo();

            // Built over all days at once so the last entry of one date can see that the first
            // entry of the next date starts a new work day.
            Dictionary<string, bool?> isNewWorkDayMap = createLookAheadMapForNewWorkDay(this.data);
            bool isFirstItemForADay;
            foreach (var key in data.Keys)
            {
                isFirstItemForADay = false;

                // The key must match Main.DATE_FORMAT_SORT exactly or ParseExact throws a
                // FormatException; the null provider means the current culture is used.
                timelineDate = DateTime.ParseExact(key, Main.DATE_FORMAT_SORT, null);
                ruler = data[key].Key;

                var logbookListItemInfos = data[key].Value;

                // The ruler view is rendered at twice its 600 by 75 size, giving 1200 by 150
                // pixels; DrawTimeline scales the PNG to the content width by its aspect ratio, so
                // the extra pixels only add sharpness.
                var desiredScale = 2;
                var imageWidth = 600 * desiredScale;
                var imageHeight = 75 * desiredScale;
                Bitmap bitmap = ViewHelper.GetBitmapFromView(imageWidth, imageHeight, ruler);
                // The bitmap is compressed into a PNG stream first, because Recycle frees its
                // native pixel memory.
                stream = GetStreamFromBitmap(bitmap);
                bitmap.Recycle();

                foreach (var item in logbookListItemInfos)
                {
                    // The timeline and table header are drawn just before a day's first entry, so
                    // a date with an empty entry list draws nothing, not even its timeline.
                    if (!isFirstItemForADay)
                    {
                        currentYpos = DrawTimeline(this, pageLayoutInfo, timelineDate, stream, currentYpos);
                        currentYpos = DrawTableHeader(this, pageLayoutInfo, currentYpos);
                        isFirstItemForADay = true;
                    }

                    // Totals are added to the shared daySummaryInfo before the look-ahead check,
                    // so a summary drawn below includes this entry; totals are not reset at date
                    // boundaries, only when a summary is printed.
                    writeSingleEntrySection(ref currentYpos, ref entry, item, daySummaryInfo);

                    //check the work day switch to see whether it's the end of a work day
                    if(IsNextEntryANewWorkDay(item.ID, isNewWorkDayMap))
                    {
                        // DrawWorkDaySummary also resets daySummaryInfo, so the next work day's
                        // entries start from zero.
                        currentYpos = DrawWorkDaySummary(this, pageLayoutInfo, currentYpos, daySummaryInfo);
                    }
                }
            }


        }

        /// <summary>
        /// Create a map with instance identifier as key and a boolean introducing if it's a new day
        /// It helps to determine whether we are about to show another work day soon or not.
        /// </summary>
        /// <param name="data">all data collection from snapshot</param>
        private Dictionary<string, bool?> createLookAheadMapForNewWorkDay(Dictionary<string, KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>>> data)
        {
            // Flattens entries in the same key order WriteDetailSection walks, so the next element
            // here is the next entry drawn.
            List<LogbookEntryWrapper> totalEntries = new List<LogbookEntryWrapper>();
            foreach (var key in data.Keys)
            {
                KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>> value = data[key];
                foreach (var item in value.Value)
                {
                    totalEntries.Add(item);
                }
            }

            Dictionary<string, bool?> mapInstanceToIsNewWorkDay = new Dictionary<string, bool?>();
            for (int i = 0; i < totalEntries.Count; i++)
            {
                LogbookEntryWrapper item = totalEntries[i];
                bool isNewWorkDay = false;

                // Example: for entries A, B, C where C is a NewWorkDay event, B maps to true, so
                // B's day summary is drawn before C's row.
                if (i + 1 < totalEntries.Count &&
                    totalEntries[i + 1].EventType == LogbookEventType.NewWorkDay)
                {
                    isNewWorkDay = true;
                }

                // For a completed work period the final entry also closes the day so its totals
                // print; for other types the last day ends without a summary.
                if (snapshot.SnapshotType == LogbookSnapshotType.CompletedWorkPeriod &&
                    i + 1 == totalEntries.Count)
                {
                    isNewWorkDay = true;
                }

                // Add throws an ArgumentException if two entries share an ID.
                mapInstanceToIsNewWorkDay.Add(item.ID, isNewWorkDay);
            }
            return mapInstanceToIsNewWorkDay;
        }

        private bool IsNextEntryANewWorkDay(string instanceIdentifier, Dictionary<string, bool?> isNewWorkDayMap)
        {
            // The indexer throws KeyNotFoundException for an unknown ID; a null value counts as
            // false.
            bool? switchIsNewWorkDay = isNewWorkDayMap[instanceIdentifier];
            return switchIsNewWorkDay.HasValue && switchIsNewWorkDay.Value;
        }

        /// <summary>
        /// Writes a single listitem, taking care of the page space
        /// </summary>
        private void writeSingleEntrySection(ref double yPos, ref LogbookEntryWrapper entry, LogbookEntryWrapper entryWithNotes, DaySummaryInfo daySummaryInfo)
        {
            entry = entryWithNotes;
            // Work entries add their duration to the day total, violations add one to the count,
            // and any other event type is only drawn.
            if (entry.EventType.IsWork())
            {
                // A missing start time falls back to DateTime.MinValue. An entry with no end time
                // is still open and adds nothing to the day total.
                if (entry.EndTime.HasValue)
                {
                    // Example: a cleaned start of 08:00 and end of 10:30 give a 2.5 hour span, so
                    // 9000 seconds are added.
                    var duration = _commonFunctions.CleanTime(entry.EndTime ?? DateTime.MinValue) - _commonFunctions.CleanTime(entry.StartTime ?? DateTime.MinValue);
                    daySummaryInfo.TotalHoursWorkedInSeconds += duration.TotalSeconds;
                }
            }
            else if (entry.EventType == LogbookEventType.Violation)
            {
                daySummaryInfo.TotalViolations += 1;
            }

            // The entry row is drawn first and its notes, if any, below it.
            yPos = DrawEntryDetails(this, pageLayoutInfo, yPos, entry);
            yPos = DrawEntryNotes(this, pageLayoutInfo, yPos, entryWithNotes.AssociatedNotes);
        }

        /// <inheritdoc/>
        public void WriteFooter()
        {
            // Taken once before the loop; footers are drawn straight onto each page's graphics,
            // not through CreateNewPage, so the total stays fixed.
            int totalPages = GetCurrentPageNumber();

            for (int k = 0; k < totalPages; k++)
            {
                PdfPage page = doc.Pages[k];
                int pageNumber = k + 1;

                writeFooterLegend(page, pageNumber);

                writePageNumber(pageNumber, totalPages, page);

                // Page 1 gets no ID in its footer; the subtitle header draws the ID at the top of
                // the first page.
                if (pageNumber > 1)
                {
                    writeSnapshotIdentifierOnFooter(page);
                }
            }
        }

        private void writeFooterLegend(PdfPage page, int pageNumber)
        {
            if (showFooterLegendForPage.Contains(pageNumber))
            {
                StringBuilder manulaEntryLegendBuilder = new StringBuilder();
                manulaEntryLegendBuilder.Append("* Manually Entered");

                // The two legend lines sit 50 and 40 points above the page bottom, clear of the
                // page number and ID line at 20.
                page.Graphics.DrawString(manulaEntryLegendBuilder.ToString(), ReportStyleOptions.INSTANCE.LegendFont, ReportStyleOptions.INSTANCE.Brush, 20, page.Height - 50);
                page.Graphics.DrawString("  Violation Markers", ReportStyleOptions.INSTANCE.LegendFont, ReportStyleOptions.INSTANCE.Brush, 20, page.Height - 40);
                var violationFont = new PdfStandardFont(PdfStandardFontFace.Helvetica, 4);
                // A 4-point red glyph is drawn at x 20 on the second legend line; the two leading
                // spaces in that label leave room for it.
                page.Graphics.DrawString("¦", violationFont, ReportStyleOptions.INSTANCE.RedBrush, 20, page.Height - 40);
            }
        }

        private void writeSnapshotIdentifierOnFooter(PdfPage page)
        {
            // Uses the same label rule as the subtitle header: "Snapshot ID" for the Snapshot
            // type, "Report ID" otherwise.
            var snapshotIdText = string.Format((LogbookSnapshotType.Snapshot.Equals(snapshot.SnapshotType) ? "Snapshot ID : " : "Report ID : ") + "{0}", snapshot.SnapshotIdentifier);
            var snapshotIdTextY = page.Height - 20;
            var snapshotIdTextX = 20;
            page.Graphics.DrawString(snapshotIdText, ReportStyleOptions.INSTANCE.PageNumberFont, new PdfBrush(), snapshotIdTextX, snapshotIdTextY);
        }

        private void writePageNumber(int currentPage, int totalPages, PdfPage page)
        {
            var pageNumber = string.Format("Page {0} of {1}", currentPage, totalPages);

            var options = new PdfStringLayoutOptions();
            options.HorizontalAlign = PdfStringHorizontalAlign.Right;
            // The box spans from x 0 to 30 points short of the page width, so the right-aligned
            // page number ends 30 points from the right edge.
            options.Width = pageLayoutInfo.Width - 30;
            options.X = 0;
            options.Y = page.Height - 20;

            var appearanceOptions = new PdfStringAppearanceOptions();
            appearanceOptions.Font = ReportStyleOptions.INSTANCE.PageNumberFont;
            appearanceOptions.Brush = new PdfBrush();

            page.Graphics.DrawString(pageNumber, appearanceOptions, options);
        }

        /// <inheritdoc/>
        public PdfOutputInfo GetPdfDocument()
        {
            // Compresses and closes every page's graphics, so this belongs after all drawing,
            // footers included.
            for (int i = 0; i < GetCurrentPageNumber(); i++) {
                doc.Pages[i].Graphics.CompressAndClose();
            }

            var pdfOutputList = new List<PdfOutputInfo>();
            pdfOutputList.Add(new PdfOutputInfo(doc, "xfinium.snapshot.pdf"));
            // The list holds exactly one item, so the call returns that single output wrapping the
            // document.
            return pdfOutputList.ToArray()[0];
        }

		/// <summary>
		/// Any exception makes this return null instead of a stream.
		/// </summary>
		private static MemoryStream GetStreamFromBitmap(Bitmap bitmap)
        {
            try
            {
                var stream = new MemoryStream();

                // PNG is lossless, so the quality value of 100 has no effect on the output.
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);

                stream.Flush();

                // The copied bytes go into a read-only stream positioned at 0, so the PNG reader
                // starts at the beginning without a Seek.
                var newStream = new MemoryStream(stream.ToArray(),false);
                stream.Close();

                return newStream;
                
            }
            catch (Exception) {
            }
            return null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lays out two columns, driver details from x 20 and organisation details from x 320, each
        /// tracking its own y; the lower of the two decides where the rule and totals go, and the
        /// return is the y for the next section.
        /// </summary>
        private static double DrawHeader(PdfPageCreator<PdfPage> pageCreator, PdfPageLayoutInfo pageLayoutInfo, LogbookSnapshotModel snapshot, TimeZoneInfo timeZone, Locale locale, double yPos)
        {
            var commonFunctions = Mvx.Resolve<ICommonFunctions>();
            var timeManager = Mvx.Resolve<ITimeManager>();

            var pdfPage = pageCreator.GetCurrentPage();

            yPos += 10;
            // before_yPos0 tracks the left column while yPos tracks the right column.
            double before_yPos0 = yPos;
            // top driver details
            pdfPage.Graphics.DrawString("Driver : ", ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 20, before_yPos0);
            // The name wraps in a 250-wide box from x 60, next to the label, and the returned y is
            // the bottom of the wrapped text.
            before_yPos0 = PdfTextWriter.DrawWrapppedText(pageCreator, pageLayoutInfo, ReportStyleOptions.INSTANCE.Brush, ReportStyleOptions.INSTANCE.HeaderFont, $"{snapshot.DriverFirstName} {snapshot.DriverLastName}", 60, before_yPos0, 250);
            before_yPos0 += 10;

            pdfPage.Graphics.DrawString("Licence : " + snapshot.DriverLicenseNumber, ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 20, before_yPos0);
            before_yPos0 += 10;

            // A single space is drawn when the organisation name or address is missing.
            pdfPage.Graphics.DrawString(snapshot.OrgName ?? " ", ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 320, yPos);
            yPos = PdfTextWriter.DrawWrapppedText(pageCreator, pageLayoutInfo, ReportStyleOptions.INSTANCE.Brush, ReportStyleOptions.INSTANCE.HeaderFont, snapshot.OrgAddress ?? " ", 320, yPos + 15, 250);

            //get the max of y pos for remaining sections
            if (before_yPos0 > yPos)
            {
                yPos = before_yPos0;
            }
            yPos += 10;

            yPos = PdfLineWriter.DrawLineWithAutoPageBreak(pageCreator, pageLayoutInfo, ReportStyleOptions.INSTANCE.LinePen, 10, yPos, pageLayoutInfo.GetMaxX());
            yPos += 15;

            // Both branches draw three rows 20 points apart from yPos; a completed period puts the
            // totals on the left and the time zone and period bounds on the right, while other
            // types put the start and totals on the left and the time zone, snapshot time and
            // officer on the right.
            if (snapshot.SnapshotType == LogbookSnapshotType.CompletedWorkPeriod)
            {
                pdfPage.Graphics.DrawString("Total Hours Worked : " + commonFunctions.FormatDuration(snapshot.TotalMinutesWorked, true), ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 20, yPos);

                pdfPage.Graphics.DrawString("Total Violations : " + snapshot.TotalNumberViolations, ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 20, yPos + 20);

                // new Date() is the current instant, and GetFormattedTimeZoneInfo only checks it
                // against null.
                pdfPage.Graphics.DrawString("Time Zone : " + GetFormattedTimeZoneInfo(new Date(), timeZone, locale), ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 320, yPos);

                // If the conversion yields no value, GetValueOrDefault prints DateTime.MinValue in
                // Main.DATETIME_FORMAT.
                pdfPage.Graphics.DrawString("Start of Cumulative Work Period : " + timeManager.ToLocalDateTime(snapshot.StartOfPeriod).GetValueOrDefault().ToString(Main.DATETIME_FORMAT), ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 320, yPos + 20);

                pdfPage.Graphics.DrawString("End of Cumulative Work Period : " + timeManager.ToLocalDateTime(snapshot.SnapshotTime).GetValueOrDefault().ToString(Main.DATETIME_FORMAT), ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 320, yPos + 40);
            }
            else
            {
                pdfPage.Graphics.DrawString("Start of Cumulative Work Period : " + timeManager.ToLocalDateTime(snapshot.StartOfPeriod).GetValueOrDefault().ToString(Main.DATETIME_FORMAT), ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 20, yPos);

                pdfPage.Graphics.DrawString("Total Hours Worked : " + commonFunctions.FormatDuration(snapshot.TotalMinutesWorked, true), ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 20, yPos + 20);

                pdfPage.Graphics.DrawString("Total Violations : " + snapshot.TotalNumberViolations, ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 20, yPos + 40);

                pdfPage.Graphics.DrawString("Time Zone : " + GetFormattedTimeZoneInfo(new Date(), timeZone, locale), ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 320, yPos);

                pdfPage.Graphics.DrawString("Snapshot Time : " + timeManager.ToLocalDateTime(snapshot.SnapshotTime).GetValueOrDefault().ToString(Main.DATETIME_FORMAT), ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 320, yPos + 20);

                pdfPage.Graphics.DrawString("Enforcement Officer : " + snapshot.RequestedBy, ReportStyleOptions.INSTANCE.HeaderFont, ReportStyleOptions.INSTANCE.Brush, 320, yPos + 40);
            }
            //final y pos for the summar section
            return yPos + 35;
        }

        /// <summary>
        /// These column positions and widths must match those in DrawEntryDetails so the header
        /// lines up with the rows: 20 to 120, 125 to 265, 270 to 325, 330 to 435 and 440 to 615.
        /// </summary>
        private static double DrawTableHeader(PdfPageCreator<PdfPage> pageCreator, PdfPageLayoutInfo pageLayoutInfo, double yPos)
        {
            var tableDef = new PdfTextColumnDef[5];
            tableDef[0] = new PdfTextColumnDef();
            tableDef[1] = new PdfTextColumnDef();
            tableDef[2] = new PdfTextColumnDef();
            tableDef[3] = new PdfTextColumnDef();
            tableDef[4] = new PdfTextColumnDef();

            tableDef[0].X = 20;
            tableDef[0].Width = 100;

            tableDef[1].X = 125;
            tableDef[1].Width = 140;

            tableDef[2].X = 270;
            tableDef[2].Width = 55;

            tableDef[3].X = 330;
            tableDef[3].Width = 105;

            tableDef[4].X = 440;
            tableDef[4]. Width = 175;

            // The unit comes from the configured country code, which DrawEntryDetails also uses to
            // convert odometer readings.
            var distanceUnit = LocalisedDistance.GetDistanceUnit(Mvx.Resolve<IAppConfigurationManager>().CountryCode);
            tableDef[0].Text = "Time";
            tableDef[1].Text = "Activity";
            tableDef[2].Text = "Duration";
            tableDef[3].Text = "Vehicle / Reading (" + distanceUnit + ")";
            tableDef[4].Text = "Location";

            var tableHeaderStyle = new PdfStringAppearanceOptions();
            tableHeaderStyle.Brush = ReportStyleOptions.INSTANCE.Brush;
            tableHeaderStyle.Font = ReportStyleOptions.INSTANCE.StandardFont;

            yPos = PdfTextWriter.DrawWrapppedTextInColumnsWithAutoPageBreaks(pageCreator, pageLayoutInfo, tableHeaderStyle, tableDef, yPos);
            // The underline sits 5 points below the header text and is inset 20 points on each
            // side.
            yPos = PdfLineWriter.DrawLineWithAutoPageBreak(pageCreator, pageLayoutInfo, ReportStyleOptions.INSTANCE.LinePen, 20, yPos + 5, pageLayoutInfo.GetMaxX() - 20);

            return yPos;
        }

        private static double DrawTimeline(PdfPageCreator<PdfPage> pageCreator, PdfPageLayoutInfo pageLayoutInfo, DateTime timelineDate, MemoryStream imageStream, double yPos)
        {
            // A 30-point gap is added before the separator line above each day.
            yPos += 30;
            try
            {
                yPos = PdfLineWriter.DrawLineWithAutoPageBreak(pageCreator, pageLayoutInfo, ReportStyleOptions.INSTANCE.LinePen, 10, yPos, pageLayoutInfo.GetMaxX());

                // Prints the weekday name followed by the date in Main.DATE_FORMAT inside
                // parentheses, 20 points below the separator.
                yPos = PdfTextWriter.DrawWrapppedText(pageCreator, pageLayoutInfo, ReportStyleOptions.INSTANCE.Brush, ReportStyleOptions.INSTANCE.TimelineHeaderFont, timelineDate.ToString("dddd (" + Main.DATE_FORMAT + ")"), 20, yPos + 20, 200);

                PdfPngImage pngImage = new PdfPngImage(imageStream);

                // Example: a 1200 by 150 image gives a ratio of 0.125, so a 500-point content
                // width is drawn 62.5 points high.
                double imageRatio = (double)pngImage.Height / pngImage.Width;

                double drawWidth = pageLayoutInfo.Width - pageLayoutInfo.MarginLeft - pageLayoutInfo.MarginRight;
                double drawHeight = drawWidth * imageRatio;

                yPos = PdfImageWriter.DrawImage(pageCreator, pageLayoutInfo, pngImage, pageLayoutInfo.MarginLeft, yPos + 30, drawWidth, drawHeight);
            }
            catch (Exception)
            {
            }
            // If any step throws, yPos stays at the last completed step and the final 30-point gap
            // is still added.
            return yPos + 30;
        }

		/// <summary>
		/// An instance method, unlike the other draw helpers, because it uses _commonFunctions and
		/// records legend pages in showFooterLegendForPage.
		/// </summary>
		private double DrawEntryDetails(PdfPageCreator<PdfPage> pageCreator, PdfPageLayoutInfo pdfPageLayoutInfo, double yPos, LogbookEntryWrapper entry)
        {
            yPos += ReportStyleOptions.INSTANCE.EntryMarginTop;

            // The view info supplies the time range, event text and duration shown in the row.
            LogbookListItemViewInfo info = ViewHelper.GetListItemViewInfo(entry, Mvx.Resolve<IAppConfigurationManager>().CountryCode);

            var vehicleRegoText = string.Empty;
            // The vehicle column shows the rego, plus " / " and the odometer when a reading
            // exists; an odometer reading without a rego is not shown.
            if (!String.IsNullOrEmpty(entry.VehicleRego))
            {

                var vehicleDetails = new StringBuilder(entry.VehicleRego);
                if (entry.OdoReading.HasValue) {

                    // The reading is stored in kilometres and converted to the unit for the
                    // country code before formatting.
                    var distanceForDisplay = LocalisedDistance.ConvertKmForDisplayToUserLocale(Mvx.Resolve<IAppConfigurationManager>().CountryCode, entry.OdoReading.GetValueOrDefault());
                    vehicleDetails.Append(" / ").Append(_commonFunctions.FormatOdometer(distanceForDisplay));
                }

                vehicleRegoText = vehicleDetails.ToString();
            }

            
            PdfPage page = pageCreator.GetCurrentPage();

            var tableDef = new PdfTextColumnDef[5];
            tableDef[0] = new PdfTextColumnDef();
            tableDef[1] = new PdfTextColumnDef();
            tableDef[2] = new PdfTextColumnDef();
            tableDef[3] = new PdfTextColumnDef();
            tableDef[4] = new PdfTextColumnDef();

            tableDef[0].X = 20;
            tableDef[0].Width = 100;

            tableDef[1].X = 125;
            tableDef[1].Width = 140;

            tableDef[2].X = 270;
            tableDef[2].Width = 55;

            tableDef[3].X = 330;
            tableDef[3].Width = 105;

            tableDef[4].X = 440;
            tableDef[4].Width = 175;

            var entryTypeText = info.EventTypeText;

            // The asterisk matches the "* Manually Entered" footer legend.
            if (LogbookEntryType.Manual.Equals(entry.EntryType))
            {
                entryTypeText += " *";
            }

            if (LogbookEntryType.Manual.Equals(entry.EntryType) ||
                LogbookEventType.Violation.Equals(entry.EventType))
            {
                // Records the page that is current before the row is drawn.
                showFooterLegendForPage.Add(pageCreator.GetCurrentPageNumber());
            }

            // Null texts become empty strings so every column gets a non-null value.
            tableDef[0].Text = NullToEmpty(info.FromToDurationTextNoDate);
            tableDef[1].Text = NullToEmpty(entryTypeText);
            tableDef[2].Text = NullToEmpty(info.DurationText);
            tableDef[3].Text = NullToEmpty(vehicleRegoText);
            tableDef[4].Text = NullToEmpty(entry.ManualLocationText);


            //cell text style
            PdfStringAppearanceOptions tableHeaderStyle = new PdfStringAppearanceOptions();
            tableHeaderStyle.Brush = ReportStyleOptions.INSTANCE.Brush;
            tableHeaderStyle.Font = ReportStyleOptions.INSTANCE.StandardFont;

            yPos = PdfTextWriter.DrawWrapppedTextInColumnsWithAutoPageBreaks(pageCreator, pdfPageLayoutInfo, tableHeaderStyle, tableDef, yPos);

            return yPos;
        }

        private static String NullToEmpty(String str)
        {
            if (str == null)
            {
                return String.Empty;
            }
            return str;
        }


        /// <summary>
        /// notes must be non-null because Count is read directly; an empty list returns yPos
        /// unchanged.
        /// </summary>
        private static double DrawEntryNotes(PdfPageCreator<PdfPage> pageCreator, PdfPageLayoutInfo pageLayoutInfo, double yPos, List<LogbookNote> notes)
        {
            if (notes.Count > 0)
            {
                yPos += ReportStyleOptions.INSTANCE.NoteLabelMarginTop;

                // The label text comes from the logbook rules strategy and wraps in a 300-wide box
                // at x 30.
                yPos = PdfTextWriter.DrawWrapppedText(pageCreator, pageLayoutInfo, ReportStyleOptions.INSTANCE.GrayBrush, ReportStyleOptions.INSTANCE.NoteTextFont, Main.Current.LogbookRulesStrategy.LogbookLabels.GetNotesText() + " :", 30, yPos, 300);

                yPos += 5;

                var sb = new StringBuilder();
                foreach (var item in notes)
                {
                    // Each note becomes one bullet line, and all lines are joined into a single
                    // block so the wrapping helper lays them out together.
                    sb.Append('•').Append(" ").Append(item.Note).Append("\n");
                }

                var noteBulletX = 30;
                // The list runs from x 30 to 20 points short of the layout's maximum x.
                var noteListWidth = pageLayoutInfo.GetMaxX() - noteBulletX - 20;
                yPos = PdfTextWriter.DrawWrapppedText(pageCreator, pageLayoutInfo, ReportStyleOptions.INSTANCE.GrayBrush, ReportStyleOptions.INSTANCE.NoteTextFont, sb.ToString(), noteBulletX, yPos, noteListWidth);

                yPos += ReportStyleOptions.INSTANCE.NoteLabelMarginTop;
            }
            return yPos;
        }

        private static double DrawWorkDaySummary(PdfPageCreator<PdfPage> pageCreator, PdfPageLayoutInfo pageLayoutInfo, double yPos, DaySummaryInfo daySummaryInfo)
        {
            var commonFunction = Mvx.Resolve<ICommonFunctions>();
            yPos += 10;

            // The summary block is placed at x 450, and the double rule above it is positioned
            // from that value.
            var rightMargin = 450;
            yPos = PdfLineWriter.DrawDoubleLineWithAutoPageBreak(pageCreator, pageLayoutInfo, ReportStyleOptions.INSTANCE.LinePen, rightMargin - 5, yPos, pageLayoutInfo.GetMaxX() - rightMargin + 5);

            // The day total is passed in seconds, and each line's y continues from the previous
            // wrapped text plus a small gap.
            yPos = PdfTextWriter.DrawWrapppedText(pageCreator, pageLayoutInfo, ReportStyleOptions.INSTANCE.Brush, ReportStyleOptions.INSTANCE.StandardFont, "Total Hours Worked : " + commonFunction.FormatDuration(daySummaryInfo.TotalHoursWorkedInSeconds, true), rightMargin, yPos + 10, 200);
            yPos = PdfTextWriter.DrawWrapppedText(pageCreator, pageLayoutInfo, ReportStyleOptions.INSTANCE.Brush, ReportStyleOptions.INSTANCE.StandardFont, "Violations : " + daySummaryInfo.TotalViolations, rightMargin, yPos + 5, 200);

            yPos += 10;

            //new day - reset info
            daySummaryInfo.Reset();

            return yPos;
        }

		/// <summary>
		/// Returns an empty string when the date or zone is null; otherwise it appends the zone's
		/// display name and then its base offset in parentheses with no space, so a 12-hour offset
		/// reads "(12:00:00)".
		/// </summary>
		private static String GetFormattedTimeZoneInfo(Date date, TimeZoneInfo z, Locale locale)
		{
			if (date == null || z == null)
			{
				return "";
			}
			StringBuilder timezoneDetail = new StringBuilder();
            timezoneDetail.Append(z.DisplayName);
            timezoneDetail.Append("(");
            timezoneDetail.Append(z.BaseUtcOffset);
            timezoneDetail.Append(")");
			return timezoneDetail.ToString();
		}
		#endregion
	}
}
