using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials.Textures;
using Xunit;
using Material = Priteza.Datamodel.Materials.Material;

namespace Program.Tests.Priteza
{
	/// <summary>
	/// A material saved with a project comes back with its texture maps.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MaterialSerializationTests
	{
		[Fact]
		public void ALoadedMaterialKeepsItsTextureMaps()
		{
			Material material = new Material(Color.White)
			{
				DiffuseMap = new TileImageTextureSource(Path.Combine("brand", "series", "tile.jpg")),
			};

			Material loaded;
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, material);
				stream.Position = 0;
				loaded = (Material)new BinaryFormatter { Binder = new DocumentSerializationBinder() }.Deserialize(stream);
			}

			Assert.IsType<TileImageTextureSource>(loaded.DiffuseMap);
			Assert.Equal(Color.White.ToArgb(), loaded.Diffuse.ToArgb());
		}
	}
}
