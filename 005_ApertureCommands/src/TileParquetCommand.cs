/*
 * Edits the tile under the cursor through tiling operations called by signature string under a
 * wait cursor. A parquet opens the parquet browser; if the user confirms, the chosen parquet
 * becomes current and the select-tile tool is activated. Any other tile opens the tile browser.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    public class TileParquetCommand : RegionCommandBase2
    {
        /// <summary>
        /// Both properties report the base class's availability.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return base.IsAvailable;
            }
        }

        public override bool IsAvailable
        {
            get
            {
                return IsEnabled;
            }
        }

        protected override void OnInitialize()
        {
            Priteza.Datamodel.Tiles.Tile selectedTile = GetTileUnderCursor().Tile;

            // The wait cursor stays up for the whole browser call in either branch.
            using (new Priteza.Framework.Util.WaitCursor())
            {
                if (selectedTile is Priteza.Datamodel.Tiles.Parquet)
                {
                    EditParquet(selectedTile);
                    return;
                }

                EditTile(selectedTile);
            }
        }

        void EditParquet(Priteza.Datamodel.Tiles.Tile parquet)
        {
            // The type filter, work mode and starting parquet are set before the browser is shown,
            // so it opens with them.
            Priteza.Framework.Get.OperationManager.Execute(SetTypesFilterOperation, new object[] {
                GetTileTypes() }
            );

            Priteza.Framework.Get.OperationManager.Execute(SetWorkModeOperation, new object[] { 1 });
            Priteza.Framework.Get.OperationManager.Execute(SetSelectedParquetOperation, new object[] { parquet });
            // Only an OK result changes the current parquet and tool. The choice is read back from
            // the tiling side, and a result that is not a Parquet sets the current parquet to
            // null.
            if ((System.Windows.Forms.DialogResult)Priteza.Framework.Get.OperationManager.Execute(ShowParquetBrowserOperation, null) == System.Windows.Forms.DialogResult.OK)
            {
                object t = Priteza.Framework.Get.OperationManager.Execute(GetSelectedParquetOperation, new object[] { });
                Priteza.Framework.Get.ParquetSelector.CurrentParquet = t as Priteza.Datamodel.Tiles.Parquet;

                Priteza.Framework.Get.UIManager.SetCurrentToolType(Priteza.Framework.UI.Tools.ToolTypes.SelectTile);
            }
        }

        /// <summary>
        /// Signature strings passed to OperationManager.Execute to name the tiling operations.
        /// </summary>
        static string GetSelectedParquetOperation = "Parquet TilingFunctionality::GetSelectedParquet(void)";
        static string SetSelectedParquetOperation = "void TilingFunctionality::SetSelectedParquet(Tile)";
        static string ShowParquetBrowserOperation = "DialogResult TilingFunctionality::ShowParquetBrowser(Control)";
        static string SetWorkModeOperation = "void TilingFunctionality::SetWorkModeForParquetBrowser(int)";
        static string SetTypesFilterOperation = "void TilingFunctionality::SetTypesFilerForParquetBrowser(TileTypeCollection)";

        /// <summary>
        /// Tile types from the parquet database, used as the parquet browser's type filter.
        /// </summary>
        public static Priteza.Datamodel.Tiles.TileTypeCollection GetTileTypes()
        {
            return Priteza.Framework.Get.ParquetDBManager.TileTypes;
        }

        private void EditTile(Tile unTile)
        {
            // Selects the tile, opens the tile browser in tile view, then asks the region editor
            // to show the selected tile.
            Priteza.Framework.Get.OperationManager.Execute("void TilingFunctionality::SetSelectedTile(Tile)", new object[] { unTile });
            Priteza.Framework.Get.OperationManager.Execute("void TilingFunctionality::ShowTilesBrowser(TBViewModes,bool,bool)", new object[] { Priteza.Framework.DB.Tile.TBViewModes.Tiles, true, false });
            Priteza.Framework.Get.OperationManager.Execute("void RegionEditor::NeedShowSelectedTile(void)", null);
        }


    }
}
