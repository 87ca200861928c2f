// Stand-in for Xfinium.Pdf.Graphics' images (PdfImage, PdfPngImage): a PNG read by PDFsharp, with its
// size in pixels, drawn by PdfGraphics.DrawImage.
using System.IO;
using PdfSharp.Drawing;

namespace Xfinium.Pdf.Graphics
{
    public abstract class PdfImage
    {
        internal XImage XImage { get; set; }

        public int Width
        {
            get { return XImage.PixelWidth; }
        }

        public int Height
        {
            get { return XImage.PixelHeight; }
        }
    }

    public class PdfPngImage : PdfImage
    {
        public PdfPngImage(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            XImage = XImage.FromStream(copy);
        }
    }
}
