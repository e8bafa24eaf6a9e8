/*
 * Works out how many texture variations a multi-image tile has and stores that count in the tile
 * database. It also reports gaps in the numbering of the variation image files.
 * CalculateAndUpdateNumberOfVariations builds a base material and passes it to
 * CheckVariationsOrder. That check looks on disk for sibling files of the base material's diffuse
 * map, named with _V2, _V3 and so on. If the tile has no variation materials yet, they are built
 * by the older randomisation method, and the resulting count is written through TileDBManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.Materials;
using Priteza.Framework.Document;
using Priteza.Framework.Util.FileUtils;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Framework.DB.Tile.Tools
{
    using Tile = global::Priteza.Datamodel.Tiles.Tile;

    public class TileIntegrationUtil
    {
        /// <summary>
        /// Returns an empty list at once for tiles without multiple images. Any exception is
        /// written to the console and swallowed, so the returned list holds whatever was found
        /// before the failure.
        /// </summary>
        public static List<int> CalculateAndUpdateNumberOfVariations(Tile tile)
        {
            List<int> missedIndexes = new List<int>();
            if (!TileImageManager.IsMultipleTileImages(tile))
            {
                return missedIndexes;
            }

            try
            {
                Material baseMaterial = null;
                List<Material> oldVariations = tile.VariationMaterials;
                if (tile.AdvancedMaterial == null)
                {
                    //Create default material
                    baseMaterial = Get.MaterialsManager.CreateDefaultMaterialForTile(tile);
                }
                else
                {
                    // A copy of the advanced material is used, so the tile's own AdvancedMaterial
                    // is not changed here.
                    baseMaterial = tile.AdvancedMaterial.Copy();
                }

                //check if the all the variations exists
                missedIndexes = TileIntegrationUtil.CheckVariationsOrder(tile, baseMaterial);

                if (oldVariations == null && TileImageManager.IsMultipleTileImages(tile))
                {
                    // vechea metoda de calcul al randomizarii, se mosteneste pentru a calcula variatiile pentru materialele deja existente
                    oldVariations = RandomTileMaterialsSet.ConstructsOldVariationMaterials(baseMaterial, tile, true);
                    // An empty result is not assigned, so the tile keeps null variations and the
                    // count below becomes 0.
                    if (oldVariations.Count >= 1)
                    {
                        tile.VariationMaterials = oldVariations;
                    }
                }

                //update number of variations in database
                int numberOfVariations;
                if (tile.VariationMaterials == null)
                {
                    numberOfVariations = 0;
                }
                else
                {
                    // The base material counts as one, so three variation materials store 4. No
                    // variations stores 0 rather than 1.
                    numberOfVariations = tile.VariationMaterials.Count + 1;
                }

                Get.TileDBManager.UpdateNumberOfVariations(tile.TileID, numberOfVariations);
            }
            catch (Exception ex)
            {
                Console.WriteLine("CalculateAndUpdateNumberOfVariations: " + ex.ToString());
            }
            return missedIndexes;
        }


        /// <summary>
        /// Returns list of indexes, for variations according to file names, if the list is empty -> ok
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="baseMaterial"></param>
        /// <returns></returns>
        public static List<int> CheckVariationsOrder(Tile tile, Material baseMaterial)
        {
            // The diffuse map must be a FileTextureSource; any other kind makes this cast throw.
            string diffusePath = ((FileTextureSource)baseMaterial.DiffuseMap).FullPath;
            diffusePath = IOUtils.FixPathSlashes(diffusePath);
            diffusePath = Path.GetFullPath(diffusePath);

            List<int> invalidIndexes = new List<int>();
            // Despite its name, this holds the most recent index whose file was missing.
            // int.MaxValue means no file has been missing yet.
            int lastCorrectIndex = int.MaxValue;

            //Check all variations
            for (int j = 2; j < 500; j++)
            {
                string index = j.ToString();
                // The candidate name swaps _V1. for _Vj. in the diffuse file name. Suppose _V1,
                // _V2 and _V4 exist. At j=2 the file exists. At j=3 it is missing, so the value
                // becomes 3. At j=4 it exists and 4>3, so 3 is added. From 5 on every file is
                // missing and nothing more is added, giving [3]. If the name has no _V1., the same
                // file is checked every time and no index is added.
                if (File.Exists(Path.Combine(Path.GetDirectoryName(diffusePath), Path.GetFileName(diffusePath).Replace("_V1.", "_V" + index + "."))))
                {
                    if (j > lastCorrectIndex && !invalidIndexes.Contains(lastCorrectIndex))
                    {
                        invalidIndexes.Add(lastCorrectIndex);
                        Console.WriteLine("Missed indexes in variations: " + lastCorrectIndex);
                    }
                }
                else
                {
                    lastCorrectIndex = j;
                }
            }

            return invalidIndexes;
        }
    }
}
