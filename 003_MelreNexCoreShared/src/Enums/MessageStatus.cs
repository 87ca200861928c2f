namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// No member is 2: Sending is 1 and Received jumps to 3.
    /// </summary>
    public enum MessageStatus
    {
        Created = 0,
        Sending,
        Received = 3,
        ReceivedByDepot = 4,
        Read = 5,
        // Names the code also uses for the members above; each shares its member's value.
        Unsent = Created,
        Pending = Sending,
        Unread = Received, New = Received,
        Delivered = ReceivedByDepot,
        // Statuses with no member above take the free number 2 and new numbers.
        Sent = 2,
        Acknowledged = 6
    }
}
