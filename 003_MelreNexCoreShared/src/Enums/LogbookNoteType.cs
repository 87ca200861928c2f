namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Normal is 0 and System is 1; an unset value reads as Normal.
    /// </summary>
    public enum LogbookNoteType
    {
        Normal = 0,
        System,
        // Names the code also uses for the members above; each shares its member's value.
        Driver = Normal, Note = Normal, USER = Normal, User = Normal, WORK_NOTE = Normal,
        SYSTEM = System, AUTO = System, Automatic = System, Dynamic = System, LogbookViolation = System, RuleLogbookNote = System, Violation = System, OdometerAutomatic = System
    }
}
