/*
 * Produces a finished PDF of type T by creating a document through factory F and writing its
 * sections in a fixed order: title, subtitle, period summary, details, then footer.
 */
namespace MelreNex.Droid.NZ.Controls.PdfBuilder
{
    public class SnapshotPdfDocumentBuilder
    {
        public static T BuildSnapshotPdfDocument<T, F>(PdfGenerationContext context) where F : SnapshotPdfDocumentFactory<T>, new()
        {
            var factory = new F();
            var document = factory.CreateDocumentInstance(context);
            document.WriteTitleHeader();
            document.WriteSubTitleHeader();

            document.WritePeriodSummarySection();

            document.WriteDetailSection();

            document.WriteFooter();

            return document.GetPdfDocument();
        }
    }
}
