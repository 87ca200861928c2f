/*
 * Carries the event type into the state-change popup on navigation.
 */
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.NZ.ViewModels
{
    public class PopupParameters
    {
        public LogbookEventType EventType { get; set; }
    }
}
