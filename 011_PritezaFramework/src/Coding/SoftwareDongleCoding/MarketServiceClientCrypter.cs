/*
 * Turns a MarketServiceClientInfo into an encrypted string of decimal digits and back again.
 * Encrypt serializes the record to one-line XML with no declaration and encrypts that text with
 * Rijndael, using the singleton's key and IV. It then writes each ciphertext byte as exactly three
 * digits. Decrypt splits the digits back into bytes, decrypts them with the same key and IV, and
 * deserializes the XML. Both directions depend on the same key, the same IV and the same
 * three-digit byte format, so changing any of them on one side breaks strings made by the other.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Priteza.Framework.Coding.SoftwareDongleCoding
{
    internal class MarketServiceClientCrypter
	{
		// Placeholder: the 32-byte encryption key is supplied here.
		private readonly byte[] key = new byte[32];

		// Placeholder: the 32-byte initialization vector is supplied here.
		private readonly byte[] iv = new byte[32];

		/// <summary>
		/// The one shared instance whose key and IV fields serve every static Encrypt and Decrypt
		/// call.
		/// </summary>
		private static readonly MarketServiceClientCrypter Instance = new MarketServiceClientCrypter();

		private string EncryptString(string text) {
			if (string.IsNullOrEmpty(text)) {
				throw new ArgumentNullException("info");
			}
			byte[] encrypted;
			using (Rijndael rijndael = Rijndael.Create()) {
				// The 256-bit block size makes this Rijndael rather than AES, which has a fixed
				// 128-bit block. It also makes the 32-byte IV the correct length.
				rijndael.BlockSize = 256;
				rijndael.KeySize = 256;
				rijndael.Key = key;
				rijndael.IV = iv;
				ICryptoTransform encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);
				using (MemoryStream memoryStream = new MemoryStream()) {
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
						// The writer is disposed before the buffer is read. Disposing it closes
						// the CryptoStream, which flushes the final padded block into
						// memoryStream; reading earlier would drop that block.
						using (StreamWriter streamWriter = new StreamWriter(cryptoStream)) {
							streamWriter.Write(text);
						}
						encrypted = memoryStream.ToArray();
					}
				}
			}
			return BytesToString(encrypted);
		}

		internal static string EncryptInfo(MarketServiceClientInfo info) {
			return Encrypt(info.ClientId, info.UserName, info.HardwareId, info.ConnectionId, info.ServiceActivationCode, info.MachineName, info.WindowsUserName);
		}

		public static string Encrypt(string id, string name, string hdwId, string connectionId, string serviceCode, string machineName, string windowsUserName) {
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(MarketServiceClientInfo));
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.Encoding = new UnicodeEncoding(bigEndian: false, byteOrderMark: false);
			xmlWriterSettings.Indent = false;
			xmlWriterSettings.OmitXmlDeclaration = true;
			XmlWriterSettings settings = xmlWriterSettings;
			string result;
			using (StringWriter stringWriter = new StringWriter()) {
				using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings)) {
					// The constructor takes the hardware ID before the user name, the reverse of
					// this method's parameters, so the two are reordered here. The constructor
					// also stamps LoginTime and LastAccessed with the current time.
					xmlSerializer.Serialize(xmlWriter, new MarketServiceClientInfo(id, hdwId, name, connectionId, serviceCode, machineName, windowsUserName));
				}
				result = Instance.EncryptString(stringWriter.ToString());
			}
			return result;
		}

		public static MarketServiceClientInfo Decrypt(string userInfo) {
			userInfo = Instance.DecryptString(userInfo);
			MarketServiceClientInfo result;
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(MarketServiceClientInfo));
			XmlReaderSettings settings = new XmlReaderSettings();
			using (StringReader input = new StringReader(userInfo)) {
				using (XmlReader xmlReader = XmlReader.Create(input, settings)) {
					result = (MarketServiceClientInfo)xmlSerializer.Deserialize(xmlReader);
				}
			}
			return result;
		}

		private string DecryptString(string info) {
			if (string.IsNullOrEmpty(info)) {
				throw new ArgumentNullException("info");
			}
			string result;
			using (Rijndael rijndael = Rijndael.Create()) {
				rijndael.BlockSize = 256;
				rijndael.KeySize = 256;
				rijndael.Key = key;
				rijndael.IV = iv;
				ICryptoTransform transform = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);
				// The ciphertext is rebuilt from three-digit groups, the form that BytesToString
				// produces.
				using (MemoryStream stream = new MemoryStream(StringToByteArray(info))) {
					using (CryptoStream stream2 = new CryptoStream(stream, transform, CryptoStreamMode.Read)) {
						using (StreamReader streamReader = new StreamReader(stream2)) {
							result = streamReader.ReadToEnd();
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Parses fixed three-digit groups, e.g. "007255" gives {7, 255}. An empty string throws. A
		/// length that is not a multiple of 3 makes the last Substring throw, and a group above 255
		/// makes byte.Parse throw.
		/// </summary>
		public byte[] StringToByteArray(string str) {
			if (str.Length == 0) {
				throw new Exception("Invalid string value in StringToByteArray");
			}
			byte[] array = new byte[str.Length / 3];
			int num = 0;
			for (int i = 0; i < str.Length; i += 3) {
				array[num++] = byte.Parse(str.Substring(i, 3));
			}
			return array;
		}

		/// <summary>
		/// Left-pads every byte to three digits, so 7 becomes "007", 42 becomes "042" and 200 stays
		/// "200". Because every byte has the same width, StringToByteArray can split the string
		/// without separators.
		/// </summary>
		private string BytesToString(IEnumerable<byte> bytes) {
			StringBuilder stringBuilder = new StringBuilder();
			foreach (byte item in bytes) {
				if (item < 10) {
					stringBuilder.Append("00");
				}
				else if (item < 100) {
					stringBuilder.Append("0");
				}
				stringBuilder.Append(item.ToString(CultureInfo.InvariantCulture));
			}
			return stringBuilder.ToString();
		}
    }
}
