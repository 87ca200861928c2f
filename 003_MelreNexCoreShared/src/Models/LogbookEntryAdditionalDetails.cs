/*
 * Free-text extras for a logbook entry; the constructor sets every field to an empty string so
 * none starts null.
 */
namespace MelreNex.Core.Shared.Models
{
	public class LogbookEntryAdditionalDetails
	{
		public string Trailer { get; set; }
		public string CoDriver { get; set; }
		public string Remarks { get; set; }
		public string BillOfLading { get; set; }

		public LogbookEntryAdditionalDetails()
		{
			Trailer = string.Empty;
			CoDriver = string.Empty;
			BillOfLading = string.Empty;
			Remarks = string.Empty;

		}
	}
}
