namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Depot is 0, so an unset source reads as Depot, not Not_Provided.
    /// </summary>
    public enum OdometerReadingSourceEnum
    {
        Depot = 0,
        User,
        Not_Provided
    }
}
