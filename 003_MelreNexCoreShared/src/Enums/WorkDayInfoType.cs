namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// None is 3, not 0; an unset value reads as CoDriver.
    /// </summary>
    public enum WorkDayInfoType
    {
        CoDriver = 0,
        Trailer,
        BillOfLading,
        None,
        // Info types with no member above take new numbers.
        BillOfLadingTrailer = 4,
        Remarks = 5
    }
}
