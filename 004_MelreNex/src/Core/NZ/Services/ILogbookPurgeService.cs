namespace MelreNex.Core.NZ.Services
{
    /// <summary>
    /// Removes logbook data the device no longer needs to keep.
    /// </summary>
    public interface ILogbookPurgeService
    {
        void PurgeOldLogbookData();
    }
}
