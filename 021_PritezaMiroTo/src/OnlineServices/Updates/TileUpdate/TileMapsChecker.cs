/*
 * Decides whether a tile's texture map files on disk are missing or flagged for refresh, so the
 * caller knows to fetch them again. The public check first rules out tiles it never updates: those
 * with no brand, brand IDs 333 or 555, or a basket image file name. It then makes sure the tile
 * has an advanced material and hands off to the private per-material check. If that passes and the
 * tile has variations but no variation materials yet, it builds them and checks that each one's
 * diffuse file exists.
 */
using System;
using System.Collections.Generic;
using Priteza.Web.Services.Model;
using Priteza.Framework;
using System.Windows;
using Priteza.Datamodel.Tiles;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiles.Tiling.Materials;
using Priteza.Datamodel.Materials;
using Material = Priteza.Datamodel.Materials.Material;
using System.IO;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Document;

namespace Priteza.MiroTo.OnlineServices.Updates.TileUpdate
{
    public class TileMapsChecker
    {
        #region Constructors

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static TileMapsChecker _instance = null;

        private TileMapsChecker()
        {
        }

        public static TileMapsChecker Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new TileMapsChecker();

                return _instance;
            }
        }

        #endregion

        #region UpdateMaterialFiles

        /// <summary>
        /// Returns true as soon as one expected file is missing. The exclusion checks come first,
        /// so excluded tiles never get a default material assigned.
        /// </summary>
        public bool NeedUpdateMapFiles(Tile tile)
        {
            if (tile.Brand == null)
                return false;

            if (tile.Brand.BrandID == 333)
                return false;

            if (tile.Brand.BrandID == 555)
                return false;

            if (!string.IsNullOrEmpty(tile.BasketImageFilename))
                return false;

            // This writes the default material into the caller's tile, so the tile keeps it after
            // the call returns.
            if (tile.AdvancedMaterial == null)
                tile.AdvancedMaterial = MaterialsManager.CreateDefaultMaterialForTile(tile);

            if (NeedUpdateMapFiles(tile, tile.AdvancedMaterial))
                return true;

            // Variation files are checked here only when VariationMaterials is null. Tiles that
            // already have variation materials skip this block.
            if (TileImageManager.IsMultipleTileImages(tile) || tile.NumberOfVariations > 0)
            {
                if (tile.VariationMaterials == null)
                {
                    // A variant counts as missing when its diffuse map is not file-backed, just as
                    // in the single-material check.
                    List<Material> materials = RandomTileMaterialsSet.ConstructsOldVariationMaterials(tile.AdvancedMaterial, tile, true);
                    foreach (Material variantMaterial in materials)
                    {
                        FileTextureSource fileTextureSource = variantMaterial.DiffuseMap as FileTextureSource;
                        if (fileTextureSource == null)
                            return true;

                        if (!System.IO.File.Exists(fileTextureSource.FullPath))
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks each map slot in turn and returns true at the first one that is missing. The
        /// UpdateMapsNeeded flag wins before any disk check is made.
        /// </summary>
        private static bool NeedUpdateMapFiles(Tile tile, Material material)
        {
            if (tile.UpdateMapsNeeded)
                return true;

            // The diffuse map is checked whatever DiffuseFileName holds. The other slots below are
            // checked only when the tile names a file for them.
            FileTextureSource fileTextureSource = material.DiffuseMap as FileTextureSource;
            if (fileTextureSource == null)
                return true;

            if (!System.IO.File.Exists(fileTextureSource.FullPath))
                return true;

            if (!String.IsNullOrWhiteSpace(tile.BumpFileName))
            {
                FileTextureSource fileTextureSource1 = material.BumpMap as FileTextureSource;
                if (fileTextureSource1 == null)
                    return true;

                if (!System.IO.File.Exists(fileTextureSource1.FullPath))
                    return true;
            }

            if (!String.IsNullOrWhiteSpace(tile.ReflectionFileName))
            {
                FileTextureSource fileTextureSource1 = material.ReflectionMap as FileTextureSource;
                if (fileTextureSource1 == null)
                    return true;

                if (!System.IO.File.Exists(fileTextureSource1.FullPath))
                    return true;
            }

            if (!String.IsNullOrWhiteSpace(tile.GlossinessFileName))
            {
                FileTextureSource fileTextureSource1 = material.GlossinessMap as FileTextureSource;
                if (fileTextureSource1 == null)
                    return true;

                if (!System.IO.File.Exists(fileTextureSource1.FullPath))
                    return true;
            }

            if (!String.IsNullOrWhiteSpace(tile.DisplacementFileName))
            {
                FileTextureSource fileTextureSource1 = material.DisplacementMap as FileTextureSource;
                if (fileTextureSource1 == null)
                    return true;

                if (!System.IO.File.Exists(fileTextureSource1.FullPath))
                    return true;
            }

            if (!String.IsNullOrWhiteSpace(tile.NormalMapFileName))
            {
                FileTextureSource fileTextureSource1 = material.NormalMap as FileTextureSource;
                if (fileTextureSource1 == null)
                    return true;

                if (!System.IO.File.Exists(fileTextureSource1.FullPath))
                    return true;
            }

            if (!String.IsNullOrWhiteSpace(tile.AmbientOcclusionMapFileName))
            {
                FileTextureSource fileTextureSource1 = material.AmbientOcclusionMap as FileTextureSource;
                if (fileTextureSource1 == null)
                    return true;

                if (!System.IO.File.Exists(fileTextureSource1.FullPath))
                    return true;
            }

            // With an explicit variation count, every variation name derived from the diffuse path
            // must exist on disk.
            if (tile.NumberOfVariations > 0)
            {
                string filepath = fileTextureSource.FullPath;
                List<string> filenames = TileImageManager.GetTileImagesNames(filepath, tile.NumberOfVariations);
                foreach (string filename in filenames)
                {
                    if (!File.Exists(filename))
                        return true;
                }
            }
            else if (TileImageManager.IsMultipleTileImages(tile))
            {
                // Only the second variation is probed. The path is uppercased before "_V1" is
                // replaced, so "a_v1.jpg" becomes "A_V2.JPG". This still matches on a
                // case-insensitive Windows file system.
                string filename = fileTextureSource.FullPath.ToUpper().Replace("_V1", "_V2");
                if (!File.Exists(filename))
                    return true;
            }

            return false;
        }

        #endregion
    }

}
