/*
 * Reads and writes a zip package that holds a 16-byte format id in package.data and a single room
 * as JSON in room.data. Deserialize rejects an archive whose id differs from the one passed in.
 * Serialize builds a new archive from scratch rather than updating an existing one.
 */
using System;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace App.Json
{
	internal class SingleRoomZipFormat : PackageFormatBase<JObject>
	{
		public override JObject Deserialize(byte[] file, Guid t)
		{
			ZipFile zipFile = new ZipFile(new MemoryStream(file));
			ZipEntry entry = zipFile.GetEntry("package.data");
			byte[] array = ReadEntry(zipFile, entry);
			// A missing id, or one that is not 16 bytes, fails before room.data is read.
			if (new Guid(array) != t)
			{
				throw new InvalidOperationException("wrong file format");
			}
			entry = zipFile.GetEntry("room.data");
			array = ReadEntry(zipFile, entry);
			// Throws if room.data does not hold a JSON object.
			return JObject.Parse(System.Text.Encoding.UTF8.GetString(array));
		}

		private static byte[] ReadEntry(ZipFile zipFile, ZipEntry entry)
		{
			if (!entry.IsFile)
			{
				return new byte[0];
			}
			using (MemoryStream output = new MemoryStream())
			{
				zipFile.GetInputStream(entry).CopyTo(output);
				return output.ToArray();
			}
		}

		public override byte[] Serialize(JObject value, Guid t)
		{
			MemoryStream memoryStream = new MemoryStream();
			ZipOutputStream zipOutputStream = new ZipOutputStream(memoryStream);
			ZipEntry zipEntry = new ZipEntry("package.data");
			zipEntry.DateTime = DateTime.Now;
			zipOutputStream.PutNextEntry(zipEntry);
			zipOutputStream.Write(t.ToByteArray(), 0, t.ToByteArray().Length);
			zipOutputStream.CloseEntry();
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(value.ToString(Formatting.Indented, new JsonConverter[0]));
			zipEntry = new ZipEntry("room.data");
			zipEntry.DateTime = DateTime.Now;
			zipOutputStream.PutNextEntry(zipEntry);
			zipOutputStream.Write(bytes, 0, bytes.Length);
			zipOutputStream.CloseEntry();
			// Finish writes the archive's central directory. The buffer is read back before Close,
			// because closing the zip stream also closes memoryStream.
			zipOutputStream.Finish();
			zipOutputStream.Flush();
			memoryStream.Position = 0L;
			byte[] array = new byte[memoryStream.Length];
			StreamUtils.ReadFully(memoryStream, array);
			zipOutputStream.Close();
			zipOutputStream.Dispose();
			memoryStream.Dispose();
			return array;
		}
	}
}
