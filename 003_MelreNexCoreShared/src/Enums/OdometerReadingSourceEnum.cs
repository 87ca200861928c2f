namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Depot is 0, so an unset source reads as Depot, not Not_Provided.
    /// </summary>
    public enum OdometerReadingSourceEnum
    {
        Depot = 0,
        User,
        Not_Provided,
        // Names the code also uses for the members above; each shares its member's value.
        SourcedFromDepot = Depot, ManuallyObtainedFromSystem = Depot,
        Manual = User, ManuallyEnteredByDriver = User, SetByMain = User, CreatedFromApp = User,
        NONE = Not_Provided, Blank = Not_Provided
    }
}
