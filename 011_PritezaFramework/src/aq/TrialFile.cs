/*
 * Persists a list of TrialInfo records to disk as a BinaryFormatter payload encrypted with
 * Rijndael, and reads it back. WriteFile serializes the list and hands the bytes to
 * WriteEncrypted; ReadFile runs ReadDecrypted and deserializes the plaintext through
 * DocumentSerializationBinder. Both directions derive key and IV from the same s_key bytes, so a
 * file can only be read back with the s_key it was written with. Serialize and Deserialize do the
 * same conversion in memory, without encryption.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using Priteza.Datamodel.Document;
using Priteza.Framework.Coding;

namespace aq
{
    internal class TrialFile
    {
        /// <summary>
        /// Turned into bytes with UTF-16 (two bytes per character) and used as both key and IV, so
        /// its length must give a size Rijndael accepts for both; eight characters give 16 bytes.
        /// </summary>
        private static readonly string s_key = "CHANGEME";

        /// <summary>
        /// Returns null instead of throwing when the file is missing, fails to decrypt or does not
        /// hold a List&lt;TrialInfo&gt;; callers treat null as unreadable data.
        /// </summary>
        public static List<TrialInfo> ReadFile(string fileName)
        {
            List<TrialInfo> a = null;
            try
            {
                MemoryStream input = new MemoryStream(ReadDecrypted(fileName));
                BinaryFormatter formatter = new BinaryFormatter
                {
                    Binder = new DocumentSerializationBinder()
                };
                a = (List<TrialInfo>)formatter.Deserialize(input);
            }
            catch
            {
            }
            return a;
        }

        /// <summary>
        /// Plaintext never reaches disk: the serialized bytes are written only through
        /// WriteEncrypted.
        /// </summary>
        public static void WriteFile(string filePath, List<TrialInfo> trialInfos)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, trialInfos);
                WriteEncrypted(stream.ToArray(), filePath);
            }
        }

        /// <summary>
        /// Unlike ReadFile, this throws on bad input. It reads with the same binder, and Serialize
        /// is its inverse.
        /// </summary>
        public static List<TrialInfo> Deserialize(byte[] data)
        {
            MemoryStream input = new MemoryStream(data);
            BinaryFormatter formatter = new BinaryFormatter
            {
                Binder = new DocumentSerializationBinder()
            };
            return (List<TrialInfo>)formatter.Deserialize(input);
        }

        public static byte[] Serialize(List<TrialInfo> trialInfos)
        {
            byte[] a = null;
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, trialInfos);
                a = stream.ToArray();
            }
            return a;
        }

        /// <summary>
        /// Key and IV are derived exactly as in ReadDecrypted, so the two methods must change
        /// together.
        /// </summary>
        private static void WriteEncrypted(byte[] data, string filePath)
        {
            FileStream stream = null;
            CryptoStream cryptoStream = null;
            try
            {
                stream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write);
                byte[] bytes = new UnicodeEncoding().GetBytes(s_key);
                ICryptoTransform transform = new RijndaelManaged().CreateEncryptor(bytes, bytes);
                cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Write);
                cryptoStream.Write(data, 0, data.Length);
            }
            finally
            {
                // Closing the CryptoStream first flushes the final padded block into the file
                // stream. Closing the file first would drop that block and leave data that does
                // not decrypt.
                if (cryptoStream != null)
                {
                    cryptoStream.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        private static byte[] ReadDecrypted(string filePath)
        {
            FileStream stream = null;
            byte[] buffer2;
            try
            {
                byte[] bytes = new UnicodeEncoding().GetBytes(s_key);
                ICryptoTransform transform = new RijndaelManaged().CreateDecryptor(bytes, bytes);
                stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                using (MemoryStream stream2 = new MemoryStream())
                {
                    using (CryptoStream stream3 = new CryptoStream(stream, transform, CryptoStreamMode.Read))
                    {
                        // Copies the decrypted bytes in 1 KB chunks until Read returns 0. A wrong
                        // key or bad padding surfaces as an exception from Read, which ReadFile
                        // swallows.
                        byte[] buffer = new byte[0x400];
                        int count = stream3.Read(buffer, 0, buffer.Length);
                        while (count > 0)
                        {
                            stream2.Write(buffer, 0, count);
                            count = stream3.Read(buffer, 0, buffer.Length);
                        }
                        stream3.Flush();
                        stream3.Close();
                        buffer2 = stream2.ToArray();
                    }
                }
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return buffer2;
        }
    }
}
