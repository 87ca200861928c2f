namespace MelreNex.Core.Shared.Utils
{
    /// <summary>
    /// Date formats for the screens, day before month as New Zealand writes dates.
    /// </summary>
    public static class LocalisedDateFormats
    {
        public static string GetDateFormat()
        {
            return "dd/MM/yyyy";
        }

        public static string GetDateFullFormat()
        {
            return "ddd dd MMM yyyy";
        }

        public static string GetDateNoYearFormat()
        {
            return "ddd dd MMM";
        }

        public static string GetDateTimeFormat()
        {
            return "dd/MM/yyyy h:mm tt";
        }

        public static string GetDateTimeFullFormat()
        {
            return "ddd dd MMM yyyy h:mm tt";
        }
    }
}
