using System;
using System.IO;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Util;

namespace TilingFunctionality
{
    /// <summary>
    /// A tile's autopattern: the laying pattern stored with it, a .pat or .tpat file named after its order
    /// number in the patterns folder of its brand and series (where TileImageManager.HasPattern looks), or the
    /// copy that the selection basket keeps beside a tile put into a basket.
    /// </summary>
    public static class Autopatterns
    {
        /// <summary>The tile's autopattern file, null when it has none.</summary>
        public static string GetPath(Tile tile)
        {
            if (tile == null)
                return null;
            if (tile.Location != Tile.TileLocation.Database && !string.IsNullOrEmpty(tile.BasketImageFilename))
            {
                string basketCopy = SelectionBasketManager.Instance.GetTileAutopatternPath(tile);
                if (File.Exists(basketCopy))
                    return basketCopy;
            }
            Brand brand = tile.Series?.Brand ?? tile.Brand;
            if (tile.Series == null || brand == null || string.IsNullOrEmpty(tile.OrderNumber))
                return null;
            string folder = Path.Combine(Get.PritezaSettings.PatternsPath, brand.FolderName ?? string.Empty, tile.Series.FolderName ?? string.Empty);
            string name = tile.OrderNumber.Replace("\"", "");
            foreach (string extension in FileFormatManager.GetPatternExtensions())
            {
                string path = Path.Combine(folder, name + extension);
                if (File.Exists(path))
                    return path;
            }
            return null;
        }

        /// <summary>The tile's autopattern schema, null when it has none or it cannot be read.</summary>
        public static TilingSchema Load(Tile tile)
        {
            string path = GetPath(tile);
            if (path == null)
                return null;
            // A .tpat is a portable schema; a .pat is the serializer's, or a portable one copied under that name.
            bool portable = string.Equals(Path.GetExtension(path), ".tpat", StringComparison.OrdinalIgnoreCase);
            TilingSchema schema = portable ? ReadPortable(path) : ReadSerialized(path) ?? ReadPortable(path);
            if (schema == null)
                ErrorManager.Report("TilingFunctionality::LoadAutopattern", "Cannot read the autopattern", null, path);
            return schema;
        }

        private static TilingSchema ReadSerialized(string path)
        {
            try
            {
                return Serializer.LoadTilingSchema(path);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static TilingSchema ReadPortable(string path)
        {
            try
            {
                return TileUtil.LoadTilingSchemaFromFile(path);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
