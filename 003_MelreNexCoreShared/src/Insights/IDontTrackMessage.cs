namespace MelreNex.Core.Shared.Insights
{
    /// <summary>
    /// Marks a message whose delivery TrackedMessenger does not log.
    /// </summary>
    public interface IDontTrackMessage
    {
    }
}
