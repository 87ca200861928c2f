/*
 * Pairs a logbook event type with a display caption, and ToString returns the caption for list
 * display. Equality and hashing use only the caption, so two wrappers with different event types
 * but the same caption compare equal.
 */
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.NZ.ViewModels
{
    public class EventTypeWrapper
    {
        public LogbookEventType EventType { get; set; }

		public EventTypeWrapper(string caption, LogbookEventType eventType)
		{
			Caption = caption;
			EventType = eventType;
		}

        public string Caption { get; private set; }
        
        public override string ToString()
        {
            return Caption;
        }

        public override bool Equals(object obj)
        {
            var other = obj as EventTypeWrapper;
            if (other == null)
                return false;
            return other.Caption == Caption;
        }

        public override int GetHashCode()
        {
            // A null caption hashes to 0, which agrees with Equals, where two null captions
            // compare equal.
            if (Caption == null)
                return 0;
            return Caption.GetHashCode();
        }
    }
}
