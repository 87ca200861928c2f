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
    }
}
