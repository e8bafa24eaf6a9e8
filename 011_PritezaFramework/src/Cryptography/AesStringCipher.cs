/*
 * Encrypts strings with AES under a key derived from a password and a fresh random salt, and
 * reverses the process. Encrypt puts the salt, the IV and the cipher bytes into one buffer and
 * returns it as Base64. Decrypt splits that buffer at the same fixed offsets, derives the key
 * again from the stored salt and reads the text back. Both methods use the same size and iteration
 * constants, so changing any of them makes earlier output unreadable.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Priteza.Framework.Cryptography
{
    /// <summary>
    /// Encrypts and decrypts strings with AES and a password derived key.
    /// </summary>
    internal class AesStringCipher
    {
        /// <summary>
        /// The salt and IV are 16 bytes and the key is 32 bytes, so AES-256 is used and every
        /// encrypted buffer starts with a 32-byte prefix.
        /// </summary>
        private static readonly int SaltSize = 16;
        private static readonly int IvSize = 16;
        private static readonly int KeySize = 32;
        private static readonly int Iterations = 10000;

        /// <summary>
        /// Encrypts the text; the result is Base64 of salt, IV and cipher data.
        /// </summary>
        /// <param name="plainText"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string Encrypt(string plainText, string password)
        {
            // Null and empty input both give an empty string with no salt or IV, and Decrypt turns
            // empty input back into empty output.
            if (string.IsNullOrEmpty(plainText))
                return string.Empty;

            byte[] salt = new byte[SaltSize];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);

            using (Aes aes = Aes.Create())
            {
                var keyDerivation = new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA256);

                aes.Key = keyDerivation.GetBytes(KeySize);
                // Successive GetBytes calls continue the same derived byte stream, so the IV is
                // the 16 bytes that follow the 32 key bytes. The IV is still stored in the output,
                // and Decrypt reads it from there instead of deriving it.
                aes.IV = keyDerivation.GetBytes(IvSize);

                using (MemoryStream ms = new MemoryStream())
                {
                    // SALT + IV + TitkositottAdat
                    ms.Write(salt, 0, SaltSize);
                    ms.Write(aes.IV, 0, IvSize);

                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    using (var writer = new StreamWriter(cs))
                    {
                        writer.Write(plainText);
                    }

                    // ToArray runs after the writer and the CryptoStream are disposed, which
                    // writes the final padded block; a closed MemoryStream still returns its
                    // bytes. For example, 10 bytes of text pad to 16, so the buffer is 16+16+16 =
                    // 48 bytes, or 64 Base64 characters.
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypts a text made by Encrypt with the same password.
        /// </summary>
        /// <param name="cipherText"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string Decrypt(string cipherText, string password)
        {
            if (string.IsNullOrEmpty(cipherText))
                return string.Empty;

            byte[] fullCipher = Convert.FromBase64String(cipherText);

            byte[] salt = new byte[SaltSize];
            byte[] iv = new byte[IvSize];

            Array.Copy(fullCipher, 0, salt, 0, SaltSize);
            Array.Copy(fullCipher, SaltSize, iv, 0, IvSize);

            // If the decoded input is shorter than 32 bytes, this allocation or the copies above
            // throw.
            byte[] cipherBytes = new byte[fullCipher.Length - SaltSize - IvSize];
            Array.Copy(fullCipher, SaltSize + IvSize, cipherBytes, 0, cipherBytes.Length);

            using (Aes aes = Aes.Create())
            {
                var keyDerivation = new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA256);

                aes.Key = keyDerivation.GetBytes(KeySize);
                aes.IV = iv;

                using (MemoryStream ms = new MemoryStream(cipherBytes))
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (StreamReader reader = new StreamReader(cs))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
