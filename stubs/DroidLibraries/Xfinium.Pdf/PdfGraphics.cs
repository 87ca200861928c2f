// Stand-in for Xfinium.Pdf.Graphics' drawing surface of a page (PdfGraphics) and its pens, brushes and
// colours: each call draws into the page through PDFsharp's XGraphics. Text is placed by its top left
// corner; with layout options it is wrapped to Width and aligned in it.
using System;
using PdfSharp.Drawing;

namespace Xfinium.Pdf.Graphics
{
    public class PdfGraphics
    {
        internal readonly PdfSharp.Pdf.PdfPage Page;
        XGraphics graphics;
        bool closed;

        internal PdfGraphics(PdfSharp.Pdf.PdfPage page)
        {
            Page = page;
        }

        XGraphics Surface
        {
            get
            {
                if (closed)
                {
                    throw new InvalidOperationException("The page graphics are closed.");
                }
                return graphics ?? (graphics = XGraphics.FromPdfPage(Page));
            }
        }

        public void DrawString(string text, PdfFont font, PdfBrush brush, double x, double y)
        {
            Surface.DrawString(text, font.XFont, brush.XBrush, x, y, XStringFormats.TopLeft);
        }

        public void DrawString(string text, PdfStringAppearanceOptions appearance, PdfStringLayoutOptions layout)
        {
            var font = appearance.Font.XFont;
            var y = layout.Y;
            foreach (var line in PdfTextEngine.Wrap(text, font, layout.Width))
            {
                var x = layout.X;
                if (layout.Width > 0 && layout.HorizontalAlign != PdfStringHorizontalAlign.Left)
                {
                    var spare = layout.Width - PdfTextEngine.Measure(line, font);
                    x += layout.HorizontalAlign == PdfStringHorizontalAlign.Right ? spare : spare / 2;
                }
                Surface.DrawString(line, font, appearance.Brush.XBrush, x, y, XStringFormats.TopLeft);
                y += font.GetHeight();
            }
        }

        public void DrawLine(PdfPen pen, double x1, double y1, double x2, double y2)
        {
            Surface.DrawLine(pen.XPen, x1, y1, x2, y2);
        }

        public void DrawImage(PdfImage image, double x, double y, double width, double height)
        {
            Surface.DrawImage(image.XImage, x, y, width, height);
        }

        /// <summary>Ends drawing on the page; its content is compressed when the document is saved.</summary>
        public void CompressAndClose()
        {
            Close();
            closed = true;
        }

        internal void Close()
        {
            if (graphics != null)
            {
                graphics.Dispose();
                graphics = null;
            }
        }
    }

    public class PdfRgbColor
    {
        public static readonly PdfRgbColor Black = new PdfRgbColor(0, 0, 0);
        public static readonly PdfRgbColor Gray = new PdfRgbColor(128, 128, 128);
        public static readonly PdfRgbColor Red = new PdfRgbColor(255, 0, 0);

        public PdfRgbColor(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }

        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        internal XColor XColor
        {
            get { return XColor.FromArgb(R, G, B); }
        }
    }

    public class PdfBrush
    {
        public PdfBrush() : this(PdfRgbColor.Black)
        {
        }

        public PdfBrush(PdfRgbColor color)
        {
            Color = color;
        }

        public PdfRgbColor Color { get; set; }

        internal XBrush XBrush
        {
            get { return new XSolidBrush(Color.XColor); }
        }
    }

    public class PdfPen
    {

        public PdfPen(PdfRgbColor color, double width)
        {
            Color = color;
            Width = width;
        }

        public PdfRgbColor Color { get; set; }
        public double Width { get; set; }

        internal XPen XPen
        {
            get { return new XPen(Color.XColor, Width); }
        }
    }
}
