namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Starts at 1; an unset value 0 matches neither IsAuto nor IsManual.
    /// </summary>
    public enum ManualEntryMode
    {
        Edit = 1,
        Add,
        Notes,
        AutoNote,
        AutoAttributes,
        AutoRemove,
        AutoAdd,
        Remove
    }
}
