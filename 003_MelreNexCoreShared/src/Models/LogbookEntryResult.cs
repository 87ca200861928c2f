/*
 * Holds a logbook entry together with its previous and next entries.
 */
namespace MelreNex.Core.Shared.Models
{
	public class LogbookEntryResult
	{
		public LogbookEntry Current { get; set; }
		public LogbookEntry Next { get; set; }
		public LogbookEntry Previous { get; set; }
	}
}
