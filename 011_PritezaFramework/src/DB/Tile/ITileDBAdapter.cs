/*
 * Defines the contract for a tile database adapter on top of IDBAdapter. It exposes read-only
 * collection properties for lookup data, many overloaded queries that return tiles, tile sets,
 * brands, prices and counts, and paired Append, Update and Delete methods for each entity.
 * CreateConnection, OpenConnection and CloseConnection handle the connection. ExecuteNonQuery and
 * ExecuteReader run query text directly.
 */
namespace Priteza.Framework.DB.Tile
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data.Common;
	using Priteza.Datamodel.Tiles;

	/// <summary>
	/// Implementers must also provide every member inherited from IDBAdapter.
	/// </summary>
	public interface ITileDBAdapter: IDBAdapter
	{
		/// <summary>
		/// useResourcePooling defaults to true, so a call with only a path asks for pooling.
		/// </summary>
		void CreateConnection(string path, bool useResourcePooling = true);

		BrandCollection Brands { get; }

		BrandGroupCollection BrandGroups { get; }

		DestinationCollection Destinations { get; }

		InfoCollection Infos { get; }

		MaterialCollection Materials { get; }

		FormatCollection Formats { get; }

		LanguageCollection Languages { get; }

		TileTypeCollection TileTypes { get; }

		TileColorCollection TileColors { get; }

		TileStyleCollection TileStyles { get; }

		PriceUnitCollection PriceUnits { get; }

		PriceGroupCollection PriceGroups { get; }

		/// <summary>
		/// Unlike the PriceGroups property, this takes a brand ID, so the caller picks which brand
		/// narrows the result.
		/// </summary>
		PriceGroupCollection GetPriceGroups(uint brandID);

		PackingCollection Packings { get; }

		Profile3DCollection Profiles3D { get; }

		TileShapeCollection TileShapes { get; }

		int AppendPacking(Packing packing);

		int UpdatePacking(Packing packing);

		uint GetPackingID(Packing packing);

		SeriesCollection Series { get; }

		SeriesGroupCollection SeriesGroups { get; }

		Palette PritezaPalette { get; }

		StyleCollection GetStyles();

		TileStyleCollection GetTileStyles();

		/// <summary>
		/// The overload with one bool and the one with two bools have no default values, so a
		/// one-argument call never supplies the modified flag.
		/// </summary>
		BrandCollection GetBrands(bool actual);

		BrandCollection GetBrands(bool actual, bool modified);

		BrandCollection GetBrandsWithImages(bool actualOnly);

		BrandCollection GetBrands(string folderName);

		uint GetBrandID(Brand brand);

		Brand GetBrand(uint brandID);

		uint GetSeriesID(Series series);

		List<TileSelectedColor> GetSimilarColors(List<int> colorIds);

		/// <summary>
		/// Both flags default to false, so GetTiles() with no arguments resolves to this overload,
		/// the only one whose parameters are all optional.
		/// </summary>
		TileCollection GetTiles(bool actual = false, bool usableOnly = false);

		TileCollection GetTiles(string searchText, bool actual, bool usableOnly);

		TileCollection GetTilesWithPrice();

		/// <summary>
		/// This returns plain int values rather than a collection type. Only favoriteTiles has a
		/// default (null), so every other filter must be passed.
		/// </summary>
		List<int> GetPaletteColors(Brand brand, Series series, TileType type, TileColor color, Format format, Destination destination
			, Material material, UsageArea usageArea, TileStyle tileStyle, bool usableOnly, Settings.TileRange m_tileRange, List<uint> favoriteTiles = null);

		TileCollection GetTiles(Brand brand);

		TileCollection GetTiles(Format format);

		TileCollection GetTopTiles(int count);

		/// <summary>
		/// Only maxCountOfSearchTile has a default, so every other argument must be given.
		/// thickness is double? and can be passed as null. Leaving out the last argument passes
		/// 20000.
		/// </summary>
		TileCollection GetTiles(Brand brand, Series series, TileType type, TileColor color, Format format, double? thickness, Destination destination
			, Material material, UsageArea usageArea, Settings.TileRange tileRange, DateTime dateTimeStartNew, TileStyle tileStyle, bool usableOnly
			, List<TileSelectedColor> colors, TileFilterQualityTypes tileQuality, Tile.MaterialTemplateTypes surface, string searchText
			, int maxCountOfSearchTile = 20000);

		void SetUseCoding();

		TileCollection GetTiles(List<TileSelectedColor> colors, TileType tileType, uint brandId);

		TileCollection GetTilesByOrderNumber(string ordernumber);

		Tile GetTileByDescription(string description);

		Tile GetTileByID(uint tileID);

		TileCollection GetTilesSimplisticByIDs(uint[] ids);

		Tile GetTileByFileName(string fileName);

		TileCollection GetTilePrices(uint brandID);

		float GetTilePrice(uint tileID);

		Tuple<PriceUnit, Packing> GetTilePriceUnitData(uint tileID);

		TileCollection GetTilesByPath(string tilepath);

		/// <summary>
		/// GetNewID has eight overloads, for Brand, Series, Format, Packing, TileSet, TileStyle,
		/// PriceGroup and Tile. The compiler picks one by the argument's static type, so passing an
		/// uncast null literal does not compile because the call is ambiguous.
		/// </summary>
		uint GetNewID(Brand brand);

		DateTime GetLastBrandUpdate();

		uint GetNewID(Series series);

		uint GetNewID(Format format);

		uint GetNewID(Packing packing);

		uint GetNewID(TileSet tileset);

		uint GetNewID(TileStyle style);

		uint GetNewID(PriceGroup priceGroup);

		uint GetNewID(Tile tile);

		uint GetCount(Brand brand, bool series);

		uint GetCount(Series series);

		/// <summary>
		/// This looks up a tile set by a uint ID, while GetTileSet below takes an int. Callers must
		/// match the integer type to the method they call.
		/// </summary>
		TileSet GetTileSetByID(uint TilesetID);

		TileSet GetTileSet(int id);

		TileSetCollection GetTileSets();

		TileSetCollection GetTileSets(Tile tile);

		TileSetCollection GetTileSets(bool withinTiles);

		TileSetCollection GetTileSets(Series series);

		/// <summary>
		/// The withinTiles flag appears only on some GetTileSets overloads. GetTileSets(Series) and
		/// GetTileSets(Series, bool) are separate members.
		/// </summary>
		TileSetCollection GetTileSets(BrandGroup brandGroup, bool withinTiles);

		TileSetCollection GetTileSets(Brand brand, bool withinTiles);

		TileSetCollection GetTileSets(Series series, bool withinTiles);

		TSetTileContainerCollection GetTileSetTiles(TileSet tileset);

		void AppendTileSet(TileSet tileset);

		void AppendStyle(Style style);

		void DeleteStyle(Style style);

		void UpdateStyle(Style style);

		void AppendTileStyle(TileStyle style);

		void DeleteTileStyle(TileStyle style);

		void UpdateTileStyle(TileStyle style);

		void AppendBrand(Brand brand);

		void AppendBrandGroup(BrandGroup brandGroup);

		void UpdateBrand(Brand brand);

		void DeleteBrand(Brand brand);

		void HideBrand(Brand brand);

		int AppendSeries(Series series);

		int AppendSeriesGroup(SeriesGroup seriesGroup);

		void AppendFormat(Format format);
		/// <summary>
		/// Deletion takes a list of uint format IDs, whereas AppendFormat takes a Format object.
		/// </summary>
		void DeleteFormats(List<uint> formats);

		bool IsActualFormat(uint formatId);

		void AppendPriceGroup(PriceGroup priceGroup);

		int UpdatePriceGroup(PriceGroup priceGroup);

		int UpdateSeries(Series series);

		int UpdateSeriesGroup(SeriesGroup seriesGroup);

		void DeleteSeries(Series series);

		void DeleteSeriesGroup(SeriesGroup seriesGroup);

		/// <summary>
		/// DeleteTiles is overloaded by scope (Series, Brand, a single Tile, a TileCollection). An
		/// uncast null argument is ambiguous here too.
		/// </summary>
		void DeleteTiles(Series series);

		void DeleteTiles(Brand brand);

		void DeleteTiles(Tile tile);

		void DeleteTiles(TileCollection tiles);

		/// <summary>
		/// updateAdvancedMaterial defaults to false, so callers must opt in explicitly.
		/// </summary>
		int UpdateTile(Tile tile, bool updateAdvancedMaterial = false);

		int AppendTile(Tile tile);

		void UpdateTileSet(TileSet tileset);

		void DeleteTileSet(TileSet tileset);

		void DeleteTileSets(Series series);

		/// <summary>
		/// Tile-set contents can be passed either as an ID plus a container collection or as a
		/// whole TileSet (next overload). UpdateTileSetTiles and DeleteTileSetTiles follow the same
		/// pairing.
		/// </summary>
		void AppendTileSetTiles(uint TileSetID, TSetTileContainerCollection tsTiles);

		void AppendTileSetTiles(TileSet tileset);

		int AppendTileDominantColors(TileDominantColor color);

		int UpdateNumberOfVariations(uint tileId, int variationsCount);

		void UpdateTileSetTiles(TileSet tileset);

		void UpdateTileSetTiles(uint tilesetID, TSetTileContainerCollection tsTiles);

		void DeleteTileSetTiles(TileSet tileset);

		void TranslateDB(Language language);
		void ReadSeries();
		void ReadFormats();

		List<uint> GetTilesFormatsIds();
		void ReadTileColors();

		void DeleteTileSetTiles(uint tilesetID, TSetTileContainerCollection tsTiles);

		TileCollection GetTiles(Material material);

		TileCollection GetTiles(Series series);

		TileCollection GetTiles(Series series, bool usableOnly);

		TileCollection GetTiles(TileColor color);

		TileCollection GetTiles(TileType tiletype);

		TileCollection GetTiles(Brand brand, string orderNumberText, string colorText, string descriptionText, bool contains, decimal price, int compareAction);

		void AppendTileToTileRef(Tile tile, Tile tileRef);

		TileCollection GetRelatedTiles(Tile tile);

		ArrayList GetSalesManagers();

		void DeleteTileToTileRef(Tile tile, Tile tileRef);

		void DeleteTileDominantColors(uint tileID);

		void DeleteBrandTilesDominantColors(uint brandID, bool exceptBrand);

		void DeleteCustomTileDominantColors(Series seria);

		int AppendMaterial(Material material);

		int DeleteMaterials();

		int DeleteTileStyles();

		/// <summary>
		/// The query is a single string with no parameter list, so any values have to be written
		/// into the text itself.
		/// </summary>
		int ExecuteNonQuery(string query);

		/// <summary>
		/// DbDataReader is IDisposable, so the caller owns the returned reader and should dispose
		/// it.
		/// </summary>
		DbDataReader ExecuteReader(string query);

		void CloseConnection();

		void OpenConnection();

		void AppendTileBarcode(uint tileID, string barcode, int typeBarcode);

		void UpdateTileBarcode(uint tileID, string barcode, int typeBarcode);

		int UpdateTilePrice(Tile tile);

		string GetTileBarcode(uint tileID);

		/// <summary>
		/// The Hashtable has object keys and values, so readers must cast its entries. The brand
		/// overload returns a typed Dictionary&lt;uint, string&gt; instead.
		/// </summary>
		Hashtable GetTileBarcodes();

		Dictionary<uint, string> GetTileBarcodes(uint brandID);

		Priteza.Datamodel.Tiles.Tile GetTileByBarcode(string barcode);

		/// <summary>
		/// tileRange is an int here, while GetTiles and GetPaletteColors take Settings.TileRange.
		/// The overload without a brand returns a dictionary of uint counts rather than a single
		/// uint.
		/// </summary>
		uint GetCountTiles(Brand brand, int tileRange);

		Dictionary<uint, uint> GetCountTiles(int tileRange);

		Priteza.Datamodel.Tiles.Palette GetPritezaPalette();

		bool IsDominantColorsChanged(List<Priteza.Utils.DominantColor> dominantColors, uint tileID);

		uint GetTileColorIDByName(string colorName);

		List<Priteza.Datamodel.Tiles.TileDominantColor> GetTileDominantColors(uint tileID);

		int ClearTileImportTable();

		List<TileDominantColor> GetTilesDominantColors(uint brandID);

		int SaveModifiedTilesToTileImport(Brand brand);

		bool DeleteAllDataOfBrand(Brand brand);

		/// <summary>
		/// The two-argument overload adds the deleteBrandInfo flag. The one-argument call has no
		/// default for it.
		/// </summary>
		bool DeleteAllDataOfBrand(Brand brand, bool deleteBrandInfo);

		int UpdateTileTableFromImportTileTable();

		List<TileSetToTiteRef> GetTileSetToTileRef(Brand brand);

		void AppendTileSetToTiteRef(TileSetToTiteRef tileSetToTiteRef);

		void SetBrandReadOnly(uint brandID, bool readOnly);

		/// <summary>
		/// Both this property and GetVersionStructure return System.Version.
		/// </summary>
		Version VersionStructure { get; }

		Version GetVersionStructure();

		TileShape GetTileShape(Tile tile);

		TileShape GetTileShape(uint tileShapeID);

		int AppendTileShape(TileShape tileShape);

		int UpdateTileShape(TileShape tileShape);

		int DeleteTileShapes();

		List<TileShape> GetTileShapes();

		bool ExistTile(uint tileID);

		/// <summary>
		/// skipThis defaults to true.
		/// </summary>
		bool HasTextureRefence(string textureName, Tile tile, bool skipThis = true);

		void RefreshStaticTables();

		/// <summary>
		/// GetSystemData and UpdateSystemData exchange the same raw byte array form.
		/// </summary>
		byte[] GetSystemData();

		void UpdateSystemData(byte[] bytes);

		int UpdateTileMaterialTemplateAndMaps(Tile tile);

		void SetUpdateTileMapsNeeded(List<Tile> tiles);

		UsageAreaCollection UsageAreas { get; }

		/// <summary>
		/// This is an int rather than a bool, and it has a public setter, so any holder of the
		/// interface can change it.
		/// </summary>
		int LoadingIsRunning { get; set; }
	}
}
