/*
 * Makes each snapshot PDF document as a SnapshotDocument built from the given generation context.
 */
namespace MelreNex.Droid.NZ.Controls.PdfBuilder.XFinium
{
    public class XFiniumPdfDocumentFactory : SnapshotPdfDocumentFactory<PdfOutputInfo>
    {
        public ISnapshotPdfDocument<PdfOutputInfo> CreateDocumentInstance(PdfGenerationContext context)
        {
            return new SnapshotDocument(context);
        }
    }
}
