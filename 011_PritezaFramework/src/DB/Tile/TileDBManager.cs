/*
 * Serves as the one shared entry point for tile catalog data. Nearly every public member forwards
 * to an ITileDBAdapter that InitializeAdapter hands to the base DBManager, and the Adapter
 * property casts the base adapter back to that interface on each access. On top of this
 * forwarding, the class checks arguments, decides between insert and update by testing for a zero
 * ID (drawing a new one from GetNewID), and keeps the adapter's in-memory collections such as
 * Brands, Series, SeriesGroups, Formats and BrandGroups in step with database writes. Deletions
 * run dependents first: dominant colors before tiles, tiles before series, series before brand.
 * The PriteZa logic region filters candidate tiles by type, size and destination, and most members
 * need InitializeAdapter to have run, since they use the adapter without a null check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using Priteza.Utils;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Settings;


namespace Priteza.Framework.DB.Tile
{
    using Priteza.Datamodel.Tiles;

    public class TileDBManager : DBManager
    {
        /// <summary>
        /// Created by the static field initializer, so Instance never returns null, though its
        /// adapter may still be unset.
        /// </summary>
        static TileDBManager inst = new TileDBManager();

        public TileDBManager()
            : base()
        {
        }

        /// <summary>
        /// Plain auto-property; no member of this class reads or writes it.
        /// </summary>
        public TBViewModes ViewMode
        {
            get;
            set;
        }

        /// <summary>
        /// Casts on every access. An explicit cast yields null when no base adapter is set, which
        /// the null checks in GetTileByID, GetTileByDescription and CloseConnection rely on, and
        /// throws InvalidCastException when the base adapter does not implement ITileDBAdapter.
        /// </summary>
        private ITileDBAdapter Adapter
        {
            get
            {
                return (ITileDBAdapter)base.Adapter;
            }
        }

        /// <summary>
        /// Uses 'as', so it returns null instead of throwing when the base adapter is of another
        /// type; CompactAccessDatabase depends on that to do nothing in that case.
        /// </summary>
        public TileMSAccessDBAdapter GetTileAdapter()
        {
            return base.Adapter as TileMSAccessDBAdapter;
        }
        public static TileDBManager Instance
        {
            get
            {
                return inst;
            }
        }

        /// <summary>
        /// Has to be called before any member that goes through Adapter; until then those members
        /// throw NullReferenceException, except the few that check for null.
        /// </summary>
        public void InitializeAdapter(ITileDBAdapter adapter)
        {
            SetBaseAdapter(adapter);
        }

        /// <summary>
        /// Reloads the adapter's static tables, then renames brand 333 to the text
        /// GetTranslatedName returns for that ID, FrameworkStrings.CUSTOM_TILES, so the display
        /// name is reapplied after each reload.
        /// </summary>
        public void RefreshStaticTables()
        {
            Adapter.RefreshStaticTables();

            var customTiles = Brands.GetByID(333);
            // When no brand with ID 333 is loaded, the rename is skipped and no error is raised.
            if (customTiles != null)
            {
                customTiles.Name = GetTranslatedName(customTiles);
            }
        }
        public void SetUseCoding()
        {
            Adapter.SetUseCoding();
        }
        public void StopLoading()
        {
            // Only clears the adapter's LoadingIsRunning flag; whether a load in progress stops
            // depends on the adapter reading that flag.
            Adapter.LoadingIsRunning = 0;
        }

        public TileCollection GetTiles(bool actual = false, bool usableOnly = false)
        {
            return Adapter.GetTiles(actual, usableOnly);
        }
        public TileCollection GetTiles(string searchText, bool actual, bool usableOnly)
        {
            return Adapter.GetTiles(searchText, actual, usableOnly);
        }
        public TileCollection GetTilesWithPrice()
        {
            return Adapter.GetTilesWithPrice();
        }

        public List<int> GetPaletteColors(Brand brand, Series series, TileType type, TileColor color, Format format, Destination destination, Material material, UsageArea usageArea, TileStyle tileStyle, bool usableOnly, TileRange m_tileRange, List<uint> favoriteTiles = null)
        {
            // All filter arguments pass through unchanged in the same order; favoriteTiles
            // defaults to null and is handed on as null.
            return Adapter.GetPaletteColors(brand, series, type, color, format, destination, material, usageArea, tileStyle, usableOnly, m_tileRange, favoriteTiles);
        }

        /// <summary>
        /// Resolves a tile from an image path in two stages. First comes an exact path lookup. If
        /// that fails, the file name without extension is used as an order number and the name of
        /// the file's grandparent folder as the brand folder. For example,
        /// 'Tiles\BrandX\Floor\AB123.jpg' gives order number 'AB123' and brand folder 'BrandX', and
        /// the first tile with that order number whose Brand.FolderName equals 'BrandX' is
        /// returned.
        /// </summary>
        public Tile GetTileByPath(string tilePath)
        {
            // A path without an extension is rejected before any database query.
            if (!Path.HasExtension(tilePath))
            {
                return null;
            }

            TileCollection tilesFiltered = Adapter.GetTilesByPath(tilePath);
            // When several tiles share the path, only the first one returned by the adapter is
            // used.
            if (tilesFiltered.Count > 0)
            {
                return tilesFiltered[0];
            }

            //if failed, try to find after Order Number
            string orderNumber;
            string brandOldName = "";
            string brandFolder = "";


            orderNumber = Path.GetFileNameWithoutExtension(tilePath);

            // A name like '.jpg' has an extension but an empty stem, so the search ends here.
            if (orderNumber == "")
            {
                return null;
            }

            brandFolder = Path.GetDirectoryName(tilePath);
            // The file's own folder must have a name. For 'C:\AB123.jpg' the parent is 'C:\',
            // whose file name is empty, and for a bare 'AB123.jpg' the parent is empty, so both
            // return null.
            if (Path.GetFileName(brandFolder) == "")
            {
                return null;
            }

            if (brandFolder == "")
            {
                return null;
            }
            // Steps up one more level, because the brand folder is the grandparent of the file;
            // the folder directly above the file is never compared with anything.
            brandFolder = Path.GetDirectoryName(brandFolder);
            brandOldName = Path.GetFileName(brandFolder);

            // A path with only one folder level, such as 'Floor\AB123.jpg', has no grandparent
            // name and returns null.
            if (brandOldName == "")
            {
                return null;
            }

            tilesFiltered = Adapter.GetTilesByOrderNumber(orderNumber);

            if (tilesFiltered.Count > 0)
            {
                // The order-number query can return tiles of several brands, so the brand folder
                // name picks between them using case-sensitive string equality; when no folder
                // name matches, the result is null.
                foreach (Tile tile in tilesFiltered)
                {
                    if (tile.Brand.FolderName == brandOldName)
                    {
                        return tile;
                    }
                }
            }
            else
            {
                return null;
            }
            return null;

        }


        /// <summary>
        /// A null brand returns 0 without calling the adapter; the series flag is handed on as is.
        /// </summary>
        public uint GetCount(Brand brand, bool series)
        {
            if (brand == null)
            {
                return 0;
            }

            return Adapter.GetCount(brand, series);
        }

        /// <summary>
        /// A null series returns 0 without calling the adapter.
        /// </summary>
        public uint GetCount(Series series)
        {
            if (series == null)
            {
                return 0;
            }

            return Adapter.GetCount(series);
        }

        public TileCollection GetTiles(Brand brand)
        {
            return Adapter.GetTiles(brand);
        }

        public TileCollection GetTiles(BrandCollection brands)
        {
            // not implemented
            return null;
        }

        public TileCollection GetTiles(Series series)
        {
            return Adapter.GetTiles(series);
        }
        public TileCollection GetTiles(Series series, bool usableOnly)
        {
            return Adapter.GetTiles(series, usableOnly);
        }

        public TileCollection GetTiles(TileColor color)
        {
            return Adapter.GetTiles(color);
        }

        public TileCollection GetTiles(Format format)
        {
            return Adapter.GetTiles(format);
        }

        public TileCollection GetTilesByOrderNumber(string ordernumber)
        {
            return Adapter.GetTilesByOrderNumber(ordernumber);
        }
        public TileCollection GetTilesSimplisticByIDs(uint[] ids)
        {
            return Adapter.GetTilesSimplisticByIDs(ids);
        }

        public List<TileDominantColor> GetTilesDominantColors(uint brandID)
        {
            return Adapter.GetTilesDominantColors(brandID);
        }

        /// <summary>
        /// Unlike most lookups here, this one returns null instead of throwing when no adapter is
        /// installed.
        /// </summary>
        public Tile GetTileByID(uint tileID)
        {
            if (Adapter == null)
            {
                return null;
            }

            return Adapter.GetTileByID(tileID);
        }

        public Tile GetTileByFileName(string fileName)
        { 
            return Adapter.GetTileByFileName(fileName);
        }
        /// <summary>
        /// Like GetTileByID, this returns null when no adapter is installed.
        /// </summary>
        public Tile GetTileByDescription(string description)
        {
            if (Adapter == null)
            {
                return null;
            }
            return Adapter.GetTileByDescription(description);
        }

        public TileCollection GetTiles(TileType tiletype)
        {
            return Adapter.GetTiles(tiletype);
        }
        public TileCollection GetTiles(Brand brand, String orderNumberText, String colorText, String descriptionText, bool contains, decimal price, int compareAction)
        {
            // All criteria are forwarded unchanged; how contains, price and compareAction combine
            // is decided inside the adapter.
            return Adapter.GetTiles(brand, orderNumberText, colorText, descriptionText, contains, price, compareAction);
        }

        public TileCollection GetTiles(Material material)
        {
            return Adapter.GetTiles(material);
        }

        public ArrayList GetSalesManagers()
        {
            return Adapter.GetSalesManagers();
        }

        public TileCollection GetTopTiles(int count)
        {
            return Adapter.GetTopTiles(count);
        }

        /// <summary>
        /// A call that gives only the first thirteen arguments sends colors null, tileQuality and
        /// surface None, searchText null and a maxCountOfSearchTiles of 20000. All eighteen values
        /// reach the adapter in the same order.
        /// </summary>
        public TileCollection GetTiles(Brand brand, Series series, TileType type, TileColor color, Format format,
            double? thickness, Destination destination, Material material, UsageArea usageArea, TileRange tileRange, 
            DateTime dateTimeStartNew, TileStyle tileStyle, bool usableOnly, List<TileSelectedColor> colors = null,
            TileFilterQualityTypes tileQuality = TileFilterQualityTypes.None, Tile.MaterialTemplateTypes surface = Tile.MaterialTemplateTypes.None,
            string searchText = null, int maxCountOfSearchTiles = 20000)
        {
            return Adapter.GetTiles(brand, series, type, color, format, thickness, destination, material, usageArea, 
                tileRange, dateTimeStartNew, tileStyle, usableOnly, colors, tileQuality, surface, searchText, maxCountOfSearchTiles);
        }
        public TileCollection GetTiles(List<TileSelectedColor> colors, TileType tileType, uint brandId)
        {
            return Adapter.GetTiles(colors, tileType, brandId);
        }

        public TileCollection GetTilePrices(uint brandID)
        {
            return Adapter.GetTilePrices(brandID);
        }

        public float GetTilePrice(uint tileID)
        {
            return Adapter.GetTilePrice(tileID);
        }

        public Tuple<PriceUnit, Packing> GetTilePriceUnitData(uint tileID)
        {
            return Adapter.GetTilePriceUnitData(tileID);
        }

        /// <summary>
        /// Throws ArgumentException for a null color; otherwise it returns the adapter's Int32
        /// result unchanged. CalculateDominantColors writes each computed color through this
        /// method.
        /// </summary>
        public Int32 AppendTileDominantColors(TileDominantColor color)
        {
            if (color == null)
            {
                throw new ArgumentException("color = null");
            }
            return Adapter.AppendTileDominantColors(color);
        }

        public Int32 UpdateNumberOfVariations(uint tileId, Int32 variationsCount)
        {
            return Adapter.UpdateNumberOfVariations(tileId, variationsCount);
        }

        public TileCollection GetRelatedTiles(Tile tile)
        {
            return Adapter.GetRelatedTiles(tile);
        }

        public TileSet GetTileSet(Int32 id)
        {
            return Adapter.GetTileSet(id);
        }

        public TileSetCollection GetTileSets(Tile tile)
        {
            return Adapter.GetTileSets(tile);
        }
        public TileSetCollection GetTileSets(bool withinTiles)
        {
            return Adapter.GetTileSets(withinTiles);
        }
        /// <summary>
        /// Returns null, not an empty collection, for a null brand, so callers have to handle a
        /// null result.
        /// </summary>
        public TileSetCollection GetTileSets(Brand brand, bool withinTiles = true)
        {
            if (brand == null)
                return null;

            return Adapter.GetTileSets(brand, withinTiles);
        }
        
        public TileSetCollection GetTileSets(Series series, bool withinTiles)
        {
            return Adapter.GetTileSets(series, withinTiles);
        }

        public List<TileSetToTiteRef> GetTileSetToTileRef(Brand brand)
        {
            return Adapter.GetTileSetToTileRef(brand);
        }

        /// <summary>
        /// Does nothing for a null set. Otherwise the set computes its own destination value, which
        /// is cast to uint and used as the ID in the Destinations lookup.
        /// </summary>
        public void CalculateTileSetDestination(TileSet tileset)
        {
            if (tileset == null)
            {
                return;
            }
            tileset.Destination = Destinations.GetByID((uint) tileset.CalculateDestination());
        }

        /// <summary>
        /// Deletes the set's tile entries first and the set itself second; DeleteTileSets runs this
        /// same sequence for every set.
        /// </summary>
        public void DeleteTileSet(TileSet tileset)
        {
            Adapter.DeleteTileSetTiles(tileset);
            Adapter.DeleteTileSet(tileset);
        }

        /// <summary>
        /// Deletes every series of the brand. For each series its tiles go first (and, through
        /// DeleteTiles(Series), their custom dominant colors), then the series row. Unlike
        /// DeleteSeries(Series), it does not remove the series from the Series collection.
        /// </summary>
        public void DeleteSeries(Brand brand)
        {
            SeriesCollection col = Series.GetSubset(brand);
            if (col.Count == 0)
            {
                return;
            }

            // The collection enumerates as DictionaryEntry pairs, so each value is cast back to
            // Series; an entry that is not a Series throws InvalidCastException.
            foreach (DictionaryEntry entry in col)
            {
                Series seria = (Series)entry.Value;
                DeleteTiles(seria);
                Adapter.DeleteSeries(seria);
            }
        }

        /// <summary>
        /// Ignores null. The order is the tiles, then the series row, then removal from the cached
        /// Series collection, so the cache drops the series only after both delete calls have
        /// returned.
        /// </summary>
        public void DeleteSeries(Series seria)
        {
            if (seria == null)
            {
                return;
            }

            DeleteTiles(seria);
            Adapter.DeleteSeries(seria);
            Series.Remove(seria);
        }
        /// <summary>
        /// Deletes in the database first and then removes the group from the cached SeriesGroups
        /// collection.
        /// </summary>
        public void DeleteSeriesGroup(SeriesGroup seriesGroup)
        {
            Adapter.DeleteSeriesGroup(seriesGroup);
            SeriesGroups.Remove(seriesGroup);
        }
        public void DeleteTiles(Brand brand)
        {
            if (brand == null)
            {
                return;
            }

            Adapter.DeleteTiles(brand);
        }

        /// <summary>
        /// Deletes the custom dominant colors of the series before its tiles.
        /// </summary>
        public void DeleteTiles(Series seria)
        {
            if (seria == null)
            {
                return;
            }

            Adapter.DeleteCustomTileDominantColors(seria);
            Adapter.DeleteTiles(seria);
        }
        /// <summary>
        /// Both null and an empty collection return early, so the adapter is never asked to delete
        /// an empty batch.
        /// </summary>
        public void DeleteTiles(TileCollection tiles)
        {
            if (tiles == null)
            {
                return;
            }

            if (tiles.Count == 0)
            {
                return;
            }

            Adapter.DeleteTiles(tiles);
        }
        /// <summary>
        /// Removes the tile's dominant colors by TileID before deleting the tile itself.
        /// </summary>
        public void DeleteTiles(Tile tile)
        {
            if (tile == null)
            {
                return;
            }

            DeleteTileDominantColors(tile.TileID);

            Adapter.DeleteTiles(tile);
        }

        /// <summary>
        /// Each set goes through DeleteTileSet, so its tile entries are removed before the set; an
        /// empty collection returns at once.
        /// </summary>
        public void DeleteTileSets(TileSetCollection tilesets)
        {
            if (tilesets.Count == 0)
            {
                return;
            }

            foreach (TileSet tileset in ((List<TileSet>)tilesets))
            {
                DeleteTileSet(tileset);
            }
        }

        /// <summary>
        /// Ignores null silently, whereas the Append methods further down throw ArgumentException
        /// for null.
        /// </summary>
        public void AppendStyle(Style style)
        {
            if (style == null) return;

            Adapter.AppendStyle(style);
        }

        public TileStyleCollection GetTileStyles()
        {
            return Adapter.GetTileStyles();
        }

        public void AppendTileStyle(TileStyle style)
        {
            Adapter.AppendTileStyle(style);
        }

        public void DeleteTileStyle(TileStyle style)
        {
            Adapter.DeleteTileStyle(style);
        }

        public void UpdateTileStyle(TileStyle style)
        {
            Adapter.UpdateTileStyle(style);
        }

        /// <summary>
        /// Works as insert-or-update keyed on BrandID. An ID of 0 means new: an ID is drawn from
        /// GetNewID (say 42), the brand is appended, and it is added to Adapter.Brands, where it is
        /// then found under 42. Any other ID updates the row and replaces the cached entry stored
        /// under that ID.
        /// </summary>
        public void UpdateBrand(Brand brand)
        {
            if (brand == null)
            {
                return;
            }

            if (brand.BrandID == 0)
            {
                brand.SetBrandID(Adapter.GetNewID(brand));
                Adapter.AppendBrand(brand);
                Adapter.Brands.Add(brand);
            }
            else
            {
                Adapter.UpdateBrand(brand);
                Adapter.Brands[brand.BrandID] = brand;
            }
        }
        /// <summary>
        /// Removes a brand for good, dependents first: the dominant colors of its tiles, then each
        /// series with its tiles, then the brand row, then the cached entry. Brand 333, which
        /// GetTranslatedName maps to the custom-tiles text, is refused instead: ErrorManager.Report
        /// is called and nothing is deleted.
        /// </summary>
        public void DeleteBrandPermanently(Brand brand)
        {
            if (brand == null)
            {
                return;
            }
            if (brand.BrandID == 333)
            {
                ErrorManager.Report("TileDBManager::DeleteBrandPermanently", "Try to delete data Of Brand custom brand.", true);
                return;
            }

            DeleteTilesDominantColors(brand.BrandID);
            DeleteSeries(brand);
            Adapter.DeleteBrand(brand);
            // The cached entry is looked up by ID rather than removing the passed object, so a
            // different instance with the same ID is still removed.
            Brand brand1 = Adapter.Brands.GetByID(brand.BrandID);
            if (brand1 != null)
            {
                Adapter.Brands.Remove(brand1);
            }
        }

        /// <summary>
        /// After the adapter call, HasImages and IsActual are cleared on the passed brand, copied
        /// onto the cached instance with the same ID, and that cached instance is then removed from
        /// Brands, so the brand disappears from the in-memory list.
        /// </summary>
        public void HideBrand(Brand brand)
        {
            Adapter.HideBrand(brand);
            brand.HasImages = false;
            brand.IsActual = false;

            Brand b = Adapter.Brands.GetByID(brand.BrandID);
            if (b != null)
            {
                b.HasImages = brand.HasImages;
                b.IsActual = brand.IsActual;
                Adapter.Brands.Remove(b);
            }
        }

        /// <summary>
        /// Throws for null and does nothing for an empty collection. Each entry goes through
        /// UpdateSeries(Series), so new series get IDs and are cached, and the per-series results
        /// are discarded.
        /// </summary>
        public void UpdateSeries(SeriesCollection series)
        {
            if (series == null)
            {
                throw new ArgumentException("series = null");
            }

            if (series.Count > 0)
            {
                foreach (DictionaryEntry entry in series)
                {
                    Series ser = (Series)entry.Value;
                    UpdateSeries(ser);
                }
            }
        }
        /// <summary>
        /// Works as insert-or-update on SeriesID. An ID of 0 draws an ID from GetNewID, then the
        /// series is appended and cached; any other ID updates it. The return value is whatever int
        /// the adapter reports for the chosen operation.
        /// </summary>
        public int UpdateSeries(Series series)
        {
            if (series == null)
            {
                throw new ArgumentException("series = null");
            }

            int result = 0;

            if (series.SeriesID == 0)
            {
                series.SetSeriesID(Adapter.GetNewID(series));
                result = Adapter.AppendSeries(series);
                Adapter.Series.Add(series);
            }
            else
            {
                result = Adapter.UpdateSeries(series);
            }

            return result;
        }
        /// <summary>
        /// Unlike UpdateSeries, a new group (ID 0) is appended without first drawing an ID through
        /// GetNewID, and the SeriesGroups cache is not touched in either branch.
        /// </summary>
        public int UpdateSeriesGroup(SeriesGroup seriesGroup)
        {
            if (seriesGroup == null)
            {
                throw new ArgumentException("seriesGroup = null");
            }

            int result = 0;

            if (seriesGroup.SeriesGroupID == 0)
            {
                result = Adapter.AppendSeriesGroup(seriesGroup);
            }
            else
            {
                result = Adapter.UpdateSeriesGroup(seriesGroup);
            }

            return result;
        }

        /// <summary>
        /// Appends and caches the format as given, with no ID assignment; UpdateFormat is the path
        /// that assigns a new FormatID first.
        /// </summary>
        public void AppendFormat(Format format)
        {
            if (format == null)
            {
                throw new ArgumentException("Format = null");
            }
            
            Adapter.AppendFormat(format);
            Adapter.Formats.Add(format);
        }

        public List<uint> GetTilesFormatsIds()
        {
            return Adapter.GetTilesFormatsIds();
        }

        public void AppendPacking(Packing packing)
        {
            if (packing == null)
            {
                throw new ArgumentException("packing = null");
            }

           Adapter.AppendPacking(packing);
        }

        public void AppendMaterial(Material material)
        {
            if (material == null)
            {
                throw new ArgumentException("material = null");
            }

            Adapter.AppendMaterial(material);
        }
        public int DeleteMaterials()
        {
            return Adapter.DeleteMaterials();
        }

        public int DeleteTileStyles()
        {
            return Adapter.DeleteTileStyles();
        }

        public void DeleteTileDominantColors(uint tileID)
        {
            Adapter.DeleteTileDominantColors(tileID);
        }

        /// <summary>
        /// Deletes the dominant colors of all tiles of the given brand ID, passing false as the
        /// adapter's second argument.
        /// </summary>
        public void DeleteTilesDominantColors(uint brandID)
        {
            Adapter.DeleteBrandTilesDominantColors(brandID, false);
        }

        public void AppendBrandGroup(BrandGroup brandGroup)
        {
            if (brandGroup == null)
            {
                throw new ArgumentException("brandGroup = null");
            }

            Adapter.AppendBrandGroup(brandGroup);
            Adapter.BrandGroups.Add(brandGroup);
        }

        /// <summary>
        /// Appends to the database, then updates the cache: the brand is added when no brand with
        /// that ID is cached, and otherwise replaces the cached entry. Calling it twice with the
        /// same ID therefore leaves exactly one cached brand.
        /// </summary>
        public void AppendBrand(Brand brand)
        {
            if (brand == null)
            {
                throw new ArgumentException("brand = null");
            }

            Adapter.AppendBrand(brand);

            if (Adapter.Brands.GetByID(brand.BrandID) == null)
            {
                Adapter.Brands.Add(brand);
            }
            else
            {
                Adapter.Brands[brand.BrandID] = brand;
            }
        }

        /// <summary>
        /// Caches the series only when none with that ID is cached yet; an existing cached instance
        /// is kept, unlike AppendBrand, which replaces it. Returns the adapter's append result.
        /// </summary>
        public int AppendSeries(Series series)
        {
            if (series == null)
            {
                throw new ArgumentException("series = null");
            }

            int result = Adapter.AppendSeries(series);
            if (Adapter.Series.GetByID(series.SeriesID) == null)
            {
                Adapter.Series.Add(series);
            }

            return result;
        }

        /// <summary>
        /// Runs the same append-then-cache-if-absent step for every entry; the adapter's results
        /// are discarded.
        /// </summary>
        public void AppendSeries(SeriesCollection series)
        {
            if (series == null)
            {
                throw new ArgumentException("series = null");
            }

            foreach (DictionaryEntry entry in series)
            {
                Series ser = entry.Value as Series;
                Adapter.AppendSeries(ser);
                if (Adapter.Series.GetByID(ser.SeriesID) == null)
                {
                    Adapter.Series.Add(ser);
                }
            }
        }
        /// <summary>
        /// Appends the group, caches it only when its ID is not yet in SeriesGroups, and returns
        /// the adapter's result.
        /// </summary>
        public int AppendSeriesGroup(SeriesGroup seriesGroup)
        {
            if (seriesGroup == null)
            {
                throw new ArgumentException("seriesGroup = null");
            }

            int result = Adapter.AppendSeriesGroup(seriesGroup);
            if (Adapter.SeriesGroups.GetByID(seriesGroup.SeriesGroupID) == null)
            {
                Adapter.SeriesGroups.Add(seriesGroup);
            }

            return result;
        }

        /// <summary>
        /// Appends each tile with no ID assignment and no dominant-color calculation, unlike
        /// UpdateTile for new tiles; the per-tile results are discarded.
        /// </summary>
        public void AppendTiles(TileCollection tiles)
        {
            if (tiles == null)
            {
                throw new ArgumentException("tiles = null");
            }
            foreach (Tile tile in tiles)
            {
                Adapter.AppendTile(tile);
            }
        }

        public Int32 AppendTile(Tile tile)
        {
            if (tile == null)
            {
                throw new ArgumentException("tile = null");
            }

            return Adapter.AppendTile(tile);
        }

        public void AppendTileSets(TileSetCollection tileSets)
        {
            if (tileSets == null)
            {
                throw new ArgumentException("tileSets = null");
            }

            foreach (TileSet tileSet in tileSets)
            {
                Adapter.AppendTileSet(tileSet);
            }
        }
        public void AppendTileSetTiles(List<TileSetToTiteRef>  tileSetTiles)
        {
            if (tileSetTiles == null)
            {
                throw new ArgumentException("tileSetTiles = null");
            }

            foreach (TileSetToTiteRef tileSetTile in tileSetTiles)
            {
                Adapter.AppendTileSetToTiteRef(tileSetTile);
            }
        }

        /// <summary>
        /// Handles new formats only. A FormatID of 0 gets a fresh ID, and the format is appended
        /// and cached; a format that already has an ID is left unchanged.
        /// </summary>
        public void UpdateFormat(Format format)
        {
            if (format == null)
            {
                return;
            }
            if (format.FormatID == 0)
            {
                format.SetFormatID(Adapter.GetNewID(format));
                Adapter.AppendFormat(format);
                Adapter.Formats.Add(format);
            }
        }
        /// <summary>
        /// Drops null entries, then deletes every format the adapter reports as not actual. For
        /// example, given formats 5, 7 and 9 where only 7 is not actual, only 7 is removed from
        /// both the database and the Formats collection.
        /// </summary>
        public void RefreshFormats(List<Format> formatIds)
        {
            var formats = formatIds.Where(f => f != null && !IsActualFormat(f.FormatID)).ToList();
            DeleteFormats(formats);
        }
        /// <summary>
        /// Sends one batched delete for all the IDs, skipped when the list is empty, then removes
        /// each Format object from the cached Formats collection.
        /// </summary>
        public void DeleteFormats(List<Format> formats)
        {
            var formatsIds = formats.Select(f => f.FormatID).ToList();
            if (formatsIds.Count > 0)
            {
                Adapter.DeleteFormats(formatsIds);
            }
            foreach (var f in formats)
            {
                Formats.Remove(f);
            }
        }
        public bool IsActualFormat(uint formatId)
        {
            return Adapter.IsActualFormat(formatId);
        }


        /// <summary>
        /// A PriceGroupID of 0 is replaced with a fresh ID from GetNewID before the append;
        /// otherwise the group goes to AppendPriceGroup with its current ID.
        /// </summary>
        public void UpdatePriceGroup(PriceGroup priceGroup)
        {
            if (priceGroup == null)
            {
                return;
            }

            if (priceGroup.PriceGroupID == 0)
            {
                uint newId = Adapter.GetNewID(priceGroup);
                priceGroup.PriceGroupID = newId;
                Adapter.AppendPriceGroup(priceGroup);
            }
            else
            {
                Adapter.AppendPriceGroup(priceGroup);
            }
        }


        /// <summary>
        /// Sets a packing's ID, inserting the packing only when needed. If the four quantities sum
        /// to 0, the packing gets ID 0 with no database call. Otherwise the adapter supplies an ID
        /// for this packing; 0 from that lookup means none exists, so a new ID is drawn and the
        /// packing is appended. For example, 10 pieces, 40 boxes, 0 kg and 1.44 m2 sum to 51.44, so
        /// the lookup runs.
        /// </summary>
        public void SavePacking(Packing packing)
        {
            if (packing == null)
            {
                return;
            }

            if (packing.PiecesPerBox + packing.BoxPerPalette + packing.KgPerBox + packing.M2PerBox == 0)
            {
                packing.SetPackingID(0);
                return;
            }

            packing.SetPackingID(Adapter.GetPackingID(packing));

            if (packing.PackingID == 0)
            {
                packing.SetPackingID(Adapter.GetNewID(packing));
                Adapter.AppendPacking(packing);
            }
        }

        public bool ExistTile(uint tileID)
        {
            return Adapter.ExistTile(tileID);
        }

        /// <summary>
        /// Works as insert-or-update on TileID. A new tile (ID 0) gets an ID from GetNewID and is
        /// appended, and if the append returned a positive value and calculateDominantColors is
        /// true, its image colors are computed and stored. An existing tile is updated with
        /// updateAdvancedMaterial passed on, and its colors are not recomputed. A null tile returns
        /// 0, which UpdateTiles reads as a failure.
        /// </summary>
        public int UpdateTile(Tile tile, bool updateAdvancedMaterial = false, bool calculateDominantColors = true)
        {
            if (tile == null)
            {
                return 0;
            }

            int result = 0;
            if (tile.TileID == 0)
            {
                uint newTileID = Adapter.GetNewID(tile);
                // The ID has to be set before CalculateDominantColors runs, because every color
                // row it writes carries tile.TileID.
                tile.SetTileID(newTileID);
                 result = Adapter.AppendTile(tile);
                if (calculateDominantColors && result > 0)
                {
                    CalculateDominantColors(tile);
                }
            }
            else
            {
                 result = Adapter.UpdateTile(tile, updateAdvancedMaterial);
            }
            return result;
        }
        /// <summary>
        /// Loads the tile image, finds its dominant colors, maps each one to a palette ID and
        /// appends one TileDominantColor row per color. A missing image returns quietly. Any
        /// exception, including one from a bad image or a failed append, is reported through
        /// ErrorManager and swallowed, so the tile append that triggered this is not affected.
        /// </summary>
        void CalculateDominantColors(Tile tile)
        {
            try
            {
                var image = TileImageManager.GetTileImage(tile, false);
                if (image == null)
                {
                    return;
                }

                // Wraps the image in a new Bitmap that is disposed at the end of the block; the
                // source image itself is not disposed here.
                using (var bitmap = new Bitmap(image))
                {


                    // The processor receives a lookup from palette color ID to RGB built from
                    // PritezaPalette, and 7 as its second constructor argument.
                    PictureColorProcessor pictureProcessor = new PictureColorProcessor(PritezaPalette.ToDictionary(p => p.PaletteColorID, p => p.ColorRgb), 7);

                    // Each dominant color keeps its RGB and weight and receives the palette ID
                    // that FillPaletteID gives for its RGB. Convert.ToInt32 throws
                    // OverflowException for a TileID above Int32.MaxValue, which the catch below
                    // reports.
                    var dominanats = pictureProcessor.FindDominantColor(bitmap).Select(c => new
                    {
                        color = c,
                        paletteID = pictureProcessor.FillPaletteID(c.ColorRgb)
                    }).Select(a => new TileDominantColor()
                    {
                        ColorRgb = a.color.ColorRgb,
                        ColorWeight = a.color.ColorWeight,
                        TileId = Convert.ToInt32(tile.TileID),
                        PritezaPaletteID = a.paletteID
                    }).ToList();

                    // Colors are appended one at a time; if one append throws, the earlier ones
                    // stay stored and the later ones are skipped.
                    foreach (var tileColor in dominanats)
                    {
                        AppendTileDominantColors(tileColor);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("TileDBManager::CalculateDominantColors", ex);
            }
        }
        /// <summary>
        /// Returns false for null or empty input. Otherwise it updates every tile and returns true
        /// only if no UpdateTile call returned 0. A failure does not stop the loop: with three
        /// tiles where the second returns 0, all three are attempted and the result is false. New
        /// tiles also get dominant colors, because calculateDominantColors keeps its default of
        /// true.
        /// </summary>
        public bool UpdateTiles(TileCollection tiles, bool updateAdvancedMaterial = false)
        {
            if (tiles == null)
            {
                return false;
            }
            if (tiles.Count == 0)
            {
                return false;
            }

            bool result = true;

            foreach (Tile tile in tiles)
            {
                if (UpdateTile(tile, updateAdvancedMaterial) == 0)
                {
                    result = false;
                }
            }
            return result;
        }

        public int UpdateTilePrice(Tile tile)
        {
            if (tile == null)
            {
                return 0;
            }

            return Adapter.UpdateTilePrice(tile);
        }

        public void UpdateTileSet(TileSet tileset)
        {
            Adapter.UpdateTileSet(tileset);
        }

        /// <summary>
        /// This and the collection properties below read the adapter's property on every access
        /// instead of storing a copy here.
        /// </summary>
        public MaterialCollection Materials
        {
            get
            {
                return Adapter.Materials;
            }

        }
        public FormatCollection Formats
        {
            get
            {
                return Adapter.Formats;
            }
        }

        public LanguageCollection Languages
        {
            get
            {
                return Adapter.Languages;
            }
        }

        public void TranslateDB(Priteza.Datamodel.Tiles.Language language)
        {
            Adapter.TranslateDB(language);
        }

        public BrandCollection Brands
        {
            get
            {
                return Adapter.Brands;
            }
        }

        public BrandCollection GetBrands(bool actual)
        {
            return Adapter.GetBrands(actual);
        }
        public BrandCollection GetBrands(bool actual, bool modified)
        {
            return Adapter.GetBrands(actual, modified);            
        }
        public BrandCollection GetBrandsWithImages(bool actualOnly)
        {
            return Adapter.GetBrandsWithImages(actualOnly);
        }

        /// <summary>
        /// Returns the first brand the folder-name query yields, or null when it yields none;
        /// further matches are ignored, and an entry that is not a Brand also gives null.
        /// </summary>
        public Brand GetBrand(string folderName)
        {
            foreach (DictionaryEntry entry in Adapter.GetBrands(folderName))
            {
                return entry.Value as Brand;
            }
            return null;
        }
        public Brand GetBrandByID(uint brandID)
        {
            return Adapter.GetBrand(brandID);
        }

        public BrandGroupCollection BrandGroups
        {
            get
            {
                return Adapter.BrandGroups;
            }
        }

        public SeriesCollection Series
        {
            get
            {
                return Adapter.Series;
            }
        }
        public bool IsDominantColorsChanged(List<DominantColor> dominantColors, uint tileID)
        {
            return Adapter.IsDominantColorsChanged(dominantColors, tileID);
        }
 
        public SeriesGroupCollection SeriesGroups
        {
            get
            {
                return Adapter.SeriesGroups;
            }
        }
        public Palette PritezaPalette
        {
            get
            {
                return Adapter.PritezaPalette;
            }
        }
        /// <summary>
        /// This is the only call in the class that locks on the adapter object; the other members
        /// call the adapter without locking.
        /// </summary>
        public StyleCollection GetStyles()
        {
            lock (Adapter)
            {
                return Adapter.GetStyles();
            }
        }
        public void DeleteStyle(Style style)
        {
            Adapter.DeleteStyle(style);
        }
        public void UpdateStyle(Style style)
        {
            Adapter.UpdateStyle(style);
        }
        public DestinationCollection Destinations
        {
            get
            {
                return Adapter.Destinations;
            }
        }
        public InfoCollection Infos
        {
            get
            {
                return Adapter.Infos;
            }
        }

        public TileTypeCollection TileTypes
        {
            get
            {
                return Adapter.TileTypes;
            }
        }
        public TileStyleCollection TileStyles
        {
            get
            {
                return Adapter.TileStyles;
            }
        }
        public TileColorCollection TileColors
        {
            get
            {
                return Adapter.TileColors;
            }
        }

        public UsageAreaCollection UsageAreas
        {
            get
            {
                return Adapter.UsageAreas;
            }
        }
        public PriceUnitCollection PriceUnits
        {
            get
            {
                return Adapter.PriceUnits;
            }
        }
        public PriceGroupCollection PriceGroups
        {
            get
            {
                return Adapter.PriceGroups;
            }
        }
        public PackingCollection Packings
        {
            get
            {
                return Adapter.Packings;
            }
        }

        public Profile3DCollection Profiles3D
        {
            get
            {
                return Adapter.Profiles3D;
            }
        }
        public TileShapeCollection TileShapes
        {
            get
            {
                return Adapter.TileShapes;
            }
        }

        public PortfolioCollection GetPortfolio()
        {
            // not implemented
            return null;
        }

        public DateTime GetLastBrandUpdate()
        {
            return Adapter.GetLastBrandUpdate();
        }

        public PortfolioCollection GetPortfolio(BrandGroup brandGroup)
        {
            // not implemented
            return null;
        }

        public PortfolioCollection GetPortfolio(Series series)
        {
            // not implemented
            return null;
        }

        public List<TileSelectedColor> GetSimilarColors(List<int> colorIds)
        {
            return Adapter.GetSimilarColors(colorIds);
        }
        #region PriteZa logic

        /// <summary>
        /// Gathers tiles that match originTile. With checkTileType true, a candidate must have
        /// another ID, the same tile type, the same size and a compatible destination; with false,
        /// only the size has to match. For the series named 'PriteZa Default', the default tile set
        /// is scanned first with no limit, then usable series tiles are added until the result
        /// holds 25.
        /// </summary>
        public TileCollection FindCompatibleTiles(Tile originTile, bool checkTileType)
        {
            TileCollection result = new TileCollection();

            //if default series then display all from default set
            if (originTile.Series.Name == "PriteZa Default")
            {
                foreach (Tile tile in Get.TileSelector.DefaultTileSet.Tiles.Tiles)
                {
                    // Contains keeps a tile that appears in both the default set and the series
                    // from being added twice.
                    if (!result.Contains(tile) && ((checkTileType && CheckIsCompatibleTiles(tile, originTile)) || (!checkTileType && IsCompatibleSize(tile, originTile))))
                    {
                        result.Add(tile);
                    }
                }
            }

            long maxTiles = 25;


            // GetTiles(series, true) asks for usable tiles only; null and Actual are still checked
            // for each tile.
            foreach (Tile tile in GetTiles(originTile.Series, true))
            {
                if (tile != null &&
                    tile.Actual &&
                    !result.Contains(tile) &&
                    ((checkTileType && CheckIsCompatibleTiles(tile, originTile)) || (!checkTileType && IsCompatibleSize(tile, originTile))))
                {
                    result.Add(tile);
                    // The limit is checked only after an add, so if the default set has already
                    // supplied 30 tiles, one series tile is still added before the break, giving
                    // 31.
                    if (result.Count >= maxTiles)
                    {
                        break;
                    }

                }
            }

            return result;
        }

        public TileCollection FindCompatibleTiles(Tile originTile)
        {
            return FindCompatibleTiles(originTile, true);
        }

        /// <summary>
        /// Collects border tiles for originTile, first from the default set for the 'PriteZa
        /// Default' series and then from the series itself, fetched without the usable-only filter;
        /// no limit applies.
        /// </summary>
        public TileCollection FindCompatibleBorderTiles(Tile originTile)
        {
            TileCollection result = new TileCollection();

            if (originTile.Series.Name == "PriteZa Default")
            {
                foreach (Tile tile in Get.TileSelector.DefaultTileSet.Tiles.Tiles)
                {
                    if (IsCompatibleBorder(tile, originTile))
                    {
                        result.Add(tile);
                    }
                }
            }

            foreach (Tile tile in GetTiles(originTile.Series))
            {
                if (IsCompatibleBorder(tile, originTile))
                {
                    result.Add(tile);
                }
            }

            return result;
        }

        /// <summary>
        /// Collects corner tiles that fit originTile as a border, using the same two sources as
        /// FindCompatibleBorderTiles and no limit.
        /// </summary>
        public TileCollection FindCompatibleBorderCornerTiles(Tile originTile)
        {
            TileCollection result = new TileCollection();

            if (originTile.Series.Name == "PriteZa Default")
            {
                foreach (Tile tile in Get.TileSelector.DefaultTileSet.Tiles.Tiles)
                {
                    if (IsCompatibleBorderCorner(tile, originTile))
                    {
                        result.Add(tile);
                    }
                }
            }

            foreach (Tile tile in GetTiles(originTile.Series))
            {
                if (IsCompatibleBorderCorner(tile, originTile))
                {
                    result.Add(tile);
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps only those compatible corners that belong to tset, in tset's own order.
        /// </summary>
        public TileCollection FindCompatibleBorderCornerTiles(Tile originTile, TileSet tset)
        {
            TileCollection compatibleBorderCornerTiles = FindCompatibleBorderCornerTiles(originTile);

            TileCollection result = new TileCollection();
            foreach (Tile tile in tset.Tiles.Tiles)
            {
                if (compatibleBorderCornerTiles.Contains(tile))
                {
                    result.Add(tile);
                }
            }
            return result;
        }

        /// <summary>
        /// Collects insert tiles for originTile from the default set when applicable and from the
        /// series; destination is not compared for inserts.
        /// </summary>
        public TileCollection FindCompatibleInsertTiles(Tile originTile)
        {
            TileCollection result = new TileCollection();

            if (originTile.Series.Name == "PriteZa Default")
            {
                foreach (Tile tile in Get.TileSelector.DefaultTileSet.Tiles.Tiles)
                {
                    if (IsCompatibleInsert(tile, originTile))
                    {
                        result.Add(tile);
                    }
                }
            }

            foreach (Tile tile in GetTiles(originTile.Series))
            {
                if (IsCompatibleInsert(tile, originTile))
                {
                    result.Add(tile);
                }
            }

            return result;
        }

        /// <summary>
        /// Needs a different TileID, a TileType on both tiles with equal TyleTypeID, equal size and
        /// compatible destinations. A missing TileType on either side fails the check instead of
        /// throwing.
        /// </summary>
        private bool CheckIsCompatibleTiles(Tile destinationTile, Tile tile)
        {
            if (destinationTile.TileID != tile.TileID &&
                (destinationTile.TileType != null && tile.TileType != null && destinationTile.TileType.TyleTypeID == tile.TileType.TyleTypeID) &&
                IsCompatibleSize(destinationTile, tile) &&
                IsCompatibleDestination(destinationTile, tile))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires exact equality of Height and Width, with no rotation, so a 30x60 tile and a
        /// 60x30 tile do not match; a null on either side gives false.
        /// </summary>
        public bool IsCompatibleSize(Tile tile1, Tile tile2)
        {
            if (tile1 == null || tile2 == null)
            {
                return false;
            }

            //if height and width are the same
            if (tile1.Height != tile2.Height || tile1.Width != tile2.Width)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only width has to match, so a border's height is free: a 30x5 border fits a 30x60 tile.
        /// The border must also be actual, of type BOR, not the same tile, and have a compatible
        /// destination.
        /// </summary>
        public static bool IsCompatibleBorder(Tile borderTile, Tile tile)
        {
            if (borderTile.Actual &&
                borderTile.GetTileType() == Priteza.Datamodel.Tiles.TileTypes.BOR &&
                borderTile.TileID != tile.TileID &&
                borderTile.Width == tile.Width &&
                IsCompatibleDestination(borderTile, tile))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A corner must be actual, of type ECK and not the border itself, and must match the
        /// border's height. Its destination is checked with the border passed first and the corner
        /// second.
        /// </summary>
        public static bool IsCompatibleBorderCorner(Tile cornerTile, Tile borderTile)
        {
            if (cornerTile.Actual &&
                cornerTile.GetTileType() == Priteza.Datamodel.Tiles.TileTypes.ECK &&
                cornerTile.TileID != borderTile.TileID &&
                cornerTile.Height == borderTile.Height &&
                IsCompatibleDestination(borderTile, cornerTile))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A missing tile or Destination on either side counts as incompatible; otherwise
        /// Destination.IsCompatible decides on the two Enum values, in argument order.
        /// </summary>
        private static bool IsCompatibleDestination(Tile a, Tile b)
        {
            if (a == null || b == null || a.Destination == null || b.Destination == null)
            {
                return false;
            }

            return Destination.IsCompatible(a.Destination.Enum, b.Destination.Enum);
        }

        /// <summary>
        /// Both dimensions must be strictly smaller: a 10x10 insert fits a 30x30 tile, but a 30x10
        /// insert does not, because 30 is not less than 30.
        /// </summary>
        public static bool IsCompatibleInsert(Tile insertTile, Tile uniTile)
        {
            if (insertTile.Actual &&
                insertTile.GetTileType() == Priteza.Datamodel.Tiles.TileTypes.EIN &&
                insertTile.TileID != uniTile.TileID &&
                insertTile.Width < uniTile.Width &&
                insertTile.Height < uniTile.Height)
            {
                return true;
            }
            return false;
        }

        #endregion


        #region Tile Barcode
        /// <summary>
        /// Any exception from the adapter is swallowed, and the method then returns string.Empty.
        /// </summary>
        public string GetTileBarcode(uint tileID)
        {
            string result = string.Empty;
            try
            {
                result = Adapter.GetTileBarcode(tileID);
            }
            catch
            { 
            }
            return result;            
        }

        public Hashtable GetTileBarcodes()
        {
            return Adapter.GetTileBarcodes();
        }

        public Dictionary<uint, string> GetTileBarcodes(uint brandID)
        {
            return Adapter.GetTileBarcodes(brandID);
        }



        /// <summary>
        /// Picks update or append by asking the adapter for the current barcode, where null means
        /// none is stored yet. Unlike GetTileBarcode, exceptions here reach the caller.
        /// </summary>
        public void UpdateTileBarcode(uint tileID, string barcode, int typeBarcode)
        {
            var existingBarcode = Adapter.GetTileBarcode(tileID);
            if (existingBarcode != null)
            {
                Adapter.UpdateTileBarcode(tileID, barcode, typeBarcode);
            }
            else
            {
                Adapter.AppendTileBarcode(tileID, barcode, typeBarcode);
            }
        }

        public Tile GetTileByBarcode(string barcode)
        {
            return Adapter.GetTileByBarcode(barcode);
        }
        #endregion

        #region For DominantColor search
        public List<TileDominantColor> GetTileDominantColors(uint tileID)
        {
            return Adapter.GetTileDominantColors(tileID);
        }
        #endregion

        public int ClearTileImportTable()
        {
            return Adapter.ClearTileImportTable();
        }

        public int SaveModifiedTilesToTileImportTable(Brand brand)
        {
            return Adapter.SaveModifiedTilesToTileImport(brand);
        }

        public bool DeleteAllDataOfBrand(Brand brand)
        {
            return Adapter.DeleteAllDataOfBrand(brand);
        }
        public bool DeleteAllDataOfBrand(Brand brand,  bool deleteBrandInfo)
        {
            return Adapter.DeleteAllDataOfBrand(brand, deleteBrandInfo);
        }

        public int UpdateTileTableFromImportTileTable()
        {
            return Adapter.UpdateTileTableFromImportTileTable();
        }

        public uint GetTileColorIDByName(string colorName)
        {
            return Adapter.GetTileColorIDByName(colorName);
        }

        public uint GetCountTiles(Brand brand, int tileRange)
        {
            return Adapter.GetCountTiles(brand, tileRange);
        }
        public Dictionary<uint, uint> GetCountTiles(int tileRange)
        {
            return Adapter.GetCountTiles(tileRange);
        }

        public Palette GetPritezaPalette()
        {
            return Adapter.GetPritezaPalette();
        }

        /// <summary>
        /// Rejects ID 0 with ArgumentException, writes the flag through the adapter, then copies it
        /// onto the cached brand if one with that ID is loaded, so the database and the cache
        /// agree.
        /// </summary>
        public void SetBrandReadOnly(uint brandID, bool readOnly)
        {
            if (brandID == 0)
            {
                throw new ArgumentException("invalid brandID");
            }

            Adapter.SetBrandReadOnly(brandID, readOnly);
            Brand brand = Brands.GetByID(brandID);
            if (brand != null)
            {
                brand.ReadOnly = readOnly;
            }
        }
        
        public Version GetVersionStructure()
        {
            return Adapter.GetVersionStructure();
        }
        
        public TileShape GetTileShape(Tile  tile)
        {
            return Adapter.GetTileShape(tile);
        }

        public TileShape GetTileShape(uint id)
        {
            return Adapter.GetTileShape(id);
        }
        public int AppendTileShape(TileShape  tileShape)
        {
            return Adapter.AppendTileShape(tileShape);
        }

        public int DeleteTileShapes()
        {
            return Adapter.DeleteTileShapes();
        }

        public List<TileShape> GetTileShapes()
        {
            return Adapter.GetTileShapes();
        }
        public int UpdateTileShape(TileShape tileShape)
        {
            return Adapter.UpdateTileShape(tileShape);
        }

        public bool HasTextureRefence(String textureName, Tile tile, bool skipThis = true)
        {
            return Adapter.HasTextureRefence(textureName, tile, skipThis);
        }

        public int UpdateTileMaterialTemplateAndMaps(Tile tile)
        {
            return Adapter.UpdateTileMaterialTemplateAndMaps(tile);
        }

        public void SetUpdateTileMapsNeeded(List<Tile> tiles)
        {
            Adapter.SetUpdateTileMapsNeeded(tiles);
        }

        public byte[] GetSystemData()
        {
            return Adapter.GetSystemData();
        }

        public void UpdateSystemData(byte[] bytes)
        {
            Adapter.UpdateSystemData(bytes);
        }
        /// <summary>
        /// Runs the given query text unchanged through the adapter and returns its Int32 result.
        /// </summary>
        public Int32 ExecuteNonQuery(string query)
        {
            return Adapter.ExecuteNonQuery(query);
        }
        
        /// <summary>
        /// Returns the adapter's reader as is; this method does not dispose it.
        /// </summary>
        public System.Data.Common.DbDataReader ExecuteReader(string query)
        {
            return Adapter.ExecuteReader(query);
        }

        public void CloseConnection()
        {
            // The ?. makes this a no-op when no adapter is installed.
            Adapter?.CloseConnection();
        }

        public void OpenConnection()
        {
            Adapter.OpenConnection();
        }

        public void CreateConnection(string dbPath)
        {
            Adapter.CreateConnection(dbPath);
        }
        /// <summary>
        /// Runs only when the base adapter is a TileMSAccessDBAdapter; otherwise GetTileAdapter
        /// returns null and nothing happens. The database file name comes from
        /// Get.PritezaSettings.TileDBFileName.
        /// </summary>
        public void CompactAccessDatabase()
        {
            var adapter = GetTileAdapter();
            adapter?.CompactAccessDBAndSetPassword(Get.PritezaSettings.TileDBFileName);
        }

        /// <summary>
        /// Maps brand IDs to display names. IDs 333 and 555 always get fixed framework strings. IDs
        /// 475, 900 and 501 get a fixed Russian-language label only when the customer check in
        /// CurrentUserSettings returns true. All other brands, and those three when the check is
        /// false, fall back to ShortName.
        /// </summary>
        public static string GetTranslatedName(Priteza.Datamodel.Tiles.Brand brand)
        {
            if (brand.BrandID == 333)
            {
                return FrameworkStrings.CUSTOM_TILES;
            }
            else
            if (brand.BrandID == 555)
            {
                return FrameworkStrings.NETWORK_CUSTOM_TILES;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel() && (brand.BrandID == 475 || brand.BrandID == 900 || brand.BrandID == 501))
            {
                return "Керамическая плитка";
            }
            return brand.ShortName;
        }


    }
}
