/*
 * Stores a list of strings in a file encrypted with Rijndael and reads them back. Write joins the
 * strings with ';', converts the text to ASCII and streams it through an encryptor. Read streams
 * the file through a decryptor that uses the same cached password bytes for key and IV, rebuilds
 * the text one byte per char and splits it into tokens. A string containing a separator character
 * therefore comes back as several entries, and empty strings are lost.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Priteza.Framework.Coding
{
	public sealed class CryptoFile
	{
		private readonly string fileName;
        private readonly RijndaelManaged aes = new RijndaelManaged();
        private const string passPhrase = "!SECRET!"; //Key
		/// <summary>
		/// Caches passwordBytes, filled on first access.
		/// </summary>
		private byte[] encryptedString;
        /// <summary>
        /// These are the characters Tokenize splits on. Write only inserts ';', but the others also
        /// split any token that contains them.
        /// </summary>
        private readonly char[] separator = new char[]{',',' ',';', '\0'};

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName"></param>
		public CryptoFile(String fileName)
		{
			this.fileName=fileName;
		}

        private RijndaelManaged Algorithm
        {
            get
            {
                return this.aes;
            }
        }

        private char[] Separators
        {
            get
            {
                return this.separator;
            }
        }

        private string FilePath
        {
            get
            {
                return this.fileName;
            }
        }

		/// <summary>
		/// Reads all the strings from file (file data must have been encrypted according to the same parameter of this class)
		/// </summary>
		/// <returns>Decrypted string collection</returns>
		public StringCollection Read()
		{
			FileStream fileStream = new FileStream(this.fileName, FileMode.Open);
            // The decryptor uses passwordBytes as both key and IV, matching Write. If the file is
            // missing, the FileStream constructor throws.
            CryptoStream cryptoStream = new CryptoStream(fileStream, this.aes.CreateDecryptor(passwordBytes, passwordBytes),
				CryptoStreamMode.Read);

			int a;
			StringBuilder sb=new StringBuilder();
			// Each byte becomes one char, which reverses the ASCII bytes that Write produces.
			while ((a=cryptoStream.ReadByte())!=-1)
			{
				sb.Append((char)a);
			}
            
			cryptoStream.Close();
			fileStream.Close();

			return Tokenize( sb.ToString() );
		}
		
		/// <summary>
		/// Writes all the strings to file (file data will be encrypted according to the settings of this class)
		/// </summary>
		/// <param name="strings">String collection to write</param>
		public void Write(String[] strings)
		{
			ASCIIEncoding ascii = new ASCIIEncoding();
			// ASCIIEncoding replaces characters outside ASCII with '?', so such characters do not
			// survive a round trip.
			byte[] bytesString = ascii.GetBytes (concatenateInString (strings));

			// FileMode.Create replaces any existing file.
			FileStream fileStream = new FileStream(this.fileName, FileMode.Create);
            CryptoStream cryptoStream = new CryptoStream(fileStream,
                this.aes.CreateEncryptor(passwordBytes, passwordBytes), CryptoStreamMode.Write);

			foreach (byte b in bytesString)
			{
				cryptoStream.WriteByte(b);
			}

			// Closing the CryptoStream first writes the final padded block; without this, the file
			// would hold incomplete data.
			cryptoStream.Close();
			fileStream.Close();
		}

		/// <summary>
		/// Writes all the strings to file (file data will be encrypted according to the settings of this class)
		/// </summary>
		/// <param name="strings">String collection to write</param>
		public void Write(StringCollection strings)
		{
			String[] resultArray=new string[strings.Count];
			strings.CopyTo(resultArray,0);	

			Write(resultArray);
		}

		private StringCollection Tokenize (string data)
		{
			string[] lines = data.Split (separator);

			StringCollection collection=new StringCollection();
			foreach (string line in lines)
			{
				// Drops empty pieces, including the one after the trailing ';' and any between
				// adjacent separators.
				if (line.Length!=0)
				{
					collection.Add (line);
				}
			}

			return collection;
		}

		private string concatenateInString (IEnumerable<string> collection)
		{
			StringBuilder sb=new StringBuilder();
			foreach (string str in collection)
			{
				sb.Append(str);
				// Every string, the last one included, is followed by ';', so {"a","b"} becomes
				// "a;b;".
				sb.Append(";");
			}
			return sb.ToString();
		}

        /// <summary>
        /// Gets the AES algorithm password bytes
        /// </summary>
        private byte[] passwordBytes
        {
            get
            {
                // Computed once and then reused for every encryptor and decryptor.
                if (this.encryptedString==null)
                {
                    UnicodeEncoding UE = new UnicodeEncoding();
                    this.encryptedString = UE.GetBytes(passPhrase);
                }

                return this.encryptedString;
            }
        }
	}
}
