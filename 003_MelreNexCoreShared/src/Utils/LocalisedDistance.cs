using System;
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Utils
{
    /// <summary>
    /// Distances are kept in km. Every country the app serves reads and enters them in km too, so
    /// only the rounding for display changes them.
    /// </summary>
    public static class LocalisedDistance
    {
        public static string GetDistanceUnit(CountryCode countryCode)
        {
            return "km";
        }

        public static double ConvertKmForDisplayToUserLocale(CountryCode countryCode, double km, int decimalPlaces = 2)
        {
            return Math.Round(km, decimalPlaces);
        }

        public static double ConvertToKmFromUserInput(CountryCode countryCode, double distance)
        {
            return distance;
        }
    }
}
