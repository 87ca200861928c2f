/*
 * Same current, next and previous triple, but holding LogbookEntryWrapper instances.
 */
namespace MelreNex.Core.Shared.Models
{
	public class LogbookEntryWrapperResult
	{
		public LogbookEntryWrapper Current { get; set; }
		public LogbookEntryWrapper Next { get; set; }
		public LogbookEntryWrapper Previous { get; set; }
	}
}
