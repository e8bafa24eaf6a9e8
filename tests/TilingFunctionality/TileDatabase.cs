/*
 * Builds a tile catalogue for tests. It creates a SQLite file with the tables the tile adapter
 * reads and fills brand 7, series 70 and tiles 701 to 703. It writes 8 by 8 PNG pictures for the
 * tiles under the tile images path. It redirects the pictures root and patterns path settings into
 * its folder. It then registers a SQLite-backed subclass of TileMSAccessDBAdapter with the tile
 * manager. Dispose undoes the setup in reverse: it closes the connection, installs
 * DummyTileDBAdapter, restores both settings, clears the SQLite pools and deletes the folder.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.DB.Tile;

namespace Program.Tests.TilingFunctionality
{
	/// <summary>
	/// A tile catalogue the test makes: a SQLite file with the tables that the tile adapter reads (one brand, one
	/// series, three tiles with their pictures, all brown), read and written by the program's own TileMSAccessDBAdapter (its
	/// queries and readers) on a SQLite connection, as TileSQLDBAdapter opens MS SQL. It becomes the framework's
	/// tile database (Get.TileDBManager) until disposed.
	/// </summary>
	internal sealed class TileDatabase : IDisposable
	{
		/// <summary>
		/// Only connecting and closing are replaced; everything the adapter queries and reads is
		/// inherited unchanged.
		/// </summary>
		private class SQLiteTileAdapter : TileMSAccessDBAdapter
		{
			public override void CreateConnection(string path, bool useResourcePooling = true)
			{
				connection = new SQLiteConnection("URI=file:" + path, true);
				// VersionStructure is taken from the new connection as part of connecting.
				VersionStructure = GetVersionStructure();
			}

			public override void CloseConnection()
			{
				connection.Close();
			}
		}

		/// <summary>The colour of the tiles' pictures.</summary>
		public static readonly Color PictureColour = Color.FromArgb(140, 90, 40);

		public readonly string Folder = Path.Combine(Path.GetTempPath(), "TileDatabase-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Saved in the constructor and written back in Dispose.
		/// </summary>
		private readonly string oldPicturesRoot, oldPatternsPath;

		public TileDatabase()
		{
			Directory.CreateDirectory(Folder);
			string file = Path.Combine(Folder, "tiles.db");
			using (var connection = new SQLiteConnection("URI=file:" + file, true))
			{
				connection.Open();
				SQLiteCommand command = connection.CreateCommand();
				// Lookup tables the tiles refer to get only their ID column and no rows. Brand
				// "Ceramica" and series "Stone" carry the folder names used for the picture path.
				// Tile 701 is 300 by 600 at 25.5 per price unit 1 ('m2'), 702 is 200 by 200 with a
				// price of 0, and 703 is 100 by 100 at 9 per unit 2 ('pcs'). The tile insert names
				// only some columns, so the rest are NULL.
				command.CommandText =
					"CREATE TABLE Languages (LanguageID INTEGER, Name TEXT, NativeName TEXT, CodePage INTEGER);" +
					"CREATE TABLE Material (MaterialID INTEGER); CREATE TABLE Destination (DestinationID INTEGER); CREATE TABLE Info (InfoID INTEGER);" +
					"CREATE TABLE SeriesGroup (SeriesGroupID INTEGER); CREATE TABLE Format (FormatID INTEGER); CREATE TABLE TileColor (TileColorID INTEGER);" +
					"CREATE TABLE PriceGroup (PriceGroupID INTEGER); CREATE TABLE Packing (PackingID INTEGER); CREATE TABLE UsageArea (UsageAreaID INTEGER);" +
					"CREATE TABLE TileShape (TileShapeID INTEGER); CREATE TABLE Profile3D (Profile3DID INTEGER); CREATE TABLE BrandGroup (BrandGroupID INTEGER);" +
					"CREATE TABLE TileType (TileTypeID INTEGER, Name TEXT, Description TEXT, ShortName TEXT);" +
					"CREATE TABLE PriceUnit (PriceUnitID INTEGER, Name TEXT, Description TEXT);" +
					"CREATE TABLE TileBarcode (TileID INTEGER, TypeBarcode INTEGER, Barcode TEXT);" +
					"CREATE TABLE Brand (BrandID INTEGER, BrandGroupID INTEGER, Name TEXT, ShortName TEXT, Description TEXT, Country TEXT, HomePage TEXT, Logo TEXT," +
					" LastUpdate DATETIME, FolderName TEXT, IsNew BOOLEAN, IsActual BOOLEAN, ReadOnly BOOLEAN, Priority INTEGER, InfoID INTEGER, Single BOOLEAN);" +
					"CREATE TABLE Series (SeriesID INTEGER, BrandID INTEGER, Name TEXT, Description TEXT, FolderName TEXT, isActual BOOLEAN, IsNew BOOLEAN, InfoID INTEGER," +
					" NewDate DATETIME, DeleteDate DATETIME, SeriesGroupID INTEGER);" +
					"CREATE TABLE Tile (TileID INTEGER, SeriesID INTEGER, OrderNumber TEXT, FileName TEXT, TileTypeID INTEGER, Width REAL, Height REAL, Thickness REAL," +
					" JointSize REAL, Antislip INTEGER, PEI INTEGER, Reflection INTEGER, Description TEXT, Price REAL, PriceUnitID INTEGER, Updated DATETIME," +
					" NewDate DATETIME, DeletedDate DATETIME, isActual BOOLEAN, SpecialRequest BOOLEAN, HandMade BOOLEAN, Unusable BOOLEAN, Modified BOOLEAN," +
					" DestinationID INTEGER, FormatID INTEGER, MaterialID INTEGER, TileColorID INTEGER, PriceGroupID INTEGER, Profile3DID INTEGER," +
					" TileShapeID INTEGER, UsageAreaID INTEGER, PackingID INTEGER, InfoID INTEGER);" +
					"INSERT INTO TileType VALUES (1, 'Uni', 'Uni tile', 'U');" +
					"INSERT INTO PriceUnit VALUES (1, 'm2', 'square metre'); INSERT INTO PriceUnit VALUES (2, 'pcs', 'piece');" +
					"INSERT INTO Brand VALUES (7, 0, 'Ceramica', 'CER', '', '', '', '', NULL, 'Ceramica', 0, 1, 0, 1, NULL, 0);" +
					"INSERT INTO Series VALUES (70, 7, 'Stone', '', 'Stone', 1, 0, NULL, NULL, NULL, NULL);" +
					"INSERT INTO Tile (TileID, SeriesID, OrderNumber, FileName, TileTypeID, Width, Height, Thickness, JointSize, Description, Price, PriceUnitID," +
					" isActual, SpecialRequest, HandMade, Unusable, Modified) VALUES" +
					" (701, 70, 'ST-30', 'st30.png', 1, 300, 600, 8, 3, 'Stone 30x60', 25.5, 1, 1, 0, 0, 0, 0)," +
					" (702, 70, 'ST-20', 'st20.png', 1, 200, 200, 8, 2, 'Stone 20x20', 0, 1, 1, 0, 0, 0, 0)," +
					" (703, 70, 'ST-10', 'st10.png', 1, 100, 100, 6, 2, 'Stone 10x10', 9, 2, 1, 0, 0, 0, 0);";
				// A single call runs every statement in the script.
				command.ExecuteNonQuery();
			}

			// The tiles' pictures, where the tiles' default materials look for them.
			oldPicturesRoot = Get.PritezaSettings.TilesPicturesRoot;
			oldPatternsPath = Get.PritezaSettings.PatternsPath;
			Get.PritezaSettings.TilesPicturesRoot = Folder;
			Get.PritezaSettings.PatternsPath = Path.Combine(Folder, "Patterns");
			// The picture folder is read only after both settings are redirected, under the folder
			// names "Ceramica" and "Stone" from the Brand and Series rows.
			string pictures = Path.Combine(Get.PritezaSettings.TileImagesPath, "Ceramica", "Stone");
			Directory.CreateDirectory(pictures);
			// These names match the FileName column of the three tile rows.
			foreach (string name in new[] { "st30.png", "st20.png", "st10.png" })
				using (var bitmap = new Bitmap(8, 8))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
						g.Clear(PictureColour);
					bitmap.Save(Path.Combine(pictures, name), ImageFormat.Png);
				}

			// Connecting and reading the static tables come before the adapter is handed to the
			// manager.
			var adapter = new SQLiteTileAdapter();
			adapter.CreateConnection(file);
			adapter.ReadStaticTables();
			Get.TileDBManager.InitializeAdapter(adapter);
		}

		/// <summary>
		/// Delegates to the framework manager, so only IDs 701 to 703 exist here.
		/// </summary>
		public Tile this[uint tileID] => Get.TileDBManager.GetTileByID(tileID);

		public void Dispose()
		{
			Get.TileDBManager.CloseConnection();
			Get.TileDBManager.InitializeAdapter(new DummyTileDBAdapter());
			Get.PritezaSettings.TilesPicturesRoot = oldPicturesRoot;
			Get.PritezaSettings.PatternsPath = oldPatternsPath;
			// Releases pooled connections that could still hold the database file before the
			// folder is deleted; a failed delete is ignored.
			SQLiteConnection.ClearAllPools();
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}
}
