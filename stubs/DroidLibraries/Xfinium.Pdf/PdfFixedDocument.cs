// Stand-in for Xfinium.Pdf's document and pages (PdfFixedDocument, its page list, PdfPage): a real PDF
// made with PDFsharp. Pages are A4 in points, Y growing downward; Save writes the PDF to a stream.
using System.Collections.Generic;
using System.IO;
using Xfinium.Pdf.Graphics;

namespace Xfinium.Pdf
{
    public class PdfFixedDocument
    {
        internal readonly PdfSharp.Pdf.PdfDocument Inner = new PdfSharp.Pdf.PdfDocument();

        public PdfFixedDocument()
        {
            Pages = new PdfPageCollection(this);
            Inner.Options.CompressContentStreams = true;
        }

        public PdfPageCollection Pages { get; private set; }

        /// <summary>Writes the PDF to the stream and leaves the stream open.</summary>
        public void Save(Stream stream)
        {
            foreach (var page in Pages.List)
            {
                page.Graphics.Close();
            }
            Inner.Save(stream, false);
        }
    }

    public class PdfPageCollection
    {
        readonly PdfFixedDocument document;
        internal readonly List<PdfPage> List = new List<PdfPage>();

        internal PdfPageCollection(PdfFixedDocument document)
        {
            this.document = document;
        }

        public int Count
        {
            get { return List.Count; }
        }

        public PdfPage this[int index]
        {
            get { return List[index]; }
        }

        public PdfPage Add()
        {
            var page = new PdfPage(document.Inner.AddPage());
            List.Add(page);
            return page;
        }
    }

    public class PdfPage
    {
        internal PdfPage(PdfSharp.Pdf.PdfPage inner)
        {
            inner.Width = PdfSharp.Drawing.XUnit.FromPoint(595);
            inner.Height = PdfSharp.Drawing.XUnit.FromPoint(842);
            Graphics = new PdfGraphics(inner);
        }

        public double Width
        {
            get { return Graphics.Page.Width.Point; }
        }

        public double Height
        {
            get { return Graphics.Page.Height.Point; }
        }

        public PdfGraphics Graphics { get; private set; }
    }
}
