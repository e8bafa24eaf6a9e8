using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.XmlSerializers;
using Priteza.MiroTo.Configurator;
using Program.Tests.PritezaWrapper3D;
using Program.Tests.TilingFunctionality;
using Xunit;

namespace Program.Tests.MiroTo
{
	/// <summary>
	/// The configurator's composition thumbnails: each is taken of the current room's copy tiled with the composition,
	/// so a composition that tiles the floor gives another picture than the current room, whose floor is bare.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class CompositionThumbnailTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "CompositionThumbnailTests_" + Guid.NewGuid().ToString("N"));

		private static readonly FieldInfo s_maker = typeof(ProjectThumbnailMaker).GetField("_builderThMaker", BindingFlags.NonPublic | BindingFlags.Static);

		public CompositionThumbnailTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		/// <summary>
		/// A renderer of the level asked for, as the 3D view renders: the design's current level, or with useSetLevel
		/// the level set to it. Its picture holds one pixel, as bright as the level has tiled surfaces.
		/// </summary>
		private class LevelThumbnails : MiroToModuleTests.BlankThumbnails, IThumbnailMaker3D
		{
			public new Image GetThumbnail(Size size, Viewpoint viewpoint, bool resetRenderingStyle, bool useFastestEffectsQuality = true, bool useSetLevel = false)
			{
				Level level = useSetLevel && ProjectThumbnailMaker.SetLevel != null ? ProjectThumbnailMaker.SetLevel : Get.CurLevel;
				int tiled = level.Rooms.Cast<Room>().SelectMany(room => room.AllSurfaces.Cast<Surface>())
					.Count(surface => !(((FilledRegion)surface.MainRegion).FillRegion is TexturedRegion));
				var picture = new Bitmap(1, 1);
				picture.SetPixel(0, 0, Color.FromArgb(Math.Min(255, tiled * 40), 0, 0));
				return picture;
			}
		}

		[Fact]
		public void CompositionThumbnail_ShowsTheTiledCopy_NotTheCurrentRoom()
		{
			SmallLevel.Start(folder);
			// The tiling module lays the compositions' tiles, as in the program.
			Assert.IsType<global::TilingFunctionality.ModuleImpl>(Get.ModuleManager.GetModule("[" + typeof(global::TilingFunctionality.ModuleImpl).Assembly.Location + "][1.0][{6c1f3b0e-52a4-4d2e-9a57-0e8f1c7d4b21}]"));
			object maker = s_maker.GetValue(null);
			s_maker.SetValue(null, new LevelThumbnails());
			bool edges = Get.PritezaSettings.CurrentUserSettings.AutocreateEdges;
			Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = false;
			string file = Path.Combine(TilingCompositionXmlSerializer.DefaultFolderPath, "Tiled floor.xml");
			try
			{
				using (var db = new TileDatabase())
				{
					Level level = SmallLevel.Build(out _, out _);
					level.Rooms.Current = level.Rooms[0];
					Directory.CreateDirectory(TilingCompositionXmlSerializer.DefaultFolderPath);
					TilingCompositionXmlSerializer.SaveTileComposition(file, new TilingComposition("Tiled floor") { FloorTile = db[702], UseTileSet = false });
					TileCompositionManager.ClearCompositions();
					Assert.Contains(TileCompositionManager.GetCompositions(), composition => composition.Name == "Tiled floor");

					TileCompositionManager.GenerateImages();

					var room = (Bitmap)ProjectThumbnailMaker.GetThumbnail(new Size(200, 200), new TopViewpoint(), false, true, false);
					var composition = (Bitmap)TileCompositionManager.GetImage("Tiled floor");
					Assert.NotEqual(room.GetPixel(0, 0), composition.GetPixel(0, 0));
					Assert.Null(ProjectThumbnailMaker.SetLevel);
				}
			}
			finally
			{
				File.Delete(file);
				TileCompositionManager.ClearCompositions();
				Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = edges;
				s_maker.SetValue(null, maker);
				Command.Processor.ClearStacks();
				SmallLevel.Stop();
			}
		}
	}
}
