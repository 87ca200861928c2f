/*
 * Turns a CountryCode into its two-letter text form.
 */
namespace MelreNex.Core.Shared.Enums
{
    public static class CountryCodeExtensions
    {
        public static string AsString(this CountryCode code)
        {
            switch (code)
            {
                case CountryCode.NZ:
                    return "NZ";

                case CountryCode.AU:
                    return "AU";

                // Any value other than NZ and AU falls back to "NZ", so the result is never null
                // or empty.
                default:
                    return "NZ";
            }
        }
    }
}
