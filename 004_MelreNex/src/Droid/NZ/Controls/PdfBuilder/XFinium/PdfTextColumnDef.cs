namespace MelreNex.Droid.NZ.Controls.PdfBuilder.XFinium
{
    /// <summary>
    /// One cell of a table row: its text, left X and width.
    /// </summary>
    public class PdfTextColumnDef
    {
        public double X { get; set; }
        public double Width { get; set; }
        public string Text { get; set; }
    }
}
