using Xfinium.Pdf;
using Xfinium.Pdf.Graphics;

namespace MelreNex.Droid.NZ.Controls.PdfBuilder.XFinium
{
    public static class PdfTextWriter
    {
        /// <summary>
        /// Draws the text wrapped to width at (x, y), one paragraph (line break) at a time; a
        /// paragraph that would pass the bottom margin goes to MarginTop of a new page. Returns the
        /// Y just below the text.
        /// </summary>
        public static double DrawWrapppedText(PdfPageCreator<PdfPage> pageCreator, PdfPageLayoutInfo pageInfo, PdfBrush brush, PdfFont font, string text, double x, double y, double width)
        {
            var appearance = new PdfStringAppearanceOptions { Font = font, Brush = brush };
            foreach (var paragraph in (text ?? string.Empty).TrimEnd('\n').Split('\n'))
            {
                var height = PdfTextEngine.GetStringHeight(paragraph, font, width);
                var page = pageCreator.GetCurrentPage();
                if (y + height > pageInfo.GetMaxY())
                {
                    page = pageCreator.CreateNewPage();
                    y = pageInfo.GetMinY();
                }
                page.Graphics.DrawString(paragraph, appearance, new PdfStringLayoutOptions { X = x, Y = y, Width = width });
                y += height;
            }
            return y;
        }

        /// <summary>
        /// Draws one table row, each cell wrapped to its column; the row goes whole to a new page
        /// when its tallest cell would pass the bottom margin. Returns the Y below the row.
        /// </summary>
        public static double DrawWrapppedTextInColumnsWithAutoPageBreaks(PdfPageCreator<PdfPage> pageCreator, PdfPageLayoutInfo pageInfo, PdfStringAppearanceOptions appearance, PdfTextColumnDef[] columns, double y)
        {
            double rowHeight = 0;
            foreach (var column in columns)
            {
                var height = PdfTextEngine.GetStringHeight(column.Text ?? string.Empty, appearance.Font, column.Width);
                if (height > rowHeight)
                    rowHeight = height;
            }

            var page = pageCreator.GetCurrentPage();
            if (y + rowHeight > pageInfo.GetMaxY())
            {
                page = pageCreator.CreateNewPage();
                y = pageInfo.GetMinY();
            }
            foreach (var column in columns)
            {
                page.Graphics.DrawString(column.Text ?? string.Empty, appearance, new PdfStringLayoutOptions { X = column.X, Y = y, Width = column.Width });
            }
            return y + rowHeight;
        }
    }
}
