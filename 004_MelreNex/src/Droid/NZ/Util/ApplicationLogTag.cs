namespace MelreNex.Droid.NZ.Util
{
    /// <summary>
    /// Log tags of the screens that name theirs here.
    /// </summary>
    public static class ApplicationLogTag
    {
        public const string ChangeVehicleScreen = "GARROTODriver.ChangeVehicleScreen";
        public const string LogbookStopDriveScreen = "GARROTODriver.LogbookStopDriveScreen";
    }
}
