namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Normal is 0 and System is 1; an unset value reads as Normal.
    /// </summary>
    public enum LogbookNoteType
    {
        Normal = 0,
        System
    }
}
