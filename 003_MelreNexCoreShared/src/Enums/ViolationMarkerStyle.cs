namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// MARKER is 0, so an unset style reads as MARKER.
    /// </summary>
    public enum ViolationMarkerStyle
    {
        MARKER,
        LINE
    }
}
