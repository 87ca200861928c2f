namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// MARKER is 0, so an unset style reads as MARKER.
    /// </summary>
    public enum ViolationMarkerStyle
    {
        MARKER,
        LINE,
        // Names the code also uses for the members above; each shares its member's value.
        Textual = MARKER, Driver = MARKER,
        CENSORBAR = LINE
    }
}
