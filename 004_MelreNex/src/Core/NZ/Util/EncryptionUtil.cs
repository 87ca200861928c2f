using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MelreNex.Core.NZ.Util
{
    /// <summary>
    /// AES encryption under a key derived from a passphrase (its SHA-256); the random IV goes first
    /// in the result.
    /// </summary>
    public static class EncryptionUtil
    {
        public static byte[] Encrypt(byte[] data, string key)
        {
            using (var aes = Aes.Create())
            using (var sha = SHA256.Create())
            using (var output = new MemoryStream())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    crypto.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }
    }
}
