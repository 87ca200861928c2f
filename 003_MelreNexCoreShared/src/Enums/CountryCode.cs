namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Only 2 and 3 are named; 0 and 1 are not members.
    /// </summary>
    public enum CountryCode
    {
        NZ = 2,
        AU = 3,
        // Names the code also uses for the members above; each shares its member's value.
        NewZealand = NZ,
        Australia = AU,
        EU = 4
    }
}
