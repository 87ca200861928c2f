namespace MelreNex.Droid.NZ.Sync
{
    // Push device initiated changes
    public interface ISyncPush {
        /// <summary>
        /// Returns whether the push of changes made on the device succeeded.
        /// </summary>
        bool Push();
    }
}
