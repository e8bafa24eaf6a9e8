using System;
using System.Drawing;
using System.IO;
using System.Linq;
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
using View3DCore;
using Xunit;

namespace Program.Tests.MiroTo
{
	/// <summary>
	/// The configurator's composition thumbnails, taken by the program's thumbnail maker (the viewer module's main 3D
	/// view): each is taken of the current room's copy tiled with the composition, the current room's floor stays bare.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class CompositionThumbnailTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "CompositionThumbnailTests_" + Guid.NewGuid().ToString("N"));

		public CompositionThumbnailTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		/// <summary>The level's tiled surfaces.</summary>
		private static int Tiled(Level level) => level.Rooms.Cast<Room>().SelectMany(room => room.AllSurfaces.Cast<Surface>())
			.Count(surface => !(((FilledRegion)surface.MainRegion).FillRegion is TexturedRegion));

		/// <summary>
		/// The thumbnail asked with useSetLevel: of the tiled copy while the composition manager sets it, of the design
		/// after. The 3D view shows the level of its last thumbnail.
		/// </summary>
		[Fact]
		public void CompositionThumbnail_IsOfTheTiledCopyWhileItIsSet_AndOfTheDesignAfter()
		{
			SmallLevel.Start(folder);
			// The tiling module lays the compositions' tiles, as in the program.
			Assert.IsType<global::TilingFunctionality.ModuleImpl>(Get.ModuleManager.GetModule("[" + typeof(global::TilingFunctionality.ModuleImpl).Assembly.Location + "][1.0][{6c1f3b0e-52a4-4d2e-9a57-0e8f1c7d4b21}]"));
			// The viewer's module: its main 3D view makes the thumbnails.
			MelneNix.View3DTests.LoadModule();
			View3D view = View3DManager.GetMainView();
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

					Assert.Equal(new Size(200, 200), TileCompositionManager.GetImage("Tiled floor").Size);
					Assert.NotSame(level, view.Level);
					Assert.NotEqual(0, Tiled(view.Level));
					Assert.Equal(0, Tiled(level));
					Assert.Null(ProjectThumbnailMaker.SetLevel);

					ProjectThumbnailMaker.GetThumbnail(new Size(200, 200), new TopViewpoint(), false, true, true);
					Assert.Same(level, view.Level);
				}
			}
			finally
			{
				File.Delete(file);
				TileCompositionManager.ClearCompositions();
				Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = edges;
				Command.Processor.ClearStacks();
				SmallLevel.Stop();
			}
		}
	}
}
