using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Document;
using Priteza.Framework.UI;
using Priteza.MiroTo.SelectionBasket;
using Program.Tests.PritezaWrapper3D;
using TilingFunctionality;
using Xunit;
using Region = Priteza.Datamodel.Regions.Region;
using Timer = System.Windows.Forms.Timer;

namespace Program.Tests.TilingFunctionality
{
	/// <summary>
	/// The tiling modules (TilingFunctionality, RegionEditor, RegionMaterialHelper) as the module manager makes them,
	/// reached by their callers on a tile database that the test makes.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class TilingFunctionalityTests : IDisposable
	{
		private const string LoadAutopattern = "TilingSchema TilingFunctionality::LoadAutopattern(Tile tile)";
		private readonly string folder = Path.Combine(Path.GetTempPath(), "TilingFunctionalityTests_" + Guid.NewGuid().ToString("N"));

		public TilingFunctionalityTests()
		{
			Directory.CreateDirectory(folder);
			// As at the program's start: the tile selector has its default tile and schema.
			if (Get.TileSelector.CurrentTilingSchema == null)
				Get.TileSelector.CreateDefaults();
			Load(typeof(global::TilingFunctionality.ModuleImpl), "{6c1f3b0e-52a4-4d2e-9a57-0e8f1c7d4b21}");
			Load(typeof(global::RegionEditor.ModuleImpl), "{a8d2e4f1-7b3c-4c61-9e0d-5f2b6a1c8e37}");
			Load(typeof(global::RegionMaterialHelper.ModuleImpl), "{3e9b7c52-d1a0-4f8e-b6c4-72a9e05d1f68}");
		}

		private static void Load(Type module, string guid)
		{
			Assert.IsType(module, Get.ModuleManager.GetModule("[" + module.Assembly.Location + "][1.0][" + guid + "]"));
		}

		public void Dispose()
		{
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		[Fact]
		public void TheModulesRegisterTheSignaturesTheirCallersUse()
		{
			string[] tiling =
			{
				"void SetSelectedTile(Tile)", "Tile GetSelectedTile(void)", "void SetSelectedTileBrand(Brand)", "void SetSelectedTileSeries(Series)",
				"void SetSelectedTileSet(TileSet)", "TileSet GetSelectedTileset()", "void SetTargetSelection(TBObjects)",
				"void ShowTilesBrowser(TBViewModes,bool,bool)", "void ShowTilesBrowserInConfiguratorMode(TBViewModes)",
				"void SubscribeForClosingEvent(TileBrowserClosedHandler)", "void UnSubscribeForClosingEvent(TileBrowserClosedHandler)",
				"void UnSubscribeForCloseFromConfiguratorEvent(TileBrowserClosedHandler)", "bool ReactOnTileBrowerClosed(void)",
				"object UpdateTileBrowser()", "RefreshTileBrowser()", "void ShowTilesProperties(Tile)",
				"void SetTypesFilerForParquetBrowser(TileTypeCollection)", "void SetWorkModeForParquetBrowser(int)", "void SetSelectedParquet(Tile)",
				"Parquet GetSelectedParquet(void)", "DialogResult ShowParquetBrowser(Control)", "string GetAutopatternPath(Tile tile)",
				"TilingSchema LoadAutopattern(Tile tile)", "TilingSchemaConfigurationCollection GetTilingPatternSchemas()",
				"void SetCurrentTSConfiguration(TilingSchemaConfiguration)", "DialogResult ShowPatternAssistant(void)", "List<Image> GetTileOptimizationPreviews()",
				"void SetTileOptimization(TilingSchemaConfiguration)", "Image CreateTilingSchemeThumbnail(TilingSchema,Size,double)",
				"List<Tuple<string, WallTileBoard>> GetCurrrentWallTileBoards()", "List<Tuple<string, FloorTileBoard>> GetCurrrentFloorTileBoards()",
				"WallTileBoard GetWallTileBoardByName(string tilesetId, string wallBoardName)", "FloorTileBoard GetFloorTileBoardByType(int tilesetId, int floorBoardType)",
				"Tile GetWallTileBoard(int, int)", "Tile GetFloorTileBoard(int, int)", "void SetSelectedWallTileBoard(WallTileBoard)",
				"Image CreateThumbnailFromWallTileBoard()", "Image CreateThumbnailFromFloorTileBoard()", "void RebuildTilingCompositionWallboards(TilingComposition)",
				"TileSet CreateTileset()", "void ShowTilingCompositionSettingsForm(string)", "Image CreateLandingCollageThumbnail(Size, List<Tile>, int, int)",
				"Image CreateLandingBrandGroupThumbnail(Size, List<Brand>, int, int)", "void ExporTilePrices(Form)", "void ImportTilePrices(void)",
				"void SaveFavorites()", "void CreateFavoritesArchive(string zipFileName, string sourceDirectory)", "void AddTileToCustomDatabase(Tile)",
				"JointColor ShowJointColorFormAndSelectGrout(Grout)",
			};
			string[] others =
			{
				"void RegionEditor::ShowTexturedRegionToolBar(TexturedRegion, RegionInView, bool)", "void RegionEditor::ShowTileRegionToolBar(TileRegion, bool, RegionInView)",
				"void RegionEditor::RefresEdgeTabPage(EdgeObject)", "void RegionEditor::NeedShowSelectedTile(void)", "void RegionEditor::ApplyTilingComposition(TileSet)",
				"void RegionEditor::SelectCompositionTile(Tile)", "Graphic2D RegionEditor::GetDXFRegionGraphic(Entities)",
				"EdgeObject RegionMaterialHelper::ShowEdgeBrowser()", "RegionMaterialHelper::PerformBakingOfTiles()",
			};
			foreach (string signature in tiling.Select(s => s.Insert(s.LastIndexOf(' ', s.IndexOf('(')) + 1, "TilingFunctionality::")).Concat(others))
				Assert.True(Get.OperationManager.Exist(signature), signature);
		}

		/// <summary>
		/// Two tiles of the database and a material put into a basket are listed in it; the tile chosen from the
		/// basket lays the schema of its autopattern, which the basket keeps beside it.
		/// </summary>
		[Fact]
		public void TilesAndAMaterialInABasket_TheTileChosenFromItLaysItsAutopattern()
		{
			WorkModes workMode = Get.UIManager.WorkMode;
			string basketPath = Get.PritezaSettings.OverridedBasketPath;
			Get.PritezaSettings.OverridedBasketPath = Path.Combine(folder, "Baskets");
			try
			{
				using (var db = new TileDatabase())
				{
					var pattern = new SimpleSchema(db[701]) { Bandage = 0.5, TileAngle = Math.PI / 4 };
					string library = Path.Combine(Get.PritezaSettings.PatternsPath, "Ceramica", "Stone", "ST-30.pat");
					Directory.CreateDirectory(Path.GetDirectoryName(library));
					Serializer.SaveTilingSchema(pattern, library);
					Assert.Equal(library, Get.OperationManager.Execute("string TilingFunctionality::GetAutopatternPath(Tile tile)", db[701]));

					SelectionBasketManager baskets = SelectionBasketManager.Instance;
					SelectionBasketItems basket = baskets.CreateNewBasket("Bath");
					baskets.AddItem(basket, db[701]);
					baskets.AddItem(basket, db[702]);
					baskets.AddItem(basket, new RegionMaterial(Color.SandyBrown) { Details = { Name = "Sand" } });
					Assert.Equal(new uint[] { 701, 702 }, basket.Tiles.Select(t => t.TileID));
					Assert.Single(basket.Textures);

					Tile chosen = baskets.GetTile(basket, basket.Tiles[0]);
					Assert.StartsWith(Path.Combine(folder, "Baskets"), (string)Get.OperationManager.Execute("string TilingFunctionality::GetAutopatternPath(Tile tile)", chosen));
					new SelectionBasketEventProcessor().OnSelectTile(chosen);
					var schema = Assert.IsType<SimpleSchema>(Get.TileSelector.CurrentTilingSchema);
					Assert.Equal(new object[] { 701u, 0.5, Math.PI / 4 }, new object[] { schema.MainTile.TileID, schema.Bandage, schema.TileAngle });
				}
			}
			finally
			{
				Get.UIManager.WorkMode = workMode;
				Get.PritezaSettings.OverridedBasketPath = basketPath;
			}
		}

		/// <summary>
		/// A tile without an autopattern, or with one that cannot be read, loads no schema: the callers then lay the
		/// tile simply (ChangeApertureCommand) or keep the schema they have (the basket).
		/// </summary>
		[Fact]
		public void NoOrUnreadableAutopattern_LoadsNoSchema()
		{
			using (var db = new TileDatabase())
			{
				Assert.Null(Get.OperationManager.Execute("string TilingFunctionality::GetAutopatternPath(Tile tile)", db[702]));
				Assert.Null(Get.OperationManager.Execute(LoadAutopattern, db[702]));

				string broken = Path.Combine(Get.PritezaSettings.PatternsPath, "Ceramica", "Stone", "ST-10.tpat");
				Directory.CreateDirectory(Path.GetDirectoryName(broken));
				File.WriteAllText(broken, "not a pattern");
				Assert.Null(Get.OperationManager.Execute(LoadAutopattern, db[703]));
				Assert.Null(Get.OperationManager.Execute(LoadAutopattern, (Tile)null));
			}
		}

		/// <summary>
		/// The price list written from the tile database as the menu writes it (a file chosen in the dialog), one
		/// price and unit changed in it as in a spreadsheet, and read back into the database.
		/// </summary>
		[Fact]
		public void TilePricesExportedAndImportedAgain()
		{
			string file = Path.Combine(folder, "prices.txt");
			using (var db = new TileDatabase())
			{
				SanitaryBrowser.ElneNoPricesAndPicturesTests.ThroughFileDialog(file, () => Get.OperationManager.Execute("void TilingFunctionality::ExporTilePrices(Form)", (Form)null));
				string[] lines = File.ReadAllLines(file);
				Assert.Equal(4, lines.Length);
				string line702 = lines.Single(l => l.StartsWith("702\t"));
				Assert.StartsWith("702\t=\"ST-20\"\tm2\t0\t", line702);

				File.WriteAllLines(file, lines.Select(l => l == line702 ? "702\t=\"ST-20\"\tpcs\t12,75\t4006\t" : l), System.Text.Encoding.Unicode);
				SanitaryBrowser.ElneNoPricesAndPicturesTests.ThroughFileDialog(file, () => Get.OperationManager.Execute("void TilingFunctionality::ImportTilePrices(void)"));

				Tile tile = db[702];
				Assert.Equal(new object[] { 12.75f, "pcs", "ST-20" }, new object[] { tile.Price, tile.PriceUnit.Name, tile.OrderNumber });
				Assert.Equal("4006", Get.TileDBManager.GetTileBarcodes()[702u]);
				Assert.Equal(25.5f, db[701].Price);
			}
		}

		/// <summary>The small level's left room made current, its floor tiled with the tile as the region tools tile it.</summary>
		private static ContainerRegion FloorTiledWith(Tile tile)
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			var floor = (ContainerRegion)room.Floor.Surface.MainRegion;
			Region region = floor.RegionsInHiererhy.OfType<TexturedRegion>().First();
			Type tileRegionCommand = typeof(MaterialCommands).Assembly.GetType("ApertureCommands.TileRegionCommand", true);
			((Command)Activator.CreateInstance(tileRegionCommand, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new object[] { "Tile", region, new SimpleSchema(tile) }, null)).Invoke(true);
			SmallLevel.Update();
			return floor;
		}

		/// <summary>
		/// As the region editor's "replace tile" runs: the browser opens on the floor's tile, another tile is
		/// selected in it and taken with OK; the floor region is tiled with the new tile, and undo gives the old back.
		/// </summary>
		[Fact]
		public void ATileChosenInTheTileBrowserReplacesTheFloorsTile()
		{
			SmallLevel.Start(folder);
			Command.Processor.ClearStacks();
			// The edge profiles' database is not on this machine: no edges are made along the tiles.
			bool edges = Get.PritezaSettings.CurrentUserSettings.AutocreateEdges;
			Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = false;
			try
			{
				using (var db = new TileDatabase())
				{
					ContainerRegion floor = FloorTiledWith(db[701]);
					Func<TiledRegion> tiled = () => floor.RegionsInHiererhy.OfType<TiledRegion>().Single();
					Assert.Equal(701u, tiled().TilingSchema.MainTile.TileID);

					new TileBrowserAction(db[701], default(RegionAllocationTypes)).Invoke(null, null);
					Assert.True(TileBrowser.Form.Visible);
					Assert.Equal(701u, ((Tile)Get.OperationManager.Execute("Tile TilingFunctionality::GetSelectedTile(void)")).TileID);
					Get.OperationManager.Execute("void TilingFunctionality::SetSelectedTile(Tile)", db[702]);
					TileBrowser.Form.OkButton.PerformClick();
					SmallLevel.Update();

					Assert.False(TileBrowser.Form.Visible);
					Assert.Equal(702u, ((Tile)Get.OperationManager.Execute("Tile TilingFunctionality::GetSelectedTile(void)")).TileID);
					Assert.Equal(702u, tiled().TilingSchema.MainTile.TileID);
					Command.Processor.Undo(true);
					SmallLevel.Update();
					Assert.Equal(701u, tiled().TilingSchema.MainTile.TileID);
				}
			}
			finally
			{
				Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = edges;
				Command.Processor.ClearStacks();
				SmallLevel.Stop();
			}
		}

		/// <summary>
		/// The browser opened on the program's default tile (of no brand in the catalogue) lists the catalogue's series;
		/// a tile chosen in them is taken with OK. A brand chosen by its callers (the basket's "show in browser") lists
		/// its series' tiles.
		/// </summary>
		[Fact]
		public void TheBrowserOpenedOnTheDefaultTileListsTheCataloguesSeries_ATileIsChosenFromThem()
		{
			Tile current = Get.TileSelector.CurrentTile;
			try
			{
				using (var db = new TileDatabase())
				{
					Get.TileSelector.CurrentTile = Get.TileSelector.DefaultTile;
					new ShowTileBrowserAction().Invoke(null, null);
					TileBrowserForm form = TileBrowser.Form;
					Assert.Equal(new[] { "Ceramica / Stone" }, form.SeriesList.Items.Cast<object>().Select(i => i.ToString()));
					form.SeriesList.SelectedIndex = 0;
					Assert.Equal(3, form.ItemList.Items.Count);
					form.ItemList.SelectedItem = form.ItemList.Items.Cast<ListEntry>().Single(e => ((Tile)e.Value).TileID == 703);
					form.OkButton.PerformClick();
					Assert.Equal(703u, ((Tile)Get.OperationManager.Execute("Tile TilingFunctionality::GetSelectedTile(void)")).TileID);

					Get.OperationManager.Execute("void TilingFunctionality::SetSelectedTile(Tile)", Get.TileSelector.DefaultTile);
					Get.OperationManager.Execute("void TilingFunctionality::SetSelectedTileBrand(Brand)", db[701].Series.Brand);
					Assert.Equal(new uint[] { 701, 702, 703 }, form.ItemList.Items.Cast<ListEntry>().Select(e => ((Tile)e.Value).TileID).OrderBy(id => id));
				}
			}
			finally
			{
				Get.TileSelector.CurrentTile = current;
			}
		}

		/// <summary>
		/// The tiles baker's OK, with the dialog's parameters: the current tiled region becomes the material to paint
		/// with, its tiles in their pictures' colour, its joints in the colour of the region's grout (not in the normal
		/// map's joint colour).
		/// </summary>
		[Fact]
		public void ATiledRegionBaked_ItsTilesShowTheirPicturesAndItsJointsTheGroutsColour()
		{
			SmallLevel.Start(folder);
			Command.Processor.ClearStacks();
			bool edges = Get.PritezaSettings.CurrentUserSettings.AutocreateEdges;
			Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = false;
			try
			{
				using (var db = new TileDatabase())
				{
					ContainerRegion floor = FloorTiledWith(db[701]);
					TiledRegion tiled = floor.RegionsInHiererhy.OfType<TiledRegion>().Single();
					Color grout = Color.FromArgb(200, 30, 30);
					tiled.JointSettings.Grout = new Grout(1) { RGB = grout };
					Get.CurRegion = tiled;

					var parameters = new WPFControls.Tiling.RegionMaterialParameters(false, 20f, 0);
					Get.OperationManager.Execute("RegionMaterialHelper::PerformBakingOfTiles()", parameters);

					using (var picture = new Bitmap(Get.CurrentTexture.DiffuseMap.GetStream()))
					{
						var colours = Enumerable.Range(0, picture.Width).SelectMany(x => Enumerable.Range(0, picture.Height).Select(y => picture.GetPixel(x, y).ToArgb())).ToList();
						Assert.Contains(grout.ToArgb(), colours);
						Assert.Contains(TileDatabase.PictureColour.ToArgb(), colours);
						Assert.DoesNotContain(parameters.NormalMapJointColor.ToArgb(), colours);
					}
				}
			}
			finally
			{
				Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = edges;
				Command.Processor.ClearStacks();
				SmallLevel.Stop();
			}
		}
	}
}
