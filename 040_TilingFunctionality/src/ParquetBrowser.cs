using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;

namespace TilingFunctionality
{
    /// <summary>
    /// The parquet browser: the parquets of the parquet database (of the types the caller filters by), the
    /// one chosen read back through GetSelectedParquet.
    /// </summary>
    public static class ParquetBrowser
    {
        public static TileTypeCollection TypesFilter { get; set; }

        /// <summary>The caller's work mode (1: the region's parquet is edited).</summary>
        public static int WorkMode { get; set; }

        public static Parquet SelectedParquet { get; set; }

        public static DialogResult ShowDialog(Control owner)
        {
            TileCollection tiles = Get.ParquetDBManager.GetTiles(false, true);
            var entries = tiles.Cast<Tile>()
                .Where(t => TypesFilter == null || TypesFilter.Count == 0 || (t.TileType != null && TypesFilter.ContainsID(t.TileType.TyleTypeID)))
                .Select(t => new ListEntry(t, TileBrowser.TextOf(t)));
            Parquet selected = SelectedParquet;
            using (var form = new ChoiceForm("Parquet", entries, v => selected != null && ((Tile)v).TileID == selected.TileID))
            {
                DialogResult result = form.ShowDialog(PlainForm.OwnerOf(owner));
                if (result == DialogResult.OK && form.Choice is Tile chosen)
                    SelectedParquet = chosen as Parquet ?? new Parquet(chosen);
                return result;
            }
        }
    }
}
