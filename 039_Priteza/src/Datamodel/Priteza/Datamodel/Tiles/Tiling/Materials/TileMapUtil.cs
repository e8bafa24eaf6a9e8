/*
 * Builds relative file paths for tile images and their texture maps from the tile's brand and
 * series folder names. A map path either comes from an explicit map file name or is derived from
 * the diffuse file name with a postfix. When that derived name has no extension,
 * DetectTileMapFileExtension picks between PNG and JPG by checking the disk.
 */
using System.IO;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.Materials
{
    public class TileMapUtil
    {

        public static string GetRelativeTileFileName(Tile tile)
        {
            string relativeFileName = string.Empty;
            
            // The diffuse file name wins; the plain image name is used only when the diffuse name
            // is null or empty.
            if (!string.IsNullOrEmpty(tile.DiffuseFileName))
            {
                relativeFileName = Path.Combine(tile.Series.Brand.FolderName, tile.Series.FolderName, tile.DiffuseFileName);
            }
            else
            {
                relativeFileName = Path.Combine(tile.Series.Brand.FolderName, tile.Series.FolderName, tile.ImageFileName);
            }
            return relativeFileName;
        }
        public static string GetRelativeTileMapFileName(Tile tile, string diffuseFileName, string mapFileName, string mapPostfix, string extension = "")
        {
            string relativeFileName = string.Empty;
            // An explicit map name is placed under the brand and series folders, while a derived
            // name keeps whatever folders diffuseFileName already holds.
            if (!string.IsNullOrEmpty(mapFileName))
            {
                relativeFileName = Path.Combine(tile.Series.Brand.FolderName, tile.Series.FolderName, mapFileName);
            }
            else
            {
                // Without an extension, the postfixed name is probed on disk. With one, it keeps
                // that extension unless extension is given. A given extension is appended as is,
                // so it needs its leading dot.
                if (string.IsNullOrEmpty(Path.GetExtension(diffuseFileName)))
                {
                    relativeFileName = DetectTileMapFileExtension(IOUtils.AddPostfixToFilename(diffuseFileName, mapPostfix));
                }
                else
                {
                    relativeFileName = IOUtils.AddPostfixToFilename(diffuseFileName, mapPostfix);
                    if (!string.IsNullOrEmpty(extension))
                    {
                        relativeFileName = Path.Combine(Path.GetDirectoryName(relativeFileName), Path.GetFileNameWithoutExtension(relativeFileName) + extension);
                    }
                }
            }
            return relativeFileName;
        }

        public static string DetectTileMapFileExtension(string fileNameWithoutExtension)
        {
            string tmp = fileNameWithoutExtension + ".png";
            TileImageTextureSource tms = new TileImageTextureSource(tmp);

            // Only the PNG candidate is checked; when it is missing, the JPG name is returned
            // whether or not that file exists.
            if (!File.Exists(tms.FullPath))
            {
                tmp = fileNameWithoutExtension + ".jpg";
            }
            return tmp;
        }
    }
}
