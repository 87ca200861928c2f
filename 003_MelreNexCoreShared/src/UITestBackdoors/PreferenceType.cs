namespace MelreNex.Core.Shared.UITestBackdoors
{
    /// <summary>
    /// Which value property of a PreferenceValue holds its value.
    /// </summary>
    public enum PreferenceType
    {
        Boolean,
        Float,
        Int,
        Long,
        String
    }
}
