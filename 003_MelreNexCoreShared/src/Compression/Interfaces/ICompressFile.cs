/*
 * Contract for compressing a byte array into a new byte array.
 */
namespace MelreNex.Core.Shared.Compression.Interfaces
{
    public interface ICompressFile
    {
        byte[] Compress(byte[] data);
    }
}
