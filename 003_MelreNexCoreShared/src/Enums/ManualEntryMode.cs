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
        Remove,
        // Names the code also uses for the members above; each shares its member's value.
        Manual = Edit, PeriodAdjust = Edit,
        AddNew = Add, Generated = Add,
        LocationEdit = Notes, RemarkAdjust = Notes,
        Auto = AutoAttributes,
        LogbookViolationInvalidate = AutoRemove,
        LogbookViolationEdit = AutoAdd,
        ActivateRemove = Remove
    }
}
