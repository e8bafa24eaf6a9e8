using System.Collections;
using System.Linq;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.DB.Tile.Tools;
using Priteza.Framework.Diagnostics;

namespace TilingFunctionality
{
    /// <summary>
    /// The custom tile database: the tile database's brand of the user's own tiles (333). A tile added to it
    /// goes into the custom series of the same name as its own series, made when missing.
    /// </summary>
    public static class CustomTiles
    {
        public const uint CustomBrandID = 333;

        public static void Add(Tile tile)
        {
            Brand brand = Get.TileDBManager.Brands?.GetByID(CustomBrandID);
            if (tile == null || brand == null)
            {
                ErrorManager.Report("TilingFunctionality::AddTileToCustomDatabase", "The tile database has no custom tiles brand", null);
                return;
            }
            string name = tile.Series?.Name ?? brand.Name;
            Series series = Get.TileDBManager.Series.GetSubset(brand).Cast<DictionaryEntry>().Select(e => e.Value as Series).FirstOrDefault(s => s != null && s.Name == name)
                ?? new Series(0) { Name = name, FolderName = tile.Series?.FolderName ?? name, Brand = brand, Actual = true };
            tile.Series = series;
            tile.Brand = brand;
            CustomDBDataManager.Import(new TileCollection { tile }, new SeriesCollection { series }, null, CustomBrandID, false);
        }
    }
}
