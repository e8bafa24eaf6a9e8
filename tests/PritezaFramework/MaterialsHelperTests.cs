using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.Materials;
using Xunit;
using Material = Priteza.Datamodel.Materials.Material;
using MaterialTexture = Priteza.Datamodel.Materials.MaterialTexture;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The material helpers that backup and export rest on: which texture maps live in files and
	/// which in memory, and the size a texture is laid with.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MaterialsHelperTests
	{
		[Fact]
		public void FileAndMemoryTexturesAreToldApartAndTheImageGivesTheTextureSize()
		{
			MemoryStream png = new MemoryStream();
			using (Bitmap bitmap = new Bitmap(40, 20))
				bitmap.Save(png, ImageFormat.Png);
			Material material = new Material(Color.White)
			{
				DiffuseMap = new TileImageTextureSource(Path.Combine("brand", "series", "tile.jpg")),
				BumpMap = new MemoryTextureSource(png.ToArray()),
			};

			Assert.Same(material.DiffuseMap, ((MaterialTexture)material.GetFileTextureParameters().Single().Value).Source);
			Assert.Same(material.BumpMap, ((MaterialTexture)material.GetMemoryTextureParameters().Single().Value).Source);
			Assert.Equal(2, material.GetTextureParameters().Count);
			Assert.Equal(new SizeF(40, 20), MaterialsHelper.CalculateTextureSizeFromTextureSource(material.BumpMap));
			Assert.Equal(new SizeF(500, 500), MaterialsHelper.CalculateTextureSizeFromTextureSource(null));
		}
	}
}
