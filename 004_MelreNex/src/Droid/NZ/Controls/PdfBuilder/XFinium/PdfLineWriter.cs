/*
 * Draws horizontal rules on PDF pages, breaking to a new page when a rule would fall below the
 * bottom margin; each method returns the Y the caller continues from.
 */
using Xfinium.Pdf;
using Xfinium.Pdf.Graphics;

namespace MelreNex.Droid.NZ.Controls.PdfBuilder.XFinium
{
    public class PdfLineWriter
    {
        /// <summary>
        /// Two parallel lines gapBetweenLines apart, starting at startY; the page-break test uses
        /// the lower line's position.
        /// </summary>
        public static double DrawDoubleLineWithAutoPageBreak(
            PdfPageCreator<PdfPage> pageCreator,
            PdfPageLayoutInfo pageInfo,
            PdfPen pen,
            double startX,
            double startY,
            double width, double gapBetweenLines = 2)
        {
            var currentPage = pageCreator.GetCurrentPage();

            var maxY = pageInfo.Height - pageInfo.MarginBottom;
            var newY = startY + gapBetweenLines;
            // Example: maxY 802 with startY 801 and gap 2 gives 803, so both lines move to a new
            // page at MarginTop and MarginTop + 2, such as 36 and 38, and 38 is returned.
            if (newY > maxY)
            {
                var minY = pageInfo.MarginTop;  //Go back to top of page
                newY = pageInfo.MarginTop + gapBetweenLines; //Add gap between lines to get total Y on next page
                currentPage = pageCreator.CreateNewPage();
                currentPage.Graphics.DrawLine(
                    pen,
                    startX, minY,
                    startX + width, minY);
                currentPage.Graphics.DrawLine(
                    pen,
                    startX, newY,
                    startX + width, newY);
            }
            else
            {

                currentPage.Graphics.DrawLine(
                    pen,
                    startX, startY,
                    startX + width, startY);
                currentPage.Graphics.DrawLine(
                    pen,
                    startX, startY + gapBetweenLines,
                    startX + width, startY + gapBetweenLines);

            }

            // This is the lower line's Y on whichever page was used.
            return newY;
        }

        public static double DrawLineWithAutoPageBreak(
            PdfPageCreator<PdfPage> pageCreator,
            PdfPageLayoutInfo pageInfo,
            PdfPen pen,
            double startX,
            double startY,
            double width)
        {
            var currentPage = pageCreator.GetCurrentPage();

            var maxY = pageInfo.Height - pageInfo.MarginBottom;
            var newY = startY;
            // No height is added here: a line exactly at maxY stays on this page, and only a
            // startY beyond it moves the line to MarginTop of a new page.
            if (newY > maxY)
            {
                newY = pageInfo.MarginTop;  //Go back to top of page
                currentPage = pageCreator.CreateNewPage();
                currentPage.Graphics.DrawLine(
                    pen,
                    startX, newY,
                    startX + width, newY);
            }
            else
            {
                currentPage.Graphics.DrawLine(
                    pen,
                    startX, startY,
                    startX + width, startY);
            }

            // Equals startY unless a page break occurred.
            return newY;
        }
    }
}
