/*
 * Specialises TileDBManager for parquet and skirting products. A single shared instance is exposed
 * through Instance. Two static helpers each build a new TileTypeCollection of three tile types
 * fetched by fixed IDs.
 */
using Priteza.Datamodel.Tiles;

using System.Data.OleDb;
namespace Priteza.Framework.DB.Tile {
	/// <summary>
	/// Tile database manager for parquet and skirting products.
	/// </summary>
	public class ParquetDBManager : TileDBManager {

		#region //Instance

		/// <summary>
		/// Created once, when the class is first used; readonly keeps the reference from being
		/// replaced.
		/// </summary>
		private static readonly ParquetDBManager instance = new ParquetDBManager();

		public static ParquetDBManager Instance {
			get {
				return instance;
			}
		}

		#endregion


		/// <summary>
		/// Each call builds a new collection, adding the types for IDs 2, 3 and 4 in that order
		/// through Get.ParquetDBManager.TileTypes.
		/// </summary>
		public static Priteza.Datamodel.Tiles.TileTypeCollection GetTypesOfParquet()
		{
			Priteza.Datamodel.Tiles.TileTypeCollection tileTypes = new Priteza.Datamodel.Tiles.TileTypeCollection();
			tileTypes.Add(Priteza.Framework.Get.ParquetDBManager.TileTypes.GetByID(2u));
			tileTypes.Add(Priteza.Framework.Get.ParquetDBManager.TileTypes.GetByID(3u));
			tileTypes.Add(Priteza.Framework.Get.ParquetDBManager.TileTypes.GetByID(4u));
			return tileTypes;
		}
			

		/// <summary>
		/// Same pattern as GetTypesOfParquet, with IDs 5, 6 and 7.
		/// </summary>
		public static Priteza.Datamodel.Tiles.TileTypeCollection GetTypesOfSkirting()
		{
			Priteza.Datamodel.Tiles.TileTypeCollection tileTypes = new Priteza.Datamodel.Tiles.TileTypeCollection();
			tileTypes.Add(Priteza.Framework.Get.ParquetDBManager.TileTypes.GetByID(5u));
			tileTypes.Add(Priteza.Framework.Get.ParquetDBManager.TileTypes.GetByID(6u));
			tileTypes.Add(Priteza.Framework.Get.ParquetDBManager.TileTypes.GetByID(7u));
			return tileTypes;
		}		
	}
}
