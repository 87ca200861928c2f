namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A captured signature as stored in JSON: the bitmap's bytes.
    /// </summary>
    public class Signature
    {
        public byte[] BitmapStream { get; set; }
    }
}
