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
        Read = 5
    }
}
