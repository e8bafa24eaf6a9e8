/*
 * Converts tiles, tile collections, tiling schemas, wall tile boards and sanitary objects to and
 * from BinaryFormatter files or byte buffers, always wrapping the live object in a Portable*
 * object first. Before saving, every texture parameter of the materials involved is re-encoded as
 * PNG into a MemoryTextureSource, so the image data travels inside the stream. After loading,
 * those memory textures are written as PNG files under the temp UserImg folder and replaced by
 * UserImageTextureSource. Tiling schema loads also rebuild the schema's used materials by matching
 * "_V" variation suffixes of diffuse filenames recorded before and after restoration. Both
 * directions change the passed objects in place, and failures are reported through ErrorManager
 * and thrown again, except for the wall board load.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using System.Drawing;
using Priteza.Datamodel.Materials.Textures;
using System.Drawing.Imaging;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Tiles.Tiling.Materials;
using Priteza.Framework.Document;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Framework.Util
{
  /// <summary>
  /// All members are static and the class keeps no state of its own between calls.
  /// </summary>
  public class TileUtil
  {
    /// <summary>
    /// Path.GetExtension keeps the leading dot, and the == comparison is ordinal and
    /// case-sensitive, so an extension that differs only in letter case does not match.
    /// </summary>
    public static bool IsPortableBoardFile(string path)
    {
      return Path.GetExtension(path) == PritezaSettings.PortableBoardFileExtension;
    }

    public static bool IsPortableTilingSchemaFile(string path)
    {
      return Path.GetExtension(path) == PritezaSettings.PortableTilingSchemaFileExtension;
    }
    
    /// <summary>
    /// Use to save tile
    /// </summary>
    public static void SaveTileToFile(string fileName, Tile tile)
    {
      try
      {
        // Creates the whole missing directory tree before File.Create, which would otherwise fail
        // on a missing folder.
        string directory = Path.GetDirectoryName(fileName);
        if(!Directory.Exists(directory))
        {
          Directory.CreateDirectory(directory);
        }

        // Gives the caller's tile a default material when it has none, so PortableTile always
        // receives one; this change stays on the tile after the save.
        if (tile.AdvancedMaterial == null)
          tile.AdvancedMaterial = MaterialsManager.CreateDefaultMaterialForTile(tile);

        // Tiles with several images but no variation materials get them built from the advanced
        // material, so the variations are saved explicitly.
        if (TileImageManager.IsMultipleTileImages(tile) && tile.VariationMaterials == null)
          tile.VariationMaterials = RandomTileMaterialsSet.ConstructsOldVariationMaterials(tile.AdvancedMaterial, tile, true);

        // Must run before PortableTile is built and serialized: it swaps file-based textures for
        // in-memory PNG copies on the live materials, so the tile in memory now holds memory
        // textures too.
        PrepareMaterialForSerialization(tile.AdvancedMaterial);
        if (tile.VariationMaterials != null)
          foreach (Material variationMat in tile.VariationMaterials)
            PrepareMaterialForSerialization(variationMat);
        PortableTile pt = new PortableTile(tile);

        // File.Create overwrites an existing file of the same name.
        FileStream s = File.Create(fileName);
        
        BinaryFormatter bf = new BinaryFormatter();
        // The root object is a single PortableTile, which is the type LoadFromFile casts to.
        bf.Serialize(s,pt);
        s.Close();
      }
      catch(Exception e)
      {
        ErrorManager.Report("TileUtil::SaveToFile", "Cannot save tile", e);
        // Somebody else has to handle the exception.
        throw e;
      }
    }

    /// <summary>
    /// Use to save collection of tiles (Serialization)
    /// </summary>
    public static void SaveTileCollectionToFile(string fileName, TileCollection tiles)
    {
      try
      {
        string directory = Path.GetDirectoryName(fileName);
        if (!Directory.Exists(directory))
        {
          Directory.CreateDirectory(directory);
        }

        // The root object is a List<PortableTile>, so only LoadTileCollectionFromFile can read
        // this file; LoadFromFile's cast would fail on it.
        List<PortableTile> ptiles = new List<PortableTile>();
        // Each tile gets the same preparation as in SaveTileToFile, in the same order, before it
        // is wrapped.
        foreach (Tile tile in tiles)
        {
          if (tile.AdvancedMaterial == null)
            tile.AdvancedMaterial = MaterialsManager.CreateDefaultMaterialForTile(tile);

          if (TileImageManager.IsMultipleTileImages(tile) && tile.VariationMaterials == null)
            tile.VariationMaterials = RandomTileMaterialsSet.ConstructsOldVariationMaterials(tile.AdvancedMaterial, tile, true);
          
          PrepareMaterialForSerialization(tile.AdvancedMaterial);
          if (tile.VariationMaterials != null)
            foreach (Material variationMat in tile.VariationMaterials)
              PrepareMaterialForSerialization(variationMat);
          
          ptiles.Add(new PortableTile(tile));
        }

        FileStream s = File.Create(fileName);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(s,ptiles);
        s.Close();
      }
      catch(Exception e)
      {
        ErrorManager.Report("TileUtil::SaveTileCollectionToFile", "Cannot save collection of tiles", e);
        // Somebody else has to handle the exception.
        throw e;
      }
    }

    /// <summary>
    /// Produces the same serialized PortableTile as a file save, but in memory; through
    /// CreatePortableTile only the advanced material is converted, and variation materials are left
    /// as they are.
    /// </summary>
    public static byte[] CreatePortableTileBuffer(Tile tile)
    {
      try
      {
        byte[] buffer = null;
        using (MemoryStream ms = new MemoryStream())
        {
          PortableTile pt = CreatePortableTile(tile);

          BinaryFormatter bf = new BinaryFormatter();
          bf.Serialize(ms, pt);
          buffer = ms.ToArray();
        }
        return buffer;
      }
      catch (Exception e)
      {
        ErrorManager.Report("TileUtil::CreatePortableTileBuffer",e);
        // Somebody else has to handle the exception.
        throw e;
      }
    }

    public static PortableTile CreatePortableTile(Tile tile)
    {
      // Mutates the caller's tile in the same way the file savers do.
      if (tile.AdvancedMaterial == null)
        tile.AdvancedMaterial = MaterialsManager.CreateDefaultMaterialForTile(tile);

      PrepareMaterialForSerialization(tile.AdvancedMaterial);
      return new PortableTile(tile);
    }


    /// <summary>
    /// Use to load tile
    /// </summary>
    public static Tile LoadFromFile(string fileName)
    {
      try
      {
        FileStream s = new FileStream(fileName, FileMode.Open);
        
        BinaryFormatter bf = new BinaryFormatter();
        // Type resolution during deserialization goes through DocumentSerializationBinder, as in
        // every loader here.
        bf.Binder = new DocumentSerializationBinder();
        // The cast throws InvalidCastException when the stream's root is not a PortableTile, for
        // example a collection file; the catch block reports it and throws again.
        PortableTile pt = (PortableTile)bf.Deserialize(s);
        s.Close();
        
        // Writes each memory texture to a PNG under the temp UserImg folder and points the
        // material at that file, so a load leaves files on disk.
        RestoreMaterialFromSerialized(pt.Tile.AdvancedMaterial);
        if (pt.Tile.VariationMaterials != null)
          foreach (Material variationMat in pt.Tile.VariationMaterials)
            RestoreMaterialFromSerialized(variationMat);

        return pt.Tile;
      }
      catch(Exception e)
      {
        ErrorManager.Report("TileUtil::LoadFromFile", "Cannot load tile", e);
        // Somebody else has to handle the exception.
        throw e;
      }
    }

    /// <summary>
    /// Use to load collection of tiles (Serialization)
    /// </summary>
    public static TileCollection LoadTileCollectionFromFile(string fileName)
    {
      try
      {
        FileStream s = new FileStream(fileName, FileMode.Open);
        
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new DocumentSerializationBinder();
        List<PortableTile> pts = (List<PortableTile>)bf.Deserialize(s);
        s.Close();

        // Tiles are added in the order they were stored in the list.
        TileCollection result = new TileCollection();
        foreach (PortableTile pt in pts)
        {
          RestoreMaterialFromSerialized(pt.Tile.AdvancedMaterial);
          if (pt.Tile.VariationMaterials != null)
            foreach (Material variationMat in pt.Tile.VariationMaterials)
              RestoreMaterialFromSerialized(variationMat);

          result.Add(pt.Tile);
        }

        return result;
      }
      catch (Exception e)
      {
        ErrorManager.Report("TileUtil::LoadTileCollectionFromFile", "Cannot load collection of tiles", e);
        // Somebody else has to handle the exception.
        throw e;
      }
    }

    public static byte[] CreatePortableSanitaryObjectBuffer(ISanitary sanitaryObject)
    {
      try
      {
        // Build must come first so that the cached static geometry and transformable parts queried
        // below exist and are current.
        sanitaryObject.Build();

        // Collecting into a HashSet means a material shared by several parts is prepared once.
        HashSet<Material> matSet = new HashSet<Material>();
        sanitaryObject.GetCachedSataticGeometry().GetMaterials(matSet);
        foreach(var part in sanitaryObject.GetCachedTransformableParts())
        {
          part.Object3D.GetMaterials(matSet);
        }

        foreach(var mat in matSet)
        {
          PrepareMaterialForSerialization(mat);
        }

        MemoryStream ms = new MemoryStream();
        // PortableSanitaryObject is built only after all materials hold memory textures, so the
        // buffer carries the image data.
        var psanitary = new PortableSanitaryObject(sanitaryObject);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(ms, psanitary);
        byte[] buffer = ms.ToArray();
        ms.Close();
        return buffer;
      }
      catch (Exception e)
      {
        ErrorManager.Report("TileUtil::SaveToFile", "Cannot save tile", e);
        // Somebody else has to handle the exception.
        throw e;
      }
    }

    public static void SaveTilingSchemaToFile(string fileName, TilingSchema tilingSchema)
    {
      try
      {
        string directory = Path.GetDirectoryName(fileName);
        if (!Directory.Exists(directory))
        {
          Directory.CreateDirectory(directory);
        }
        
        // Tiles are prepared exactly as in SaveTileToFile, so a schema file carries each tile's
        // own materials.
        foreach (Tile tile in tilingSchema.Tiles)
        {
          if (tile.AdvancedMaterial == null)
            tile.AdvancedMaterial = MaterialsManager.CreateDefaultMaterialForTile(tile);

          if (TileImageManager.IsMultipleTileImages(tile) && tile.VariationMaterials == null)
            tile.VariationMaterials = RandomTileMaterialsSet.ConstructsOldVariationMaterials(tile.AdvancedMaterial, tile, true);
          
          PrepareMaterialForSerialization(tile.AdvancedMaterial);
          if (tile.VariationMaterials != null)
            foreach (Material variationMat in tile.VariationMaterials)
              PrepareMaterialForSerialization(variationMat);
        }

        List<Material> usedMaterials = tilingSchema.GetUsedMaterials();
        // The count is taken after the tiles were prepared; null entries in the list still count
        // toward it.
        if (usedMaterials.Count < 2)
        {
          // usedMaterials == 1 - single material/image
          // usedMaterials == 0 - universal material/image

          // there is no need for tiling schema to exists
          tilingSchema.InvalidateMaterials();
        }
        else
        {
          foreach (Material usedMat in usedMaterials)
          {
            // Null entries in the used-material list are skipped rather than dereferenced.
            if (usedMat == null)
            {
              continue;
            }

            PrepareMaterialForSerialization(usedMat);
          }
        }
        
        // Wrapped only after all preparation, so the portable copy sees memory-based textures.
        PortableTilingSchema tilingSchemaToSave = new PortableTilingSchema(tilingSchema);

        FileStream s = File.Create(fileName);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(s, tilingSchemaToSave);
        s.Close();
      }
      catch (Exception e)
      {
        ErrorManager.Report("TileUtil::SaveTilingSchemaToFile", "Cannot save tile", e);
        // Somebody else has to handle the exception.
        throw e;
      }
    }

    /// <summary>
    /// Normal wallboard can not be Binary serialized because it contains eg. ConverterHelper
    /// - for this reason there is special function, which creates a new instance of WallBoard and 
    /// serializes it to binary file
    /// </summary>
    public static void SaveWallTileBoardToPortableFile(string fileName, WallTileBoard wallTileBoard)
    {
      try
      {
        // The flag is set before anything else and always cleared in the finally block, including
        // on the early return and on exceptions.
        wallTileBoard.IsPortableSerialization = true;
        string directory = Path.GetDirectoryName(fileName);
        // A file name without a directory part makes the method return without writing any file
        // and without reporting anything.
        if (string.IsNullOrEmpty(directory))
        {
          return;
        }

        if (!Directory.Exists(directory))
        {
          Directory.CreateDirectory(directory);
        }

        // Passed false, so tile materials are not prepared here; only material sections and each
        // tiling schema's used materials are converted.
        PrepareWallTileBoardForSerialiaztion(wallTileBoard, false);
        
        PortableWallTileBoard portableTileBoard = new PortableWallTileBoard(wallTileBoard);

        FileStream s = File.Create(fileName);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(s, portableTileBoard);
        s.Close();
      }
      catch (Exception e)
      {
        ErrorManager.Report("TileUtil::SaveWallTileBoartToFile", "Cannot save tile", e);
        throw e;// Somebody else has to handle the exception.
      }
      finally
      {
        wallTileBoard.IsPortableSerialization = false;
      }
    }


    /// <summary>
    /// Walks the board's sections and converts their materials to memory textures; nested wall
    /// boards are handled by recursion, always with multiple set to false.
    /// </summary>
    private static void PrepareWallTileBoardForSerialiaztion(WallTileBoard wallTileBoard, bool multiple = false)
    {
      // Count() and ElementAt(i) are called on AllSections for every index rather than iterating
      // it once.
      for (int i = 0; i < wallTileBoard.AllSections.Count(); i++)
      {
        var section    = wallTileBoard.AllSections.ElementAt(i);
        var mat        = section as MaterialSection;
        var tileSec    = section as TilingSection;
        var wallSec    = section as WallBoardSection;

        // Edge sections are checked first and have nothing to prepare.
        if (section is EdgeSection)
        {
          continue;
        }
        else if (mat != null)
        {
          PrepareMaterialForSerialization(mat.Material);
        }
        else if (tileSec != null)
        {
          // When multiple is set, each distinct tile of the schema is prepared once; the
          // List.Contains check skips tiles already handled.
          if (multiple)
          {
            List<Tile> tiles = new List<Tile>();

            foreach (Tile tile in tileSec.TilingSchema.Tiles)
            {
              if (!tiles.Contains(tile))
              {
                if (tile.AdvancedMaterial == null)
                  tile.AdvancedMaterial = MaterialsManager.CreateDefaultMaterialForTile(tile);

                if (TileImageManager.IsMultipleTileImages(tile) && tile.VariationMaterials == null)
                  tile.VariationMaterials = RandomTileMaterialsSet.ConstructsOldVariationMaterials(tile.AdvancedMaterial, tile, true);
                  
                PrepareMaterialForSerialization(tile.AdvancedMaterial);
                if (tile.VariationMaterials != null)
                  foreach (Material variationMat in tile.VariationMaterials)
                    PrepareMaterialForSerialization(variationMat);

                tiles.Add(tile);
              }
            }
          }

          // Fewer than two used materials invalidates the schema's materials, but the loop below
          // still prepares whatever the list holds, skipping nulls.
          List<Material> usedMat = tileSec.TilingSchema.GetUsedMaterials();
          if (usedMat.Count < 2)
            tileSec.TilingSchema.InvalidateMaterials();

          foreach (Material material in usedMat)
          {
            if (material == null)
              continue;

            PrepareMaterialForSerialization(material);
          }
        }
        else if (wallSec != null)
          PrepareWallTileBoardForSerialiaztion(wallSec.WallBoard, false);
      }
    }


    /// <summary>
    /// Use to load sanitary object from XML/Sbag file - should be self-contained and resources URI should be in format sbag;sanitaryFileName/material resource name
    /// </summary>
    public static ISanitary LoadSanitaryObjectFromFile(string fileName)
    {
      try
      {
        PortableSanitaryObject psanitary = null;
        // The using block closes the stream before any material restoration writes files.
        using (FileStream s = new FileStream(fileName, FileMode.Open))
        {
          BinaryFormatter bf = new BinaryFormatter();
          bf.Binder = new DocumentSerializationBinder();
          psanitary = (PortableSanitaryObject)bf.Deserialize(s);
        }

        // Materials are gathered from the same cached geometry and parts that the buffer save
        // used, deduplicated by the HashSet.
        HashSet<Material> matSet = new HashSet<Material>();
        psanitary.SanitaryObject.GetCachedSataticGeometry().GetMaterials(matSet);
        foreach(var part in psanitary.SanitaryObject.GetCachedTransformableParts())
        {
          part.Object3D.GetMaterials(matSet);
        }

        foreach (var mat in matSet)
        {
          RestoreMaterialFromSerialized(mat);
        }
        return psanitary.SanitaryObject;
      }
      catch (Exception e)
      {
        ErrorManager.Report("TileUtil::LoadSanitaryObjectFromFile",e);
        throw e;
      }
    }

    public static TilingSchema LoadTilingSchemaFromFile(string fileName)
    {
      try
      {
        PortableTilingSchema tilingSchema = null;
        using (FileStream s = new FileStream(fileName, FileMode.Open, FileAccess.Read))
        {
          BinaryFormatter bf = new BinaryFormatter();
          bf.Binder = new DocumentSerializationBinder();
          tilingSchema = (PortableTilingSchema)bf.Deserialize(s);
        }

        // Pairs of (diffuse export filename before restore, after restore), added in the same
        // order as the schema's tiles; UpdateTilingSchemaMaterials relies on that index order to
        // reach tiles[j].
        List<Tuple<string, string>> filenames = new List<Tuple<string, string>>();
        foreach (Tile tile in tilingSchema.TilingSchema.Tiles)
        {
          // Read before restoring, while the diffuse map is still the serialized memory texture.
          string oldDiffuseFilename = tile.AdvancedMaterial.DiffuseMap.GetPreferredExportFilename();
          RestoreMaterialFromSerialized(tile.AdvancedMaterial);
          if (tile.VariationMaterials != null)
            foreach (Material variationMat in tile.VariationMaterials)
              RestoreMaterialFromSerialized(variationMat);

          // After restoring, the diffuse map is a new UserImg file, usually with a GUID-based name
          // plus any "_V" suffix.
          filenames.Add(new Tuple<string, string>(oldDiffuseFilename, tile.AdvancedMaterial.DiffuseMap.GetPreferredExportFilename()));
        }

        List<Material> usedMaterials = tilingSchema.TilingSchema.GetUsedMaterials();
        if (usedMaterials.Count < 2)
          tilingSchema.TilingSchema.InvalidateMaterials();
        else
        {
          // TilingSchema Restoration
          UpdateTilingSchemaMaterials(usedMaterials, filenames, tilingSchema.TilingSchema.Tiles);

          // UpdateTilingSchemaMaterials can remove entries from the list, so the count is checked
          // again after it runs.
          if (usedMaterials.Count < 2)
            tilingSchema.TilingSchema.InvalidateMaterials();
        }
        
        return tilingSchema.TilingSchema;
      }
      catch (Exception e)
      {
        ErrorManager.Report("TileUtil::LoadTilingSchemaFromFile", "Cannot load tile", e);
        // Somebody else has to handle the exception.
        throw e;
      }
    }

    public static WallTileBoard LoadWallTileBoardFromFile(string fileName)
    {
      try
      {
        PortableWallTileBoard portableBoard = null;
        using (FileStream s = new FileStream(fileName, FileMode.Open, FileAccess.Read))
        {
          BinaryFormatter bf = new BinaryFormatter();
          bf.Binder = new DocumentSerializationBinder();
          portableBoard = (PortableWallTileBoard)bf.Deserialize(s);
        }
        // Restores materials on the deserialized board before cloning, so the clone is built from
        // file-backed textures.
        RestoreWallTileBoardFromSerialized(portableBoard.WallTileBoard);
        // Returns a clone of the restored board rather than the deserialized instance itself.
        return portableBoard.WallTileBoard.Clone();
      }
      catch (Exception e)
      {
        // Unlike the other loaders, the exception is only reported, and the method falls through
        // to return null, so callers must check for null.
        ErrorManager.Report("TileUtil::LoadWallTileBoardFromFile", e);
      }
      return null;
    }


    /// <summary>
    /// Only material and tiling sections are restored; every other section kind is left as
    /// deserialized.
    /// </summary>
    private static void RestoreWallTileBoardFromSerialized(WallTileBoard wallTileBoard)
    {
      foreach (WallTileBoardSection section in wallTileBoard.AllSections)
      {
        MaterialSection ms = section as MaterialSection;
        TilingSection ts = section as TilingSection;
        if (ms != null)
        {
          RestoreMaterialFromSerialized(ms.Material);
        }
        else if (ts != null)
        {
          // If tiling updated in db, then we have to update it
          List<Tuple<string, string>> filenames = new List<Tuple<string,string>>();

          // Variation suffix generation for tiles
          foreach (Tile tile in ts.TilingSchema.Tiles)
          {
            // Tiles without a material get a default one, so the diffuse filename read below is
            // available.
            if (tile.AdvancedMaterial == null)
              tile.AdvancedMaterial = MaterialsManager.CreateDefaultMaterialForTile(tile);
            
            // Same before-and-after filename pairing as in LoadTilingSchemaFromFile, kept in tile
            // order.
            string oldDiffuseFilename = tile.AdvancedMaterial.DiffuseMap.GetPreferredExportFilename();
            RestoreMaterialFromSerialized(tile.AdvancedMaterial);
            if (tile.VariationMaterials != null)
              foreach (Material variationMat in tile.VariationMaterials)
                RestoreMaterialFromSerialized(variationMat);

            filenames.Add(new Tuple<string, string>(oldDiffuseFilename, tile.AdvancedMaterial.DiffuseMap.GetPreferredExportFilename()));
          }

          List<Material> usedMaterials = ts.TilingSchema.GetUsedMaterials();
          if (usedMaterials.Count < 2)
            ts.TilingSchema.InvalidateMaterials();
          else
          {
            // TilingSchema Restoration
            UpdateTilingSchemaMaterials(usedMaterials, filenames, ts.TilingSchema.Tiles);

            // Checked again because the update can remove materials from the list.
            if (usedMaterials.Count < 2)
              ts.TilingSchema.InvalidateMaterials();
          }
        }
      }
    }

    /// <summary>
    /// Tiling schema materials can be unwanted updated in database after material update
    /// In that case we have to use new materials, but keep same variations (BumpMap4, ReflectionMap4 a pod.)
    /// </summary>
    private static void UpdateTilingSchemaMaterials(List<Material> usedMaterials, List<Tuple<string, string>> oldToNewFiles, TileCollection tiles)
    {
      // 1. We have to find which materials exists in container and which it is
      for (int i = usedMaterials.Count - 1; i >= 0; i--)
      {
        Material usedMat = usedMaterials[i];
        if (usedMat == null)
          continue;

        string newFilePath = string.Empty;
        string oldFilePath = usedMat.DiffuseMap.GetPreferredExportFilename();
        // A material whose diffuse name has no "_V" keeps newFilePath empty and is removed from
        // the list below.
        int currVariationIndex = oldFilePath.IndexOf("_V", StringComparison.InvariantCulture);
        if (currVariationIndex >= 0)
        {
          // The suffix runs from "_V" to the end, extension included; for "abc_V3.png" it is
          // "_V3.png".
          string variationIndexStr = oldFilePath.Substring(currVariationIndex, oldFilePath.Length - currVariationIndex);

          for (int j = 0; j < oldToNewFiles.Count; j++)
          {
            Tuple<string, string> pair = oldToNewFiles[j];
            // An exact match means the material is one of the tiles' own materials: it takes tile
            // j's already restored diffuse, bump and reflection maps, relying on oldToNewFiles
            // being in tile order.
            if (oldFilePath == pair.Item1)
            {
              newFilePath = Path.GetFileNameWithoutExtension(pair.Item2);
              
              usedMaterials[i].DiffuseMap = tiles[j].AdvancedMaterial.DiffuseMap;
              usedMaterials[i].BumpMap = tiles[j].AdvancedMaterial.BumpMap;
              usedMaterials[i].ReflectionMap = tiles[j].AdvancedMaterial.ReflectionMap;
              break;
            }
            else
            {
              int variationIndexPos = pair.Item1.IndexOf("_V", StringComparison.InvariantCulture);
              // Otherwise a pair whose old name shares the prefix before "_V" is used: for
              // "abc_V3.png" against ("abc_V1.png", "f00_V1.png") the prefixes "abc" match, and
              // the result is "f00" + "_V3.png" = "f00_V3.png".
              if (variationIndexPos != -1 && pair.Item1.Substring(0, variationIndexPos) == oldFilePath.Substring(0, currVariationIndex))
              {
                variationIndexPos = pair.Item2.IndexOf("_V", StringComparison.InvariantCulture);
                // If the restored name has no "_V" there is no base to attach the suffix to, so
                // the search stops and the material ends up removed.
                if (variationIndexPos < 0)
                  break;

                newFilePath = Path.GetFileNameWithoutExtension(pair.Item2.Substring(0, variationIndexPos)) + variationIndexStr;
                break;
              }
            }
          }
        }

        // Also empty when no pair matched at all, so unmatched materials are dropped from
        // usedMaterials.
        if (string.IsNullOrEmpty(newFilePath))
        {
          usedMaterials.RemoveAt(i);
        }
        else
        {
          // The computed name is used for the diffuse texture when that texture is still
          // memory-backed; parameters already file-backed, such as the maps just copied from a
          // tile, are left unchanged.
          RestoreMaterialFromSerialized(usedMaterials[i], newFilePath);
        }
      }
    }

    #region TileSerialization
    private static void PrepareMaterialForSerialization(Material material)
    {
      // Only parameters whose value is a MaterialTexture are touched; other parameter values are
      // left unchanged.
      foreach (MaterialParameter param in material.Parameters)
      {
        if (param.Value is MaterialTexture)
        {
          // -----------------
          // Convert bitmaps to memory based bitmaps, so they can be safely serialized.
          // -----------------

          MaterialTexture matTexture = param.Value as MaterialTexture;
          // Textures that are already memory-based are skipped, so calling this twice on a shared
          // material converts each texture only once.
          if (matTexture.Source != null && !(matTexture.Source is MemoryTextureSource))
          {
            // Only the file name part of the export name is kept and stored with the memory copy;
            // RestoreMaterialFromSerialized reads its "_V" suffix back later.
            string filename = Path.GetFileName(matTexture.Source.GetPreferredExportFilename());
            // Convert to memory image.
            Image image      = null;
            try
            {
              // Read failures are swallowed, and the parameter then keeps its original, non-memory
              // source.
              image = ImageUtil.ReadImageFromTextureSource(matTexture.Source);
            }
            // Skip some of user images
            catch (Exception) { }

            if (image != null)
            {
              using (MemoryStream stream = new MemoryStream())
              {
                // Always re-encoded as PNG, whatever the source format was.
                image.Save(stream, ImageFormat.Png);
                // The stream is rewound so that MemoryTextureSource reads from the first byte.
                stream.Seek(0, SeekOrigin.Begin);
                MemoryTextureSource texSource = new MemoryTextureSource(stream, filename);

                // The parameter gets a new MaterialTexture; the old MaterialTexture object itself
                // is not modified.
                param.Value = new MaterialTexture(texSource);
              }

              image.Dispose();
            }
          }
        }
      }
    }

    private static void RestoreMaterialFromSerialized(Material material)
    {
      // With an empty name, every restored texture, the diffuse one included, gets a GUID-based
      // file name.
      RestoreMaterialFromSerialized(material, string.Empty);
    }

    private static void RestoreMaterialFromSerialized(Material material, string diffuseFilename)
    {
      foreach (MaterialParameter param in material.Parameters)
      {
        if (param.Value is MaterialTexture)
        {
          MaterialTexture matTexture = param.Value as MaterialTexture;
          // Only memory-based textures, the ones produced by serialization, are written out;
          // file-based ones stay as they are.
          if (matTexture.Source != null && matTexture.Source is MemoryTextureSource)
          {
            Image image = null;
            // A texture that cannot be decoded keeps its memory source.
            try // skip some material textures
            {
              image = ImageUtil.ReadImageFromTextureSource(matTexture.Source);
            }
            catch (Exception) { }

            if (image != null)
            {
              string filename = string.Empty;
              // The object casts force reference equality, so the given diffuseFilename applies
              // only to the parameter whose source is the very instance held by DiffuseMap.
              if ((object)matTexture.Source == (object)material.DiffuseMap)
                filename = diffuseFilename;

              if (string.IsNullOrEmpty(filename))
              {
                // The fallback name is a GUID without dashes, keeping any "_V" suffix of the
                // source name; "tile_V2.png" becomes the GUID followed by "_V2.png".
                filename = Guid.NewGuid().ToString().Replace("-", "");
                string tmpFilename = matTexture.Source.GetPreferredExportFilename();
                int variationIndex = tmpFilename.IndexOf("_V", StringComparison.InvariantCulture);
                if (variationIndex != -1)
                  filename += tmpFilename.Substring(variationIndex, tmpFilename.Length - variationIndex);
              }

              // All restored images go into the UserImg folder under PritezaSettings.TempPath,
              // which is created on first use.
              string path = Path.Combine(PritezaSettings.TempPath, "UserImg");
              if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

              // Strips only the last extension, so "x_V2.png" becomes "x_V2" and the file is
              // written as "x_V2.png".
              filename = Path.GetFileNameWithoutExtension(filename);
              string destPath = Path.Combine(path, filename + ".png");
              ImageUtil.SaveEncodedVsPng(image, destPath);

              // The parameter now points at the written PNG file instead of memory, which is what
              // the save path later converts back.
              UserImageTextureSource texSource = new UserImageTextureSource(destPath);
              
              param.Value = new MaterialTexture(texSource);

              image.Dispose();
            }
          }
        }
      }
    }
    #endregion
  }
}
