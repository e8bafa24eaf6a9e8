/*
 * Exports tile sets with BinaryFormatter and imports them back into the tileset store, dropping
 * sets that reference unknown tiles or duplicate an existing set. Import resets the static Errors
 * list and MainBrand, deserializes the file, filters it with RemoveInvalidTileSets and then saves
 * what remains. RemoveInvalidTileSets appends messages to Errors and sets MainBrand. Callers read
 * both after Import, and because they are static, each Import overwrites the previous results.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Document.Selectors;

namespace Priteza.Framework.DB.Tile.Tools
{
	using Tile = Priteza.Datamodel.Tiles.Tile;

	public class TileSetDataManager
	{
		private static ArrayList errors = new ArrayList();

		private static Brand mainBrand;

		public static ArrayList Errors
		{
			get
			{
				return errors;
			}
			set
			{
				errors = value;
			}
		}

		public static Brand MainBrand
		{
			get
			{
				return mainBrand;
			}
			set
			{
				mainBrand = value;
			}
		}

		public static void Export(TileSetCollection tilesets, string pathToFile)
		{
			SaveToFile(tilesets, pathToFile);
		}

		public static void Import(string pathToFile)
		{
			Errors.Clear();
			MainBrand = null;
			TileSetCollection tileSets = LoadFromFile(pathToFile);
			RemoveInvalidTileSets(tileSets);
			SaveTileSets(tileSets);
		}

		private static void SaveToFile(TileSetCollection tileSets, string pathToFile)
		{
			FileStream fileStream = new FileStream(pathToFile, FileMode.Create);
			if (fileStream != null)
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Serialize(fileStream, tileSets);
				fileStream.Close();
			}
		}

		private static TileSetCollection LoadFromFile(string pathToFile)
		{
			FileStream fileStream = new FileStream(pathToFile, FileMode.Open);
			TileSetCollection result = null;
			if (fileStream != null)
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Binder = new DocumentSerializationBinder();
				result = (TileSetCollection)binaryFormatter.Deserialize(fileStream);
				fileStream.Close();
			}
			return result;
		}

		private static void SaveTileSets(TileSetCollection tileSets)
		{
			// All file names are cleared before any set is saved, so every imported set goes to
			// SaveTileset with an empty FileName rather than the one it carried in the file.
			foreach (TileSet tileSet in tileSets)
			{
				tileSet.FileName = "";
			}
			foreach (TileSet tileSet in tileSets)
			{
				TilesetManager.Instance.SaveTileset(tileSet, "");
			}
		}

		private static void RemoveInvalidTileSets(TileSetCollection tileSets)
		{
			// The loop runs over a copy because sets are removed from tileSets inside it, and
			// removing from the collection being enumerated would break the enumeration.
			TileSetCollection tileSetCollection = new TileSetCollection();
			tileSetCollection.AddRange(tileSets);
			foreach (TileSet tileSet in tileSetCollection)
			{
				foreach (Tile tile in tileSet.Tiles.Tiles)
				{
					// One missing tile rejects the whole set, and the break keeps it to one
					// message per set.
					if (Get.TileDBManager.GetTileByID(tile.TileID) == null)
					{
						string error = FrameworkStrings.TILE_DATABASE_HAS_NO_TILE + tile.OrderNumber + ". " + FrameworkStrings.TILESET + " " + tileSet.Name + " " + FrameworkStrings.CANNOT_BE_IMPORTED;
						Errors.Add(error);
						tileSets.Remove(tileSet);
						break;
					}
				}
			}
			if (tileSets.Count == 0)
			{
				return;
			}
			// MainBrand comes from the first remaining set only, and that brand's existing sets
			// are the only ones checked for duplicates.
			Brand brand = (MainBrand = tileSets[0].MainSeries.Brand);
			TileSetCollection existingTileSets = TilesetManager.Instance.GetTileSets(brand, true);
			// The copy is rebuilt so the second pass visits only sets that survived the first.
			tileSetCollection.Clear();
			tileSetCollection.AddRange(tileSets);
			foreach (TileSet tileSet in tileSetCollection)
			{
				foreach (TileSet existingTileSet in existingTileSets)
				{
					// A duplicate has the same main series, the same tile count and every imported
					// tile contained in the existing set, for example 4 tiles against 4 with all
					// found.
					if (tileSet.MainSeries.SeriesID != existingTileSet.MainSeries.SeriesID || tileSet.Tiles.Count != existingTileSet.Tiles.Count)
					{
						continue;
					}
					// A set with zero tiles never sets isDuplicate, so it is always kept.
					bool isDuplicate = false;
					foreach (Tile tile in tileSet.Tiles.Tiles)
					{
						if (!existingTileSet.Tiles.Contains(tile))
						{
							isDuplicate = false;
							break;
						}
						isDuplicate = true;
					}
					if (isDuplicate)
					{
						string error = FrameworkStrings.TILESET + " " + tileSet.Name + " " + FrameworkStrings.ALREADY_EXIST;
						Errors.Add(error);
						tileSets.Remove(tileSet);
						break;
					}
				}
			}
		}
	}
}
