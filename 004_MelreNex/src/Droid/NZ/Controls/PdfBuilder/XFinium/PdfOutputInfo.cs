using Xfinium.Pdf;

namespace MelreNex.Droid.NZ.Controls.PdfBuilder.XFinium
{
    /// <summary>
    /// A finished report document and the file name it is saved under.
    /// </summary>
    public class PdfOutputInfo
    {
        public PdfFixedDocument Document { get; private set; }
        public string FileName { get; private set; }

        public PdfOutputInfo(PdfFixedDocument document, string fileName)
        {
            Document = document;
            FileName = fileName;
        }
    }
}
