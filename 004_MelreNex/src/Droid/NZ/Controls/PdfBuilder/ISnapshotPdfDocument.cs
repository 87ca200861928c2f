/*
 * Contracts for building a snapshot PDF: a document writes its header, summary, detail and footer
 * sections, a page creator tracks page numbers, and a factory builds documents from a
 * PdfGenerationContext.
 */
namespace MelreNex.Droid.NZ.Controls.PdfBuilder
{
	public interface ISnapshotPdfDocument<T>
	{
		void WriteTitleHeader();

		void WriteSubTitleHeader();

		void WriteReportSummarySection();

		void WritePeriodSummarySection();

		void WriteDetailSection();

		void WriteFooter();

		T GetPdfDocument();
	}

	public interface PdfPageCreator<T>
	{
		T CreateNewPage();

		T GetCurrentPage();

		int GetCurrentPageNumber();

		int GetNextPageNumber();
	}

	public interface SnapshotPdfDocumentFactory<T>
	{
		ISnapshotPdfDocument<T> CreateDocumentInstance(PdfGenerationContext context);
	}
}
