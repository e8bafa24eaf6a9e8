/*
 * Registers the tiling functions with the framework's operation manager so that other modules can
 * call them by signature string. Each operation is a lambda over an object array: Arg fetches a
 * parameter or null, the lambda casts it with as or is, supplies a default where a value type is
 * missing, and forwards to static helpers such as TileBrowser, ParquetBrowser, LayingPatterns,
 * TileBoards and Thumbnails. Registration happens once, in Initialize. The helpers hold the shared
 * state, such as the browser's current selection, that the Set and Get pairs write and read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::TilingFunctionality.ModuleImpl))]

namespace TilingFunctionality
{
    /// <summary>
    /// The tiling module: the tile and parquet browsers, autopatterns, laying patterns, tile boards, tile
    /// prices, favourites and the tiling dialogs, offered to the other parts under the signatures they call.
    /// </summary>
    public class ModuleImpl : AbstractModule
    {
        /// <summary>
        /// The fixed Guid and version identify the module; the assembly path is lowercased with the
        /// invariant culture so the result does not vary with the user's locale.
        /// </summary>
        public ModuleImpl()
          : base(
              new Guid("{6c1f3b0e-52a4-4d2e-9a57-0e8f1c7d4b21}"),
              new Version(1, 0),
              typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
        {
            DisplayName = "TilingFunctionality";
        }

        protected override void Initialize(IFramework framework)
        {
            try
            {
                // Operations are registered one after another, so an exception stops the rest:
                // those registered before it stay available, the later ones do not, and the error
                // is only reported.
                RegisterAvailableOperations();
            }
            catch (Exception e)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("TilingFunctionality.ModuleImpl::Initialize", e);
            }
        }

        private static void Register(Operation operation)
        {
            Get.OperationManager.Register(operation);
        }

        private static object Arg(object[] parameters, int index)
        {
            // Tolerates a null or short array: Arg(new object[] { tile }, 1) returns null, which
            // the as casts pass on as null and the is patterns replace by their defaults.
            return parameters != null && parameters.Length > index ? parameters[index] : null;
        }

        /// <summary>
        /// The signature strings must stay exactly as written, spelling and spacing included,
        /// because callers reach each operation through that text.
        /// </summary>
        private static void RegisterAvailableOperations()
        {
            // The tile browser and the choice read back from it.
            Register(new Operation("void TilingFunctionality::SetSelectedTile(Tile)", p => { TileBrowser.SelectedTile = Arg(p, 0) as Tile; return null; }, null));
            Register(new Operation("Tile TilingFunctionality::GetSelectedTile(void)", p => TileBrowser.SelectedTile, null));
            Register(new Operation("void TilingFunctionality::SetSelectedTileBrand(Brand)", p => { TileBrowser.SelectBrand(Arg(p, 0) as Brand); return null; }, null));
            Register(new Operation("void TilingFunctionality::SetSelectedTileSeries(Series)", p => { TileBrowser.SelectSeries(Arg(p, 0) as Series); return null; }, null));
            Register(new Operation("void TilingFunctionality::SetSelectedTileSet(TileSet)", p => { TileBrowser.SelectedTileSet = Arg(p, 0) as TileSet; return null; }, null));
            Register(new Operation("TileSet TilingFunctionality::GetSelectedTileset()", p => TileBrowser.SelectedTileSet, null));
            // Any value that is not a TBObjects, a missing one included, resets the target to
            // TBObjects.Nothing.
            Register(new Operation("void TilingFunctionality::SetTargetSelection(TBObjects)", p => { TileBrowser.TargetSelection = Arg(p, 0) is TBObjects target ? target : TBObjects.Nothing; return null; }, null));
            // The view mode falls back to TBViewModes.Tiles, and no close handler is passed.
            Register(new Operation("void TilingFunctionality::ShowTilesBrowser(TBViewModes,bool,bool)", p => { TileBrowser.Show(Arg(p, 0) is TBViewModes mode ? mode : TBViewModes.Tiles, null); return null; }, null));
            // Unlike ShowTilesBrowser, this one hands the handler from the second argument to
            // Show.
            Register(new Operation("void TilingFunctionality::ShowTilesBrowserInConfiguratorMode(TBViewModes)", p => { TileBrowser.Show(Arg(p, 0) is TBViewModes mode ? mode : TBViewModes.Tiles, Arg(p, 1) as TileBrowserClosedHandler); return null; }, null));
            Register(new Operation("void TilingFunctionality::SubscribeForClosingEvent(TileBrowserClosedHandler)", p => { TileBrowser.Closed += Arg(p, 0) as TileBrowserClosedHandler; return null; }, null));
            // Delegate removal matches by equality, so callers must pass a handler equal to the
            // one they subscribed, or nothing is removed.
            Register(new Operation("void TilingFunctionality::UnSubscribeForClosingEvent(TileBrowserClosedHandler)", p => { TileBrowser.Closed -= Arg(p, 0) as TileBrowserClosedHandler; return null; }, null));
            Register(new Operation("void TilingFunctionality::UnSubscribeForCloseFromConfiguratorEvent(TileBrowserClosedHandler)", p => { TileBrowser.ClosedInConfigurator -= Arg(p, 0) as TileBrowserClosedHandler; return null; }, null));
            // Reports only TileBrowser.IsWaitingForChoice; it neither shows nor closes anything.
            Register(new Operation("bool TilingFunctionality::ReactOnTileBrowerClosed(void)", p => TileBrowser.IsWaitingForChoice, null));
            // This and the next signature both only call TileBrowser.Refresh and return null.
            Register(new Operation("object TilingFunctionality::UpdateTileBrowser()", p => { TileBrowser.Refresh(); return null; }, null));
            Register(new Operation("TilingFunctionality::RefreshTileBrowser()", p => { TileBrowser.Refresh(); return null; }, null));
            Register(new Operation("void TilingFunctionality::ShowTilesProperties(Tile)", p => Dialogs.ShowTileProperties(Arg(p, 0) as Tile), null));

            // The parquet browser.
            Register(new Operation("void TilingFunctionality::SetTypesFilerForParquetBrowser(TileTypeCollection)", p => { ParquetBrowser.TypesFilter = Arg(p, 0) as TileTypeCollection; return null; }, null));
            // Only a boxed int matches; a long, a string or nothing gives mode 0.
            Register(new Operation("void TilingFunctionality::SetWorkModeForParquetBrowser(int)", p => { ParquetBrowser.WorkMode = Arg(p, 0) is int mode ? mode : 0; return null; }, null));
            // The value is cast to Parquet, so a Tile that is not a Parquet sets the selection to
            // null.
            Register(new Operation("void TilingFunctionality::SetSelectedParquet(Tile)", p => { ParquetBrowser.SelectedParquet = Arg(p, 0) as Parquet; return null; }, null));
            Register(new Operation("Parquet TilingFunctionality::GetSelectedParquet(void)", p => ParquetBrowser.SelectedParquet, null));
            // The first argument, when it is a Control, is passed as the dialog's owner; otherwise
            // null is passed.
            Register(new Operation("DialogResult TilingFunctionality::ShowParquetBrowser(Control)", p => ParquetBrowser.ShowDialog(Arg(p, 0) as Control), null));

            // Autopatterns: the laying pattern that comes with a tile.
            Register(new Operation("string TilingFunctionality::GetAutopatternPath(Tile tile)", p => Autopatterns.GetPath(Arg(p, 0) as Tile), null));
            // Both autopattern operations take the tile from the first argument; a missing tile
            // reaches the helper as null.
            Register(new Operation("TilingSchema TilingFunctionality::LoadAutopattern(Tile tile)", p => Autopatterns.Load(Arg(p, 0) as Tile), null));

            // Laying patterns and the tiling optimisation.
            Register(new Operation("TilingSchemaConfigurationCollection TilingFunctionality::GetTilingPatternSchemas()", p => LayingPatterns.GetConfigurations(), null));
            // This and SetTileOptimization below forward to the same LayingPatterns.SetCurrent.
            Register(new Operation("void TilingFunctionality::SetCurrentTSConfiguration(TilingSchemaConfiguration)", p => { LayingPatterns.SetCurrent(Arg(p, 0) as TilingSchemaConfiguration); return null; }, null));
            Register(new Operation("DialogResult TilingFunctionality::ShowPatternAssistant(void)", p => LayingPatterns.ShowAssistant(), null));
            Register(new Operation("List<Image> TilingFunctionality::GetTileOptimizationPreviews()", p => LayingPatterns.GetOptimizationPreviews(), null));
            Register(new Operation("void TilingFunctionality::SetTileOptimization(TilingSchemaConfiguration)", p => { LayingPatterns.SetCurrent(Arg(p, 0) as TilingSchemaConfiguration); return null; }, null));
            // Missing arguments default to a 100 by 100 size and a scale of 0; a fourth argument,
            // when it is a JointSettings, is passed on as well.
            Register(new Operation("Image TilingFunctionality::CreateTilingSchemeThumbnail(TilingSchema,Size,double)",
                p => Thumbnails.CreateSchemaThumbnail(Arg(p, 0) as TilingSchema, Arg(p, 1) is Size size ? size : new Size(100, 100), Arg(p, 2) is double scale ? scale : 0, Arg(p, 3) as JointSettings), null));

            // Tile boards.
            Register(new Operation("List<Tuple<string, WallTileBoard>> TilingFunctionality::GetCurrrentWallTileBoards()", p => TileBoards.GetWallBoards(Get.TileSelector.CurrentWallTileSet), null));
            // This and the wall board list above take no arguments; they read the tile selector's
            // current floor or wall tile set.
            Register(new Operation("List<Tuple<string, FloorTileBoard>> TilingFunctionality::GetCurrrentFloorTileBoards()", p => TileBoards.GetFloorBoards(Get.TileSelector.CurrentFloorTileSet), null));
            // The set id may be a database number or a file id, and the board is matched by file
            // name or board name; see TileBoards.FindSet.
            Register(new Operation("WallTileBoard TilingFunctionality::GetWallTileBoardByName(string tilesetId, string wallBoardName)", p => TileBoards.GetWallBoard(Arg(p, 0) as string, Arg(p, 1) as string), null));
            // Convert.ToInt32 turns a missing argument into 0 and throws on one it cannot convert,
            // such as a non-numeric string.
            Register(new Operation("FloorTileBoard TilingFunctionality::GetFloorTileBoardByType(int tilesetId, int floorBoardType)", p => TileBoards.GetFloorBoard(Convert.ToInt32(Arg(p, 0)), Convert.ToInt32(Arg(p, 1))), null));
            // Both index operations count in the boards' file order and return null for an index
            // out of range.
            Register(new Operation("Tile TilingFunctionality::GetWallTileBoard(int, int)", p => TileBoards.GetWallBoard(Convert.ToInt32(Arg(p, 0)), Convert.ToInt32(Arg(p, 1))), null));
            Register(new Operation("Tile TilingFunctionality::GetFloorTileBoard(int, int)", p => TileBoards.GetFloorBoardAt(Convert.ToInt32(Arg(p, 0)), Convert.ToInt32(Arg(p, 1))), null));
            Register(new Operation("void TilingFunctionality::SetSelectedWallTileBoard(WallTileBoard)", p => { TileBrowser.SelectedWallTileBoard = Arg(p, 0) as WallTileBoard; return null; }, null));
            // Wall and floor thumbnails share one helper; the board is read from the first
            // argument.
            Register(new Operation("Image TilingFunctionality::CreateThumbnailFromWallTileBoard()", p => Thumbnails.CreateBoardThumbnail(Arg(p, 0) as TilingBoard), null));
            Register(new Operation("Image TilingFunctionality::CreateThumbnailFromFloorTileBoard()", p => Thumbnails.CreateBoardThumbnail(Arg(p, 0) as TilingBoard), null));
            Register(new Operation("void TilingFunctionality::RebuildTilingCompositionWallboards(TilingComposition)", p => { TileBoards.RebuildCompositionBoards(Arg(p, 0) as TilingComposition); return null; }, null));
            // A null tile list gives an empty tile set; see TileBoards.CreateTileSet.
            Register(new Operation("TileSet TilingFunctionality::CreateTileset()", p => TileBoards.CreateTileSet(Arg(p, 0) as IEnumerable<Tile>), null));
            // The first argument is the string and the second the composition; a composition of
            // the wrong type arrives as null.
            Register(new Operation("void TilingFunctionality::ShowTilingCompositionSettingsForm(string)", p => { Dialogs.ShowTilingCompositionSettings(Arg(p, 0) as string, Arg(p, 1) as TilingComposition); return null; }, null));

            // Landing thumbnails.
            Register(new Operation("Image TilingFunctionality::CreateLandingCollageThumbnail(Size, List<Tile>, int, int)",
                p => Thumbnails.CreateCollage((Size)Arg(p, 0), Arg(p, 1) as IEnumerable<Tile>, Convert.ToInt32(Arg(p, 2)), Convert.ToInt32(Arg(p, 3)), Arg(p, 4) is bool fillBack && fillBack), null));
            // Here and in the collage above, the size is unboxed directly, so a missing first
            // argument throws NullReferenceException and another type InvalidCastException; the
            // collage's optional fifth argument counts only when it is the boolean true.
            Register(new Operation("Image TilingFunctionality::CreateLandingBrandGroupThumbnail(Size, List<Brand>, int, int)",
                p => Thumbnails.CreateBrandCollage((Size)Arg(p, 0), Arg(p, 1) as IEnumerable<Brand>, Convert.ToInt32(Arg(p, 2)), Convert.ToInt32(Arg(p, 3))), null));

            // Prices, favourites, the custom database, grouts.
            Register(new Operation("void TilingFunctionality::ExporTilePrices(Form)", p => { TilePrices.Export(Arg(p, 0) as Form); return null; }, null));
            // The owner form, if any, comes from the first argument, as for the export above.
            Register(new Operation("void TilingFunctionality::ImportTilePrices(void)", p => { TilePrices.Import(Arg(p, 0) as Form); return null; }, null));
            Register(new Operation("void TilingFunctionality::SaveFavorites()", p => { Get.TileSelector.Favorites.SaveToFile(); return null; }, null));
            // The archive file name comes first, the source directory second.
            Register(new Operation("void TilingFunctionality::CreateFavoritesArchive(string zipFileName, string sourceDirectory)", p => { Favorites.CreateArchive(Arg(p, 0) as string, Arg(p, 1) as string); return null; }, null));
            Register(new Operation("void TilingFunctionality::AddTileToCustomDatabase(Tile)", p => { CustomTiles.Add(Arg(p, 0) as Tile); return null; }, null));
            // Returns the JointColor from the dialog helper directly.
            Register(new Operation("JointColor TilingFunctionality::ShowJointColorFormAndSelectGrout(Grout)", p => Dialogs.ChooseGrout(Arg(p, 0) as Grout), null));
        }
    }
}
