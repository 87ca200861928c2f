namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Only 2 and 3 are named; 0 and 1 are not members.
    /// </summary>
    public enum CountryCode
    {
        NZ = 2,
        AU = 3
    }
}
