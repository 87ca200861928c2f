/*
 * GZip compressor: writes the whole input through a GZipStream into memory and returns the
 * compressed bytes.
 */
using MelreNex.Core.Shared.Compression.Interfaces;
using System.IO;
using System.IO.Compression;

namespace MelreNex.Core.Shared.Compression
{
    public class CompressFile : ICompressFile
    {
        public byte[] Compress(byte[] data)
        {
            using (var compressedStream = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray, since disposal flushes the last
                // block and the gzip footer.
                using (var zipStream = new GZipStream(compressedStream, CompressionMode.Compress))
                {
                    zipStream.Write(data, 0, data.Length);
                }

                // ToArray still works after the GZipStream has closed the MemoryStream.
                return compressedStream.ToArray();
            }
        }
    }
}
