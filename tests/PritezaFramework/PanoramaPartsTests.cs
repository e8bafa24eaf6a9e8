/*
 * Checks three panorama pieces. ReadOnlyFileSubStream exposes a byte range of a file as a stream
 * of its own, and KrpanoData survives a round trip through its XML element. TileInfoDescriptor
 * survives the XmlSerializer under the "TileInfo" element.
 */
using System;
using System.IO;
using System.Xml;
using Priteza.Datamodel.XmlSerialization;
using Priteza.Framework.Panorama;
using Priteza.Framework.Panorama.KrpanoXMLHelpers;
using Priteza.Framework.Util;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	public class PanoramaPartsTests
	{
		[Fact]
		public void FileSubStreamReadsOnlyItsImageAndClonesReadOnTheirOwn()
		{
			string file = Path.GetTempFileName();
			try
			{
				File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
				// Offset 2 and length 4 cover the file bytes 3, 4, 5 and 6. A read asking for 8
				// bytes returns only 4, and the next read returns 0 at the end of the range.
				using (ReadOnlyFileSubStream image = new ReadOnlyFileSubStream(file, 2, 4))
				{
					byte[] buffer = new byte[8];
					Assert.Equal(4, image.AsIoStream.Read(buffer, 0, 8));
					Assert.Equal(new byte[] { 3, 4, 5, 6 }, new ArraySegment<byte>(buffer, 0, 4));
					Assert.Equal(0, image.AsIoStream.Read(buffer, 0, 8));

					// The clone starts at position 0 of the range even though the original has
					// read to its end, so its first byte is 3.
					using (IClonableReadOnlyStream<Stream> clone = image.Clone())
					{
						Assert.Equal(0, clone.AsIoStream.Position);
						Assert.Equal(3, clone.AsIoStream.ReadByte());
					}
					// The stream is read-only: Write throws NotSupportedException.
					Assert.Throws<NotSupportedException>(() => image.Write(buffer, 0, 1));
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void KrpanoDataKeepsItsValuesThroughXmlAndRefusesTheNameAsValue()
		{
			KrpanoData data = new KrpanoData("camera_location").SetCustomAttribute("x", "1.5").SetCustomAttribute("y", "-2");

			KrpanoData read = KrpanoData.ParseKrpanoNode(data.GetXmlElement());

			Assert.Equal("camera_location", read.Name);
			Assert.Equal("1.5", read.CustomAttributes["x"]);
			Assert.Equal("-2", read.CustomAttributes["y"]);
			// "Name" is refused as a custom attribute key with ArgumentException.
			Assert.Throws<ArgumentException>(() => data.SetCustomAttribute("Name", "other"));
		}

		[Fact]
		public void TileInfoDescriptorComesBackFromThePanoramaDescription()
		{
			TileInfoDescriptor written = new TileInfoDescriptor(4711, "Brand", "Series", "ON-1", "Wall", "30x60", 12.5f, 14f, "m2", 20.5f, 287f);

			// The same root element name is used for writing and reading.
			string xml = XmlSerializer.SerializeToString("TileInfo", written);
			TileInfoDescriptor read = XmlSerializer.Deserialize<TileInfoDescriptor>(xml, "TileInfo");

			Assert.Equal(4711u, read.TileID);
			Assert.Equal("30x60", read.TileSize);
			Assert.Equal(14f, read.AmountToOrder);
			Assert.Equal(287f, read.Price);
		}
	}
}
