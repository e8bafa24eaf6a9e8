/*
 * Copies a material's texture images into the tile image folder tree and returns a material that
 * points at the copied files. One overload makes a default material for the tile and hands a copy
 * to the second. The second clones the material and, for each texture map that is set, calls
 * CopyTextureToDatabaseFolder. It swaps a map for a TileImageTextureSource only when that copy
 * returns a path. CopyTextureToDatabaseFolder picks the parquet or tile image root, reuses an
 * existing file of the same size, and otherwise writes the texture under a free, sanitised name.
 * It returns the path relative to the root, or an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Framework.DB.Tile.Tools
{
    using Tile = global::Priteza.Datamodel.Tiles.Tile;

    public class TileMaterialHelper
    {
        /// <summary>
        /// copiaza texturile dintr-un material la locul potrivit in baza de date: {TileImagesPath}/{BrandFolderName}/{SeriesFolderName}/
        /// </summary>
        /// <param name="tile"></param>
        /// <returns></returns>
        public static Material CopyTexturesToDatabaseFolder(Tile tile)
        {
            Material material = Get.MaterialsManager.CreateDefaultMaterialForTile(tile);
            return CopyTexturesToDatabaseFolder(tile, material.Copy());
        }

        /// <summary>
        /// copiaza texturile dintr-un material la locul potrivit in baza de date: {TileImagesPath}/{BrandFolderName}/{SeriesFolderName}/
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static Material CopyTexturesToDatabaseFolder(Tile tile, Material material)
        {
            // Changes are made only on the clone, and the map properties of the material passed in
            // are not reassigned.
            Material copyOfMaterial = (Material)material.Clone();
            // A material without textures is returned as the clone with no files copied.
            if (copyOfMaterial.HasTexture)
            {
                if (copyOfMaterial.DiffuseMap != null)
                {
                    string copiedTexturePath = CopyTextureToDatabaseFolder(tile, copyOfMaterial.DiffuseMap);
                    if (!string.IsNullOrEmpty(copiedTexturePath))
                    {
                        // A failed copy returns an empty path, and the map then keeps its original
                        // source. The same rule holds for each map below.
                        copyOfMaterial.DiffuseMap = new TileImageTextureSource(copiedTexturePath);
                    }
                }
                if (copyOfMaterial.BumpMap != null)
                {
                    string copiedTexturePath = CopyTextureToDatabaseFolder(tile, copyOfMaterial.BumpMap);
                    if (!string.IsNullOrEmpty(copiedTexturePath))
                    {
                        copyOfMaterial.BumpMap = new TileImageTextureSource(copiedTexturePath);
                    }
                }
                if (copyOfMaterial.ReflectionMap != null)
                {
                    string copiedTexturePath = CopyTextureToDatabaseFolder(tile, copyOfMaterial.ReflectionMap);
                    if (!string.IsNullOrEmpty(copiedTexturePath))
                    {
                        copyOfMaterial.ReflectionMap = new TileImageTextureSource(copiedTexturePath);
                    }
                }
                if (copyOfMaterial.GlossinessMap != null)
                {
                    string copiedTexturePath = CopyTextureToDatabaseFolder(tile, copyOfMaterial.GlossinessMap);
                    if (!string.IsNullOrEmpty(copiedTexturePath))
                    {
                        copyOfMaterial.GlossinessMap = new TileImageTextureSource(copiedTexturePath);
                    }
                }
                if (copyOfMaterial.DisplacementMap != null)
                {
                    string copiedTexturePath = CopyTextureToDatabaseFolder(tile, copyOfMaterial.DisplacementMap);
                    if (!string.IsNullOrEmpty(copiedTexturePath))
                    {
                        copyOfMaterial.DisplacementMap = new TileImageTextureSource(copiedTexturePath);
                    }
                }
                if (copyOfMaterial.NormalMap != null)
                {
                    string copiedTexturePath = CopyTextureToDatabaseFolder(tile, copyOfMaterial.NormalMap);
                    if (!string.IsNullOrEmpty(copiedTexturePath))
                    {
                        copyOfMaterial.NormalMap = new TileImageTextureSource(copiedTexturePath);
                    }
                }
                if (copyOfMaterial.AmbientOcclusionMap != null)
                {
                    string copiedTexturePath = CopyTextureToDatabaseFolder(tile, copyOfMaterial.AmbientOcclusionMap);
                    if (!string.IsNullOrEmpty(copiedTexturePath))
                    {
                        copyOfMaterial.AmbientOcclusionMap = new TileImageTextureSource(copiedTexturePath);
                    }
                }
            }
            return copyOfMaterial;
        }


        /// <summary>
        /// copiaza imaginea (textura) data in locatia potrivita
        /// </summary>
        /// <param name="textureSource"></param>
        /// <returns>calea unde s-a copiat textura</returns>
        public static string CopyTextureToDatabaseFolder(Tile tile, ITextureSource textureSource)
        {
            // Returns the copied file's path relative to the image root: the brand folder, the
            // series folder and the file name. It returns an empty string when the texture has no
            // stream or the write fails.
            string textureFileName = Path.GetFileName(textureSource.GetPreferredExportFilename());
            string tilesRootFolder = Get.PritezaSettings.TileImagesPath;
            if (tile is Parquet)
            {
                // Parquet tiles are stored under a separate root folder; every other tile uses
                // TileImagesPath.
                tilesRootFolder = Get.PritezaSettings.ParquetImagesPath;
            }
            string filePath = Path.Combine(tilesRootFolder, tile.Brand.FolderName, tile.Series.FolderName, textureFileName);
            //copy texture image to the file path
            Stream imageStream = textureSource.GetStream();
            if (imageStream == null)
            {
                // A texture without a stream yields an empty path, and the caller then keeps the
                // original map.
                return string.Empty;
            }
            //file already exists, we see if we can reuse it using the fileSize
            if (File.Exists(filePath))
            {
                FileInfo destFileInfor = new FileInfo(filePath);
                // A file of the same byte length is treated as the same image and reused without
                // copying. Otherwise a new name is generated so the existing file is not
                // overwritten.
                if (imageStream.Length == destFileInfor.Length)
                {
                    return Path.Combine(tile.Series.Brand.FolderName, tile.Series.FolderName, Path.GetFileName(filePath));
                }
                else
                {
                    //change file name
                    filePath = FileNameGenerator.GenerateNextFileName(filePath);
                }
            }

            string remFilePath = Path.GetFileName(filePath);
            string fixedFilePath = IOUtils.RemoveProhibitedChars(remFilePath);
            // Prohibited characters are removed only from the file name, and the directory part is
            // kept as built.
            filePath = Path.Combine(Path.GetDirectoryName(filePath), fixedFilePath);
            try
            {
                //create the folder if necessary
                string destFolder = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(destFolder))
                {
                    Directory.CreateDirectory(destFolder);
                }

                //copy the texture to the destination
                using (FileStream targetStream = new FileStream(filePath, FileMode.Create))
                {
                    // The stream is rewound before copying, so it must support seeking.
                    // FileMode.Create overwrites a file that already exists at the final path.
                    imageStream.Seek(0, SeekOrigin.Begin);
                    imageStream.CopyTo(targetStream);
                }
            }
            catch (Exception)
            {
                // Any failure, in creating the folder or writing the file, turns into an empty
                // path instead of an exception.
                return string.Empty;
            }

            // With root R, brand folder B, series folder S and file a.jpg, the file is written to
            // R/B/S/a.jpg and B/S/a.jpg is returned.
            return Path.Combine(tile.Series.Brand.FolderName, tile.Series.FolderName, Path.GetFileName(filePath));
        }
    }
}
