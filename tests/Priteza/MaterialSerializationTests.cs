using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Xunit;
using Material = Priteza.Datamodel.Materials.Material;

namespace Program.Tests.Priteza
{
	/// <summary>
	/// What a project saves or clones comes back whole: a material with its texture maps, the default variation's
	/// mark, a product group's sub-ID.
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

		/// <summary>
		/// The project's default variation is still the default one after a save and a load.
		/// </summary>
		[Fact]
		public void ALoadedDefaultVariationStaysTheDefault()
		{
			SnapshotInfo loaded;
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, new SnapshotInfo(string.Empty, null, true));
				stream.Position = 0;
				loaded = (SnapshotInfo)new BinaryFormatter { Binder = new DocumentSerializationBinder() }.Deserialize(stream);
			}

			Assert.True(loaded.IsDefault);
		}

		/// <summary>
		/// A catalogue's product group told apart from a namesake by its sub-ID keeps its ID when cloned.
		/// </summary>
		[Fact]
		public void AClonedProductGroupKeepsItsSubID()
		{
			var group = new IDMProductGroup { Name = "Base", FeatureClassID = "FC1", SubID = "1" };

			Assert.Equal("_Base_FC1_1", group.Clone().ID);
		}
	}
}
