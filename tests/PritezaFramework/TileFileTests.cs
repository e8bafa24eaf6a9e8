/*
 * Saves a tile collection to a .ptc file and loads it back, checking ids, sizes, joints and plain
 * colour materials. Loading a file that is missing throws FileNotFoundException.
 */
using System;
using System.Drawing;
using System.IO;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Util;
using Material = Priteza.Datamodel.Materials.Material;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// A portable tile file carries its tiles with their sizes and materials. (Textured materials come
	/// back as user images under a Windows-rooted path, which this machine's paths are not.)
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class TileFileTests
	{
		[Fact]
		public void SavedTilesComeBackWithTheirSizesAndMaterials()
		{
			// The test never creates the GUID folder, so SaveTileCollectionToFile must create it.
			string file = Path.Combine(Path.GetTempPath(), "TileFileTests-" + Guid.NewGuid().ToString("N"), "tiles.ptc");
			Tile tile = new Tile(42) { Width = 30, Height = 60, JointSize = 3 };
			tile.AdvancedMaterial = new Material(Color.Magenta);

			TileUtil.SaveTileCollectionToFile(file, new TileCollection { tile, new Tile(43) { Width = 20, Height = 20, AdvancedMaterial = new Material(Color.White) } });
			TileCollection loaded = TileUtil.LoadTileCollectionFromFile(file);

			Assert.Equal(2, loaded.Count);
			Tile first = (Tile)loaded[0];
			// The values are compared as boxed objects, so the expected array uses 42u and float
			// literals to match uint and float.
			Assert.Equal(new object[] { 42u, 30f, 60f, 3f }, new object[] { first.TileID, first.Width, first.Height, first.JointSize });
			Assert.Equal(Color.Magenta.ToArgb(), first.AdvancedMaterial.Diffuse.ToArgb());
			Assert.Throws<FileNotFoundException>(() => TileUtil.LoadTileCollectionFromFile(file + ".missing"));
		}

		[Fact]
		public void SavedTileKeepsItsOuterJoint()
		{
			string file = Path.Combine(Path.GetTempPath(), "TileFileTests-" + Guid.NewGuid().ToString("N"), "tiles.ptc");
			// Only OuterJoint is checked here: 5 must survive the round trip.
			TileUtil.SaveTileCollectionToFile(file, new TileCollection { new Tile(42) { Width = 30, Height = 60, OuterJoint = 5, AdvancedMaterial = new Material(Color.White) } });

			Assert.Equal(5f, TileUtil.LoadTileCollectionFromFile(file)[0].OuterJoint);
		}
	}
}
