/*
 * Implements ITileDBAdapter with no database behind it, so code that needs a tile adapter can run
 * without a tiles database. Every lookup returns a fixed answer: a newly created empty collection,
 * null, zero, false, an empty string or a default object. Every write, delete, connection and
 * maintenance call returns at once without effect. The only state kept across calls is the
 * LoadingIsRunning counter field and the system-data byte array, which UpdateSystemData replaces
 * and GetSystemData hands back. No call order is required.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Priteza.Framework.Diagnostics;
using System.Data.OleDb;
using System.Data.Common;
using Priteza.Datamodel.Tiles;
using Type = System.Type;
using Priteza.Datamodel.Document;
using Priteza.Framework.Settings;
using Priteza.Datamodel.Architect.GroupObjects;

namespace Priteza.Framework.DB.Tile
{
    /// <summary>
    /// Single-item lookups such as GetBrand, GetTileByID and GetTileShape return null, so callers
    /// must handle null; collection lookups mostly return empty collections instead.
    /// </summary>
    public class DummyTileDBAdapter : ITileDBAdapter
    {
        /// <summary>
        /// Each catalogue property below builds a new empty collection on every read, so two reads
        /// return different instances and items added to a returned collection are not seen by the
        /// next read.
        /// </summary>
        public Datamodel.Tiles.UsageAreaCollection UsageAreas => new Datamodel.Tiles.UsageAreaCollection();
        public Datamodel.Tiles.BrandCollection Brands
            => new BrandCollection();

        public Datamodel.Tiles.BrandGroupCollection BrandGroups
            => new BrandGroupCollection();
        
        public Datamodel.Tiles.DestinationCollection Destinations
            => new DestinationCollection();

        public InfoCollection Infos
            => new InfoCollection();

        public MaterialCollection Materials
            => new MaterialCollection();

        public Datamodel.Tiles.FormatCollection Formats
            => new FormatCollection();

        public Datamodel.Tiles.LanguageCollection Languages
            => new LanguageCollection();

        public Datamodel.Tiles.TileTypeCollection TileTypes
            => new TileTypeCollection();

        public Datamodel.Tiles.TileColorCollection TileColors
            => new TileColorCollection();

        public Datamodel.Tiles.TileStyleCollection TileStyles
            => new TileStyleCollection();

        public PriceUnitCollection PriceUnits
            => new PriceUnitCollection();

        public PriceGroupCollection PriceGroups
            => new PriceGroupCollection();

        public PackingCollection Packings
            => new PackingCollection();

        public Datamodel.Tiles.Profile3DCollection Profiles3D
            => new Datamodel.Tiles.Profile3DCollection();

        public TileShapeCollection TileShapes
            => new TileShapeCollection();
   
        public SeriesCollection Series
            => new SeriesCollection();

        public SeriesGroupCollection SeriesGroups
           => new SeriesGroupCollection();

        /// <summary>
        /// Backing field for LoadingIsRunning; it starts at 0 and changes only through the setter.
        /// </summary>
        private int iLoadingIsRunning = 0;
        /// <summary>
        /// Virtual so a subclass can report its own loading state; here the getter returns whatever
        /// was last assigned, e.g. after setting 2 a read gives 2.
        /// </summary>
        public virtual int LoadingIsRunning { get => iLoadingIsRunning; set => iLoadingIsRunning = value; }

        /// <summary>
        /// A new empty palette on every read, like the collection properties.
        /// </summary>
        public Datamodel.Tiles.Palette PritezaPalette => new Datamodel.Tiles.Palette();

        /// <summary>
        /// Fixed at 1.0 and get-only, so a check such as VersionStructure &gt;= new Version(4, 0)
        /// is false against this adapter.
        /// </summary>
        public Version VersionStructure { get; } = new Version(1, 0);

        /// <summary>
        /// Methods with void results that append, update or delete discard their arguments; nothing
        /// is stored, so a later Get does not return what was appended.
        /// </summary>
        public void AppendBrand(Datamodel.Tiles.Brand brand)
        {
            
        }

        public void AppendBrandGroup(BrandGroup brandGroup)
        {
            
        }

        public void AppendFormat(Datamodel.Tiles.Format format)
        {
            
        }

        /// <summary>
        /// Int-returning appends report 0 whatever the input, so a caller that reads the result as
        /// a new ID or as an affected-row count gets 0.
        /// </summary>
        public int AppendMaterial(Material material)
        {
            return 0;
        }

        public int AppendPacking(Datamodel.Tiles.Packing packing)
        {
            return 0;
        }

        public void AppendPriceGroup(Datamodel.Tiles.PriceGroup priceGroup)
        {
            
        }

        public int AppendSeries(Datamodel.Tiles.Series series)
        {
            return 0;
        }

        public int AppendSeriesGroup(SeriesGroup seriesGroup)
        {
            return 0;
        }

        public void AppendStyle(Style style)
        {
            
        }

        public int AppendTile(Datamodel.Tiles.Tile tile)
        {
            return 0;
        }

        public void AppendTileBarcode(uint tileID, string barcode, int typeBarcode)
        {
            
        }

        public int AppendTileDominantColors(TileDominantColor color)
        {
            return 0;
        }

        public void AppendTileSet(TileSet tileset)
        {
           
        }

        public void AppendTileSetTiles(uint TileSetID, TSetTileContainerCollection tsTiles)
        {
            
        }

        public void AppendTileSetTiles(TileSet tileset)
        {
           
        }

        public void AppendTileSetToTiteRef(TileSetToTiteRef tileSetToTiteRef)
        {
            
        }

        public int AppendTileShape(TileShape tileShape)
        {
            return 0;
        }

        public void AppendTileStyle(Datamodel.Tiles.TileStyle style)
        {
           
        }

        public void AppendTileToTileRef(Datamodel.Tiles.Tile tile, Datamodel.Tiles.Tile tileRef)
        {
           
        }

        /// <summary>
        /// Reports 0 rows cleared.
        /// </summary>
        public int ClearTileImportTable()
        {
            return 0;
        }

        public void CloseConnection()
        {
            
        }

        /// <summary>
        /// Reports false, meaning no brand data was deleted; the overload with deleteBrandInfo does
        /// the same.
        /// </summary>
        public bool DeleteAllDataOfBrand(Datamodel.Tiles.Brand brand)
        {
            return false;
        }

        public bool DeleteAllDataOfBrand(Datamodel.Tiles.Brand brand, bool deleteBrandInfo)
        {
            return false;
        }

        public void DeleteBrand(Brand brand)
        {
            
        }

        public void DeleteBrandTilesDominantColors(uint brandID, bool exceptBrand)
        {
          
        }

        public void DeleteCustomTileDominantColors(Datamodel.Tiles.Series seria)
        {
            
        }

        public void DeleteFormats(List<uint> formats)
        {
            
        }

        public int DeleteMaterials()
        {
            return 0;
        }

        public void DeleteSeries(Datamodel.Tiles.Series series)
        {
            
        }

        public void DeleteSeriesGroup(SeriesGroup seriesGroup)
        {
            
        }

        public void DeleteStyle(Style style)
        {
            
        }

        public void DeleteTileDominantColors(uint tileID)
        {
            
        }

        public void DeleteTiles(Datamodel.Tiles.Series series)
        {
            
        }

        public void DeleteTiles(Brand brand)
        {
            
        }

        public void DeleteTiles(Datamodel.Tiles.Tile tile)
        {
            
        }

        public void DeleteTiles(TileCollection tiles)
        {
            
        }

        public void DeleteTileSet(TileSet tileset)
        {
            
        }

        public void DeleteTileSets(Datamodel.Tiles.Series series)
        {
            
        }

        public void DeleteTileSetTiles(TileSet tileset)
        {
            
        }

        public void DeleteTileSetTiles(uint tilesetID, TSetTileContainerCollection tsTiles)
        {
            
        }

        public int DeleteTileShapes()
        {
            return 0;
        }

        public void DeleteTileStyle(Datamodel.Tiles.TileStyle style)
        {
            
        }

        public int DeleteTileStyles()
        {
            return 0;
        }

        public void DeleteTileToTileRef(Datamodel.Tiles.Tile tile, Datamodel.Tiles.Tile tileRef)
        {
           
        }

        /// <summary>
        /// Does not run the query text; returns 0 as the affected-row count for any string.
        /// </summary>
        public int ExecuteNonQuery(string query)
        {
            return 0;
        }

        /// <summary>
        /// Returns null rather than a reader, so a caller must check the result before calling
        /// Read.
        /// </summary>
        public DbDataReader ExecuteReader(string query)
        {
            return null;
        }

        /// <summary>
        /// Every tile ID is reported as absent.
        /// </summary>
        public bool ExistTile(uint tileID)
        {
            return false;
        }

        /// <summary>
        /// No brand is found for any ID; GetBrandID below answers 0 for any brand.
        /// </summary>
        public Brand GetBrand(uint brandID)
            => null;

        public uint GetBrandID(Brand brand)
            => 0;

        /// <summary>
        /// Every brand query returns a new empty BrandCollection, whatever the filter arguments.
        /// </summary>
        public BrandCollection GetBrands(bool actual)
            => new BrandCollection();

        public BrandCollection GetBrands(bool actual, bool modified)
            => new BrandCollection();

        public BrandCollection GetBrands(string folderName)
            => new BrandCollection();

        public BrandCollection GetBrandsWithImages(bool actualOnly)
            => new BrandCollection();

        /// <summary>
        /// Counts are 0; the dictionary overload of GetCountTiles returns an empty map rather than
        /// entries with zero counts.
        /// </summary>
        public uint GetCount(Brand brand, bool series)
            => 0;

        public uint GetCount(Datamodel.Tiles.Series series)
            => 0;

        public uint GetCountTiles(Brand brand, int tileRange)
            => 0;

        public Dictionary<uint, uint> GetCountTiles(int tileRange)
            => new Dictionary<uint, uint>();

        /// <summary>
        /// Returns midnight of the current local date, so the value changes only when the day
        /// changes.
        /// </summary>
        public DateTime GetLastBrandUpdate()
            => DateTime.Today;

        /// <summary>
        /// Every GetNewID overload returns 0 whatever object it is given, so two IDs obtained here
        /// are equal.
        /// </summary>
        public uint GetNewID(Brand brand)
            => 0;

        public uint GetNewID(Datamodel.Tiles.Series series)
            => 0;

        public uint GetNewID(Datamodel.Tiles.Format format)
            => 0;

        public uint GetNewID(Datamodel.Tiles.Packing packing)
            => 0;

        public uint GetNewID(TileSet tileset)
            => 0;
        public uint GetNewID(Datamodel.Tiles.TileStyle style)
            => 0;

        public uint GetNewID(Datamodel.Tiles.PriceGroup priceGroup) => 0;

        public uint GetNewID(Datamodel.Tiles.Tile tile)
            => 0;

        public uint GetPackingID(Datamodel.Tiles.Packing packing)
            => 0;

        /// <summary>
        /// All filters, including the optional favoriteTiles list, are ignored; the result is an
        /// empty list of color values.
        /// </summary>
        public List<int> GetPaletteColors(Brand brand, Datamodel.Tiles.Series series, TileType type, TileColor color, Datamodel.Tiles.Format format, Destination destination, Material material, UsageArea usageArea, TileStyle tileStyle, bool usableOnly, TileRange m_tileRange, List<uint> favoriteTiles = null)
            => new List<int>();

        public PriceGroupCollection GetPriceGroups(uint brandID)
            => new PriceGroupCollection();

        public TileCollection GetRelatedTiles(Datamodel.Tiles.Tile tile)
            => new TileCollection();

        /// <summary>
        /// An empty untyped ArrayList.
        /// </summary>
        public ArrayList GetSalesManagers()
            => new ArrayList();

        public uint GetSeriesID(Datamodel.Tiles.Series series)
            => 0;

        public List<TileSelectedColor> GetSimilarColors(List<int> colorIds)
            => new List<TileSelectedColor>();

        public StyleCollection GetStyles()
            => new StyleCollection();

        /// <summary>
        /// Holds the bytes last passed to UpdateSystemData; it starts as an empty array, not null.
        /// </summary>
        private byte[] bytesSystemData = new byte[0];
        /// <summary>
        /// Returns the stored array itself, not a copy, so changes a caller makes to its elements
        /// are seen by the next GetSystemData.
        /// </summary>
        public byte[] GetSystemData()
            => bytesSystemData;

        /// <summary>
        /// Empty string, not null, for any tile ID.
        /// </summary>
        public string GetTileBarcode(uint tileID)
            => string.Empty;

        public Hashtable GetTileBarcodes()
            => new Hashtable();

        public Dictionary<uint, string> GetTileBarcodes(uint brandID)
            => new Dictionary<uint, string>();

        /// <summary>
        /// Tile lookups by barcode, description, file name and ID all return null.
        /// </summary>
        public Datamodel.Tiles.Tile GetTileByBarcode(string barcode)
            => null;

        public Datamodel.Tiles.Tile GetTileByDescription(string description)
            => null;

        public Datamodel.Tiles.Tile GetTileByFileName(string fileName)
            => null;

        public Datamodel.Tiles.Tile GetTileByID(uint tileID)
            => null;

        /// <summary>
        /// Returns null, unlike the other TileCollection getters here, which return a new empty
        /// collection.
        /// </summary>
        public TileCollection GetTilesSimplisticByIDs(uint[] ids) => null;

        public uint GetTileColorIDByName(string colorName)
            => 0;

        public List<TileDominantColor> GetTileDominantColors(uint tileID)
            => new List<TileDominantColor>();

        /// <summary>
        /// Price 0 for every tile.
        /// </summary>
        public float GetTilePrice(uint tileID)
            => 0f;

        public TileCollection GetTilePrices(uint brandID)
            => new TileCollection();

        /// <summary>
        /// A non-null Tuple whose two items are both null, so a caller can read Item1 and Item2 but
        /// must check each for null.
        /// </summary>
        public Tuple<PriceUnit, Datamodel.Tiles.Packing> GetTilePriceUnitData(uint tileID) => new Tuple<PriceUnit, Datamodel.Tiles.Packing>(null, null);
        public TileCollection GetTiles(bool actual = false, bool usableOnly = false) => new TileCollection();

        public TileCollection GetTiles(string searchText, bool actual, bool usableOnly)
            => new TileCollection();

        public TileCollection GetTiles(Brand brand)
            => new TileCollection();

        public TileCollection GetTiles(Datamodel.Tiles.Format format)
            => new TileCollection();

        public TileCollection GetTopTiles(int count)
            => new TileCollection();

        /// <summary>
        /// The full filter overload ignores every argument, including maxCountOfSearchTile, and
        /// returns an empty collection.
        /// </summary>
        public TileCollection GetTiles(Brand brand, Datamodel.Tiles.Series series, TileType type, 
            TileColor color, Datamodel.Tiles.Format format, double? thickness, Destination destination, Material material, UsageArea usageArea, TileRange tileRange,
            DateTime dateTimeStartNew, TileStyle tileStyle, bool usableOnly, List<TileSelectedColor> colors, TileFilterQualityTypes tileQuality,
            Datamodel.Tiles.Tile.MaterialTemplateTypes surface, string searchText, int maxCountOfSearchTile = 20000)
            => new TileCollection();
        public TileCollection GetTiles(List<TileSelectedColor> colors, TileType tileType, uint brandId)
            => new TileCollection();

        public TileCollection GetTiles(Material material)
            => new TileCollection();

        public TileCollection GetTiles(Datamodel.Tiles.Series series)
            => new TileCollection();

        public TileCollection GetTiles(Datamodel.Tiles.Series series, bool usableOnly)
            => new TileCollection();

        public TileCollection GetTiles(TileColor color)
            => new TileCollection();

        public TileCollection GetTiles(TileType tiletype)
            => new TileCollection();

        public TileCollection GetTiles(Brand brand, string orderNumberText, string colorText, 
            string descriptionText, bool contains, decimal price, int compareAction)
            => new TileCollection();

        public TileCollection GetTilesByOrderNumber(string ordernumber)
            => new TileCollection();

        public TileCollection GetTilesByPath(string tilepath)
            => new TileCollection();

        public List<TileDominantColor> GetTilesDominantColors(uint brandID)
            => new List<TileDominantColor>();

        /// <summary>
        /// Returns a new default TileSet rather than null for any id; GetTileSetByID below does the
        /// same.
        /// </summary>
        public TileSet GetTileSet(int id)
            => new TileSet();

        public TileSet GetTileSetByID(uint TilesetID)
            => new TileSet();

        public TileSetCollection GetTileSets()
            => new TileSetCollection();

        public TileSetCollection GetTileSets(Datamodel.Tiles.Tile tile)
            => new TileSetCollection();

        public TileSetCollection GetTileSets(bool withinTiles)
            => new TileSetCollection();

        public TileSetCollection GetTileSets(Datamodel.Tiles.Series series)
            => new TileSetCollection();

        public TileSetCollection GetTileSets(Datamodel.Tiles.BrandGroup brandGroup, bool withinTiles)
            => new TileSetCollection();

        public TileSetCollection GetTileSets(Brand brand, bool withinTiles)
            => new TileSetCollection();

        public TileSetCollection GetTileSets(Datamodel.Tiles.Series series, bool withinTiles)
            => new TileSetCollection();

        public TSetTileContainerCollection GetTileSetTiles(TileSet tileset)
            => new TSetTileContainerCollection();

        public List<TileSetToTiteRef> GetTileSetToTileRef(Brand brand)
            => new List<TileSetToTiteRef>();

        public List<uint> GetTilesFormatsIds()
            => new List<uint>();

        /// <summary>
        /// Both GetTileShape overloads return null, while GetTileShapes returns an empty list.
        /// </summary>
        public TileShape GetTileShape(Datamodel.Tiles.Tile tile)
            => null;

        public TileShape GetTileShape(uint tileShapeID)
            => null;

        public List<TileShape> GetTileShapes()
            => new List<TileShape>();

        public TileStyleCollection GetTileStyles()
            => new TileStyleCollection();

        public TileCollection GetTilesWithPrice()
            => new TileCollection();

        /// <summary>
        /// Builds Version(1, 0) on each call; it compares equal to VersionStructure but is a
        /// separate instance.
        /// </summary>
        public Version GetVersionStructure()
            => new Version(1, 0);

        /// <summary>
        /// Mirrors PritezaPalette, with a new empty palette on each call.
        /// </summary>
        public Datamodel.Tiles.Palette GetPritezaPalette()
            => new Datamodel.Tiles.Palette();

        /// <summary>
        /// No texture is reported as referenced, whatever skipThis is.
        /// </summary>
        public bool HasTextureRefence(string textureName, Datamodel.Tiles.Tile tile, bool skipThis = true)
            => false;

        public void HideBrand(Brand brand)
        {
            
        }

        /// <summary>
        /// Every format ID is treated as not actual.
        /// </summary>
        public bool IsActualFormat(uint formatId)
            => false;

        /// <summary>
        /// Always reports the dominant colors as unchanged, whatever list and tile ID are given.
        /// </summary>
        public bool IsDominantColorsChanged(List<Utils.DominantColor> dominantColors, uint tileID)
            => false;

        /// <summary>
        /// Opens nothing; ReadFormats, ReadSeries, ReadTileColors and RefreshStaticTables below
        /// likewise load nothing, so the catalogue properties stay empty.
        /// </summary>
        public void OpenConnection()
        {
            
        }

        public void ReadFormats()
        {
           
        }

        public void ReadSeries()
        {
            
        }

        public void ReadTileColors()
        {
            
        }

        public void RefreshStaticTables()
        {
           
        }

        /// <summary>
        /// Reports 0 modified tiles copied to the import table.
        /// </summary>
        public int SaveModifiedTilesToTileImport(Brand brand)
            => 0;

        public void SetBrandReadOnly(uint brandID, bool readOnly)
        {
            
        }

        public void SetUpdateTileMapsNeeded(List<Datamodel.Tiles.Tile> tiles)
        {
            
        }

        public void TranslateDB(Datamodel.Tiles.Language language)
        {
            
        }

        public void UpdateBrand(Brand brand)
        {
            
        }


        /// <summary>
        /// Update methods that return int report 0, which a caller reading it as affected rows sees
        /// as nothing updated.
        /// </summary>
        public int UpdateNumberOfVariations(uint tileId, int variationsCount)
            => 0;

        public int UpdatePacking(Datamodel.Tiles.Packing packing)
            => 0;

        public int UpdatePriceGroup(Datamodel.Tiles.PriceGroup priceGroup)
            => 0;

        public int UpdateSeries(Datamodel.Tiles.Series series)
            => 0;

        public int UpdateSeriesGroup(SeriesGroup seriesGroup)
            => 0;

        public void UpdateStyle(Style style)
        {
            
        }
        
        /// <summary>
        /// Replaces the stored array by reference; passing null makes GetSystemData return null
        /// afterwards.
        /// </summary>
        public void UpdateSystemData(byte[] bytes)
        {
            bytesSystemData = bytes;
        }

        public int UpdateTile(Datamodel.Tiles.Tile tile, bool updateAdvancedMaterial = false)
            => 0;

        public void UpdateTileBarcode(uint tileID, string barcode, int typeBarcode)
        {
            
        }

        public int UpdateTileMaterialTemplateAndMaps(Datamodel.Tiles.Tile tile)
            => 0;

        public int UpdateTilePrice(Datamodel.Tiles.Tile tile)
            => 0;

        public void UpdateTileSet(TileSet tileset)
        {
            
        }

        public void UpdateTileSetTiles(TileSet tileset)
        {
            
        }

        public void UpdateTileSetTiles(uint tilesetID, TSetTileContainerCollection tsTiles)
        {
           
        }

        public int UpdateTileShape(TileShape tileShape)
            => 0;

        public void UpdateTileStyle(Datamodel.Tiles.TileStyle style)
        {
            
        }

        public int UpdateTileTableFromImportTileTable()
            => 0;

        /// <summary>
        /// Ignores the path and the pooling flag; no connection object is created.
        /// </summary>
        public void CreateConnection(string path, bool useResourcePooling = true)
        {
        }

        /// <summary>
        /// Has no effect.
        /// </summary>
        public void SetUseCoding()
        {
        }
    }
}
