/*
 * Draws an image on the current PDF page, moving it to a fresh page when it would run past the
 * bottom margin, and returns the Y just below the image.
 */
using Xfinium.Pdf;
using Xfinium.Pdf.Graphics;
using Android.Graphics;

namespace MelreNex.Droid.NZ.Controls.PdfBuilder.XFinium
{
    public class PdfImageWriter
    {
        public static double DrawImage(
            PdfPageCreator<PdfPage> pageCreator,
            PdfPageLayoutInfo pageInfo,
            PdfImage image,
            double x,
            double y,
            double width,
            double height)
        {
            var currentPage = pageCreator.GetCurrentPage();

            var maxY = pageInfo.Height - pageInfo.MarginBottom;
            var newY = y + height;
            // Example: Height 842 and MarginBottom 40 give maxY 802; an image 100 high at y 750
            // would end at 850, so it is drawn at MarginTop on a new page, and with MarginTop 36
            // the method returns 136.
            if (newY > maxY)
            {
                var minY = pageInfo.MarginTop;  //Go back to top of page
                newY = pageInfo.MarginTop + height; //Add height to get total Y on next page
                currentPage = pageCreator.CreateNewPage();
                currentPage.Graphics.DrawImage(image, x, minY, width, height);
            }
            else
            {
                currentPage.Graphics.DrawImage(image, x, y, width, height);
            }

            return newY;
        }
    }
}
