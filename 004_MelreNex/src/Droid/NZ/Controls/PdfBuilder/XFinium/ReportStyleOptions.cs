/*
 * Holds the report's fonts, brushes, pen and spacing as read-only properties. They are built once
 * in the static INSTANCE, so every caller that reads them shares the same objects, and nothing can
 * change them after construction.
 */
using Xfinium.Pdf.Graphics;

namespace MelreNex.Droid.NZ.Controls.PdfBuilder.XFinium
{
    /// <summary>
    /// Fonts, brushes, pens and margins of the snapshot report, one shared instance.
    /// </summary>
    public class ReportStyleOptions
    {
        public static readonly ReportStyleOptions INSTANCE = new ReportStyleOptions();

        /// <summary>
        /// Font sizes in points: the title is 16, the subtitle and timeline headers 10, headers 9,
        /// body text 8, and notes, legend and page numbers 7.
        /// </summary>
        public PdfFont TitleFont { get; } = new PdfStandardFont(PdfStandardFontFace.HelveticaBold, 16);
        public PdfFont SubTitleFont { get; } = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10);
        public PdfFont HeaderFont { get; } = new PdfStandardFont(PdfStandardFontFace.Helvetica, 9);
        public PdfFont TimelineHeaderFont { get; } = new PdfStandardFont(PdfStandardFontFace.HelveticaBold, 10);
        public PdfFont StandardFont { get; } = new PdfStandardFont(PdfStandardFontFace.Helvetica, 8);
        public PdfFont NoteTextFont { get; } = new PdfStandardFont(PdfStandardFontFace.Helvetica, 7);
        public PdfFont LegendFont { get; } = new PdfStandardFont(PdfStandardFontFace.Helvetica, 7);
        public PdfFont PageNumberFont { get; } = new PdfStandardFont(PdfStandardFontFace.Helvetica, 7);

        public PdfBrush Brush { get; } = new PdfBrush(PdfRgbColor.Black);
        public PdfBrush GrayBrush { get; } = new PdfBrush(PdfRgbColor.Gray);
        public PdfBrush RedBrush { get; } = new PdfBrush(PdfRgbColor.Red);
        /// <summary>
        /// Black lines half a point wide.
        /// </summary>
        public PdfPen LinePen { get; } = new PdfPen(PdfRgbColor.Black, 0.5);

        /// <summary>
        /// Page margins in points. Top and bottom together take 96 points of each page's height,
        /// and left and right take 40 of its width.
        /// </summary>
        public double PageMarginTop { get; } = 36;
        public double PageMarginBottom { get; } = 60;
        public double PageMarginLeft { get; } = 20;
        public double PageMarginRight { get; } = 20;
        public double EntryMarginTop { get; } = 6;
        public double NoteLabelMarginTop { get; } = 4;
    }
}
