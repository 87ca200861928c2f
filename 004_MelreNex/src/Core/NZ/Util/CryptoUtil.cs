namespace MelreNex.Core.NZ.Util
{
    /// <summary>
    /// The encryption helpers' instance side; EncryptionUtil does the work.
    /// </summary>
    public class CryptoUtil
    {
    }
}
