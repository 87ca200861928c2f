using System.IO;
using System.Security.Cryptography;

namespace MelreNex.Core.NZ.Util
{
    /// <summary>
    /// Encrypts data with a password: AES-256-CBC under a key derived from the password (PBKDF2,
    /// SHA-256, 10000 rounds). The output is the 16-byte salt, the 16-byte IV, then the cipher text.
    /// </summary>
    public static class EncryptionUtil
    {
        public static byte[] Encrypt(byte[] data, string password)
        {
            var salt = RandomNumberGenerator.GetBytes(16);
            using (var aes = Aes.Create())
            {
                aes.Key = Rfc2898DeriveBytes.Pbkdf2(password, salt, 10000, HashAlgorithmName.SHA256, 32);
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(salt, 0, salt.Length);
                    output.Write(aes.IV, 0, aes.IV.Length);
                    var cipherText = aes.EncryptCbc(data, aes.IV);
                    output.Write(cipherText, 0, cipherText.Length);
                    return output.ToArray();
                }
            }
        }
    }
}
