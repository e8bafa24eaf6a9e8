/*
 * Reads and writes a zip package that holds a format id, a JSON document and one JSON file per
 * room. Deserialize checks package.data against the expected id, parses document.data, then loads
 * each room named in the document's Rooms array from the rooms folder. Serialize copies the
 * archive bytes kept in RoomsPackage and updates that copy with fresh package, document and room
 * entries. It then returns the resulting bytes. ByteArrayDataSource supplies each new entry's
 * bytes to the zip update.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace App.Json
{
	internal class MultiRoomZipFormat : PackageFormatBase<MultiRoomZipFormat.RoomsPackage>
	{
		public override MultiRoomZipFormat.RoomsPackage Deserialize(byte[] file, Guid t)
		{
			ZipFile zipFile = new ZipFile(new MemoryStream(file));
			ZipEntry entry = zipFile.GetEntry("package.data");
			byte[] array = ReadEntry(zipFile, entry);
			// The entry must hold exactly 16 bytes; a directory entry yields an empty array, and
			// the Guid constructor then throws.
			if (new Guid(array) != t)
			{
				throw new InvalidOperationException("wrong file format");
			}
			entry = zipFile.GetEntry("document.data");
			array = ReadEntry(zipFile, entry);
			string @string = Encoding.UTF8.GetString(array);
			JObject jobject = JObject.Parse(@string);
			JArray jarray = jobject["Rooms"].ToObject<JArray>();
			List<JObject> list = new List<JObject>();
			foreach (var jtoken in jarray)
			{
				// Each Rooms element is a name, so a value of 3 loads rooms/3.data; rooms keep the
				// order of the array.
				entry = zipFile.GetEntry("rooms/" + jtoken.ToObject<string>() + ".data");
				array = ReadEntry(zipFile, entry);
				@string = Encoding.UTF8.GetString(array);
				list.Add(JObject.Parse(@string));
			}
			return new MultiRoomZipFormat.RoomsPackage(file, jobject, list.ToArray());
		}

		public override byte[] Serialize(MultiRoomZipFormat.RoomsPackage value, Guid t)
		{
			MemoryStream memoryStream = new MemoryStream();
			// Starting from the archive as it was read keeps any entries this method does not
			// rewrite in the output.
			StreamUtils.Copy(new MemoryStream(value.RawBytes), memoryStream, new byte[4096]);
			ZipFile zipFile = new ZipFile(memoryStream);
			zipFile.BeginUpdate();
			this.AddEntry(zipFile, "package.data", t.ToByteArray());
			byte[] array = Encoding.UTF8.GetBytes(value.Document.ToString(Formatting.Indented, new JsonConverter[0]));
			this.AddEntry(zipFile, "document.data", array);
			for (int i = 0; i < value.Rooms.Length; i++)
			{
				array = Encoding.UTF8.GetBytes(value.Rooms[i].ToString(Formatting.Indented, new JsonConverter[0]));
				// Rooms are written by index, so they load back only when the document's Rooms
				// list holds 0, 1, 2 and so on in that order.
				this.AddEntry(zipFile, "rooms/" + i + ".data", array);
			}
			zipFile.CommitUpdate();
			// Clearing stream ownership keeps memoryStream open after Close, so the finished
			// archive can still be read back.
			zipFile.IsStreamOwner = false;
			zipFile.Close();
			memoryStream.Position = 0L;
			byte[] zipBytes = new byte[memoryStream.Length];
			StreamUtils.ReadFully(memoryStream, zipBytes);
			memoryStream.Dispose();
			return zipBytes;
		}

		public void AddEntry(ZipFile zipFile, string path, byte[] data)
		{
			MultiRoomZipFormat.ByteArrayDataSource source = new MultiRoomZipFormat.ByteArrayDataSource();
			source.SetData(data);
			zipFile.Add(source, path);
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

		private class ByteArrayDataSource : IStaticDataSource
		{
			public Stream GetSource()
			{
				return this.stream;
			}

			public void SetData(byte[] data)
			{
				this.stream = new MemoryStream(data);
				this.stream.Position = 0L;
			}

			private Stream stream;
		}

		/// <summary>
		/// RawBytes keeps the archive as read so Serialize can rebuild from it; Document and Rooms
		/// are the parsed JSON that migrations edit in place.
		/// </summary>
		internal struct RoomsPackage
		{
			public RoomsPackage(byte[] rawBytes, JObject document, JObject[] rooms)
			{
				this.Document = document;
				this.Rooms = rooms;
				this.RawBytes = rawBytes;
			}

			public readonly byte[] RawBytes;

			public readonly JObject Document;

			public readonly JObject[] Rooms;
		}
	}
}
