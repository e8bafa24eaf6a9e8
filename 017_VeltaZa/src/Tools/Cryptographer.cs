/*
 * Encrypts and decrypts strings with RC2 in CBC mode, keyed by a text key that CorrectPublicKey
 * turns into ten lowercase characters. Encrypt runs the text through Encryptor and EncryptEngine
 * and Base64-encodes the cipher bytes. It then splices the Base64 form of the random IV into that
 * string, at an offset taken from the key's character sum and the combined length. Decrypt
 * computes the same offset from the combined length, cuts the IV back out by scanning to its '='
 * padding, and passes the rest to Decryptor and DecryptTransformer. Both sides must get the same
 * key, because the key bytes and the offset both depend on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VeltaZa.Tools
{
    public static class Cryptographer
    {
        /// <summary>
        /// The Base64 padding character that ends the embedded IV string; Decrypt scans for the
        /// same character written as a literal.
        /// </summary>
        private const char END_OF_PRIVATE_KEY = '=';
        /// <summary>
        /// Every key is cut or repeated to this many characters, which as ASCII gives a 10-byte
        /// (80-bit) key, a size RC2 accepts.
        /// </summary>
        private const int PUBLIC_KEY_LENGHT = 10;

        public static string Encrypt(string text, string publicKey)
        {
            const EncryptionAlgorithm encryptionAlgorithm = EncryptionAlgorithm.Rc2;
            // Normalizing before anything else means the key bytes and the offset hash match what
            // Decrypt computes from the same input key.
            publicKey = CorrectPublicKey(publicKey);
            var encryptor = new Encryptor(encryptionAlgorithm, publicKey);
            var builder = new StringBuilder(encryptor.Encrypt(text));
            // The IV can only be read after Encrypt has run, because EncryptEngine takes it from
            // the provider while building the transform. RC2 uses 8-byte blocks, so the IV is 8
            // bytes and its Base64 form is 12 characters ending in one '=' pad.
            string initializationVectorString = Convert.ToBase64String(encryptor.IV);
            // The offset is computed from the length of the final combined string, which is the
            // length Decrypt sees, so both sides land on the same index. Example: key "abc"
            // becomes "abcabcabca", whose character sum is 979; with 24 cipher characters plus 12
            // IV characters, 979 % 36 = 7 and 7 / 2 = 3, so the IV goes in at index 3.
            int offset = CalculatePrivateKeyOffset(builder.Length + initializationVectorString.Length, publicKey);
            // The offset is at most (length - 1) / 2, and one RC2 block already yields 12 cipher
            // characters, so the insert position never runs past the end of the cipher text.
            builder.Insert(offset, initializationVectorString);
            return builder.ToString();
        }

        public static string Decrypt(string text, string publicKey)
        {
            const EncryptionAlgorithm encryptionAlgorithm = EncryptionAlgorithm.Rc2;
            publicKey = CorrectPublicKey(publicKey);
            // text.Length equals the combined length Encrypt used, so this gives the same index at
            // which the IV starts.
            int offset = CalculatePrivateKeyOffset(text.Length, publicKey);
            var vectorBuilder = new StringBuilder();
            // Copies characters from the offset up to and including the first '='. The IV starts
            // at the offset and its Base64 form ends in exactly one '=', so the loop stops on the
            // IV's last character.
            for (int i = offset; i < text.Length; i++)
            {
                vectorBuilder.Append(text[i]);
                if (text[i] == '=') break;
            }
            byte[] vector = Convert.FromBase64String(vectorBuilder.ToString());
            var decryptor = new Decryptor(encryptionAlgorithm, vector);
            // Joins the parts before and after the IV to restore the original Base64 cipher text.
            string encdata = text.Substring(0, offset) + text.Substring(offset + vectorBuilder.Length);
            // The returned text still ends with the line terminator that Encryptor wrote after the
            // plaintext.
            return decryptor.Decrypt(encdata, publicKey);
        }

        #region Nested type: Decryptor

        /// <summary>
        /// Holds an algorithm and an IV, and turns a Base64 cipher string back into text with a
        /// DecryptTransformer built from them.
        /// </summary>
        private class Decryptor
        {
            private readonly EncryptionAlgorithm m_algoritmID;
            private readonly byte[] m_iv;

            public Decryptor(EncryptionAlgorithm algID)
            {
                m_algoritmID = algID;
            }

            public Decryptor(EncryptionAlgorithm algID, byte[] iv)
            {
                m_algoritmID = algID;
                m_iv = iv;
            }

            /// <summary>
            /// Decodes the Base64 input, streams it through the decrypting transform and reads the
            /// whole plaintext. The string key becomes the cipher key through its ASCII bytes. A
            /// wrong key or IV usually surfaces as a CryptographicException from the padding check
            /// during ReadToEnd.
            /// </summary>
            public string Decrypt(string MainString, string key)
            {
                var iTrans = new DecryptTransformer(m_algoritmID, m_iv);
                iTrans.SetSecurityKey(key);
                var memStream = new MemoryStream(Convert.FromBase64String(MainString));
                var crStream = new CryptoStream(memStream, iTrans.GetCryptoTransform(), CryptoStreamMode.Read);
                var mStreamReader = new StreamReader(crStream);
                string strTemp = mStreamReader.ReadToEnd();
                mStreamReader.Close();
                crStream.Close();
                memStream.Close();
                return strTemp;
            }
        }

        #endregion

        #region Nested type: DecryptTransformer

        /// <summary>
        /// Builds a decrypting ICryptoTransform for the chosen algorithm. It applies the key and IV
        /// only when they were supplied; otherwise the provider keeps the values it generated
        /// itself.
        /// </summary>
        private class DecryptTransformer
        {
            private readonly bool m_hasIV;
            private readonly byte[] m_iv;
            private EncryptionAlgorithm m_algorithmID;
            private string m_securityKey = string.Empty;

            public DecryptTransformer(EncryptionAlgorithm algID)
            {
                m_algorithmID = algID;
            }

            public DecryptTransformer(EncryptionAlgorithm algID, byte[] iv)
            {
                m_algorithmID = algID;
                m_iv = iv;
                m_hasIV = true;
            }

            public void SetSecurityKey(string Key)
            {
                m_securityKey = Key;
            }

            /// <summary>
            /// The key bytes are the ASCII encoding of the key string, so the string's character
            /// count sets the key size, and each provider's Key setter rejects sizes it does not
            /// support. Mode is left at the provider default, CBC, which matches the mode
            /// EncryptEngine sets.
            /// </summary>
            public ICryptoTransform GetCryptoTransform()
            {
                bool withKey = false;

                if (m_securityKey.Length != 0)
                {
                    withKey = true;
                }

                byte[] Key = Encoding.ASCII.GetBytes(m_securityKey);

                switch (m_algorithmID)
                {
                    case EncryptionAlgorithm.DES:
                        DES Des = new DESCryptoServiceProvider();
                        if (withKey)
                        {
                            Des.Key = Key;
                        }
                        if (m_hasIV)
                        {
                            Des.IV = m_iv;
                        }
                        return Des.CreateDecryptor();

                    case EncryptionAlgorithm.Rc2:
                        RC2 Rc2 = new RC2CryptoServiceProvider();
                        if (withKey)
                        {
                            Rc2.Key = Key;
                        }
                        if (m_hasIV)
                        {
                            Rc2.IV = m_iv;
                        }
                        return Rc2.CreateDecryptor();

                    case EncryptionAlgorithm.Rijndael:
                        Rijndael Rijndael = new RijndaelManaged();
                        if (withKey)
                        {
                            Rijndael.Key = Key;
                        }
                        if (m_hasIV)
                        {
                            Rijndael.IV = m_iv;
                        }
                        return Rijndael.CreateDecryptor();

                    case EncryptionAlgorithm.TripleDes:
                        TripleDES TripleDes = new TripleDESCryptoServiceProvider();
                        if (withKey)
                        {
                            TripleDes.Key = Key;
                        }
                        if (m_hasIV)
                        {
                            TripleDes.IV = m_iv;
                        }
                        return TripleDes.CreateDecryptor();
                }
                // Reached only for an enum value that none of the cases handles.
                throw new CryptographicException("Algorithm ID '" + m_algorithmID + "' not supported.");
            }
        }

        #endregion

        #region Nested type: EncryptEngine

        /// <summary>
        /// The encrypting side of DecryptTransformer: it creates a CBC provider, sets the key when
        /// one was given, and exposes the provider's randomly generated IV through Vector.
        /// </summary>
        private class EncryptEngine
        {
            private readonly bool m_withKey;
            private readonly EncryptionAlgorithm m_algoritmID;
            /// <summary>
            /// Set by each GetCryptTransform call; it is null until the first call.
            /// </summary>
            public byte[] Vector;
            private readonly string keyword = string.Empty;

            // Methods

            public EncryptEngine(EncryptionAlgorithm AlgID, string Key)
            {
                m_withKey = Key.Length != 0;
                keyword = Key;
                m_algoritmID = AlgID;
            }

            /// <summary>
            /// Each call creates a new provider and so a new random IV, overwriting Vector. The
            /// transform and Vector must come from the same call, or the IV stored with the cipher
            /// text will not match.
            /// </summary>
            public ICryptoTransform GetCryptTransform()
            {
                byte[] Key = Encoding.ASCII.GetBytes(keyword);

                switch (m_algoritmID)
                {
                    case EncryptionAlgorithm.DES:
                        DES Des = new DESCryptoServiceProvider();
                        Des.Mode = CipherMode.CBC;
                        if (m_withKey)
                        {
                            Des.Key = Key;
                        }
                        Vector = Des.IV;
                        return Des.CreateEncryptor();

                    case EncryptionAlgorithm.Rc2:
                        RC2 Rc2 = new RC2CryptoServiceProvider();
                        Rc2.Mode = CipherMode.CBC;
                        if (m_withKey)
                        {
                            Rc2.Key = Key;
                        }
                        Vector = Rc2.IV;
                        return Rc2.CreateEncryptor();

                    case EncryptionAlgorithm.Rijndael:
                        Rijndael Rijndael = new RijndaelManaged();
                        Rijndael.Mode = CipherMode.CBC;
                        if (m_withKey)
                        {
                            Rijndael.Key = Key;
                        }
                        Vector = Rijndael.IV;
                        return Rijndael.CreateEncryptor();

                    case EncryptionAlgorithm.TripleDes:
                        TripleDES TripleDes = new TripleDESCryptoServiceProvider();
                        TripleDes.Mode = CipherMode.CBC;
                        if (m_withKey)
                        {
                            TripleDes.Key = Key;
                        }
                        Vector = TripleDes.IV;
                        return TripleDes.CreateEncryptor();
                }

                throw new CryptographicException("Algorithm " + m_algoritmID + " Not Supported!");
            }

            /// <summary>
            /// Lenght is a size in bits, as the providers' ValidKeySize expects; a 10-character
            /// ASCII key is 80 bits.
            /// </summary>
            public static bool ValidateKeySize(EncryptionAlgorithm algID, int Lenght)
            {
                switch (algID)
                {
                    case EncryptionAlgorithm.DES:
                        var des = new DESCryptoServiceProvider();
                        return des.ValidKeySize(Lenght);

                    case EncryptionAlgorithm.Rc2:
                        var rc2 = new RC2CryptoServiceProvider();
                        return rc2.ValidKeySize(Lenght);

                    case EncryptionAlgorithm.Rijndael:
                        var rijndael = new RijndaelManaged();
                        return rijndael.ValidKeySize(Lenght);

                    case EncryptionAlgorithm.TripleDes:
                        var tripleDes = new TripleDESCryptoServiceProvider();
                        return tripleDes.ValidKeySize(Lenght);
                }
                throw new CryptographicException("Algorithm " + algID + " Not Supported!");
            }
        }

        #endregion

        #region Nested type: Encryptor

        /// <summary>
        /// Encrypts text with one EncryptEngine transform and records the IV that transform used.
        /// </summary>
        private class Encryptor
        {
            private readonly EncryptEngine m_engin;

            public byte[] IV;

            public Encryptor(EncryptionAlgorithm algID, string key)
            {
                m_engin = new EncryptEngine(algID, key);
            }

            /// <summary>
            /// Writes the text followed by a line terminator into a CryptoStream over memory.
            /// Closing the writer and then the crypto stream flushes the final padded block, so
            /// ToArray has to come after those closes. IV is copied from the engine after the
            /// transform is built, so it stays null until Encrypt has been called.
            /// </summary>
            public string Encrypt(string MainString)
            {
                var memStream = new MemoryStream();
                var crStream = new CryptoStream(memStream, m_engin.GetCryptTransform(), CryptoStreamMode.Write);
                var mStreamWriter = new StreamWriter(crStream);
                mStreamWriter.WriteLine(MainString);
                mStreamWriter.Close();
                crStream.Close();
                IV = m_engin.Vector;
                byte[] vBytes = memStream.ToArray();
                memStream.Close();
                return Convert.ToBase64String(vBytes);
            }
        }

        #endregion

        #region Nested type: EncryptionAlgorithm

        /// <summary>
        /// Encrypt and Decrypt select only Rc2; every switch in the nested classes also handles the
        /// other three values.
        /// </summary>
        private enum EncryptionAlgorithm
        {
            DES,
            Rc2,
            Rijndael,
            TripleDes
        }

        /// <summary>
        /// Forces the key to exactly PUBLIC_KEY_LENGHT lowercase characters, cutting longer keys
        /// and repeating shorter ones. Example: "ABCDEFGHIJKL" becomes "abcdefghij", and "xy"
        /// becomes "xyxyxyxyxy". A null or empty key throws ArgumentException, which also keeps the
        /// repeat loop below from running forever.
        /// </summary>
        private static string CorrectPublicKey(string key)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentException("key");
            // Lowercasing makes keys that differ only in letter case encrypt and decrypt the same
            // way.
            key = key.ToLower();
            const int keyLenth = PUBLIC_KEY_LENGHT;
            if (key.Length == keyLenth) return key;
            if (key.Length > keyLenth) return key.Substring(0, keyLenth);
            var stringBuilder = new StringBuilder();
            while (stringBuilder.Length < keyLenth)
                stringBuilder.Append(key);
            return stringBuilder.ToString(0, keyLenth);
        }

        /// <summary>
        /// Adds up the character codes of the key, reduces the sum modulo the length and halves it,
        /// giving an index from 0 to (lenght - 1) / 2. A length of zero throws
        /// DivideByZeroException.
        /// </summary>
        private static int CalculatePrivateKeyOffset(int lenght, IEnumerable<char> key)
        {
            int hash = 0;
            foreach (char s in key)
            {
                hash += s;
            }
            return (hash % lenght) / 2;
        }

        #endregion
    }
}
