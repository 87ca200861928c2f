// Stand-in for Xfinium.Pdf.Graphics' string options (PdfStringAppearanceOptions, PdfStringLayoutOptions,
// PdfStringHorizontalAlign): the font and brush, and the box (X, Y, Width) that PdfGraphics.DrawString
// wraps and aligns text in.
namespace Xfinium.Pdf.Graphics
{
    public class PdfStringAppearanceOptions
    {
        public PdfFont Font { get; set; }
        public PdfBrush Brush { get; set; }
    }

    public class PdfStringLayoutOptions
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public PdfStringHorizontalAlign HorizontalAlign { get; set; }
    }

    public enum PdfStringHorizontalAlign
    {
        Left,
        Center,
        Right
    }
}
