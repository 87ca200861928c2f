namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// None is 0, so an unset revision type reads as None.
    /// </summary>
    public enum RevisionType
    {
        None = 0,
        Edit = 1,
        Add = 2,
        Remove = 3,
        // Names the code also uses for the members above; each shares its member's value.
        Created = None, NotSet = None, NoChange = None, Unchanged = None,
        Edited = Edit, Modify = Edit, EventModify = Edit,
        Insert = Add, ManualAdd = Add, EntryAdditionalInfo = Add,
        Deleted = Remove
    }
}
