/*
 * Exposes the tile catalogue to a generic database browser as brands, series and tile objects,
 * putting three synthetic brands (recent, favorites, all brands) with reserved IDs ahead of the
 * real brands. GetBrands and GetSeries wrap catalogue data in TileDatabaseBrand and
 * TileDatabaseSeries objects. The GetDatabaseObjects overloads turn a brand, a series or a filter
 * set into TileDatabaseObject lists: recent tiles come from the selector's history, favorites from
 * the selector's favorites, and the rest from top-tile or GetTiles queries on the global tile
 * database. A single-entry cache keyed by the request object holds the last result,
 * ClearCachedObjects empties it, and ChangeLanguage drops the synthetic brands so they are rebuilt
 * with new labels.
 */
namespace Priteza.Framework.DB.Managers
{
    using Priteza.Datamodel;
    using Priteza.Datamodel.Tiles;
    using Priteza.Datamodel.Priteza.Datamodel.Database;
    using Priteza.Framework.DB.Tile;
    using Priteza.Framework.Document.Selectors;
    using Priteza.Framework.Settings;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides database interaction services for tile operations, including brand, series, and favorite-based queries, with 
    /// caching and customizable filtering.
    /// </summary>
    public class TileDatabaseManager : BaseDBManager
    {
        /// <summary>
        /// Lazily built by RecentBrand and set back to null by ChangeLanguage, so the next access
        /// creates a brand with the label of the current language.
        /// </summary>
        private Priteza.Datamodel.Tiles.Brand recentBrand;

        private Priteza.Datamodel.Tiles.Brand favoritesBrand;

        private Priteza.Datamodel.Tiles.Brand allBrandsBrand;

        /// <summary>
        /// Last request object and the list built for it; Key is typed object, so the == checks
        /// against it compare references, and a new but equal brand, series or filter object misses
        /// the cache.
        /// </summary>
        private System.Collections.Generic.KeyValuePair<object, System.Collections.Generic.List<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>> cachedObjects;

        /// <summary>
        /// ID of the synthetic all-brands entry; callers compare it as the string "0" against
        /// TileDatabaseBrand.ID, and the rotated-format query also compares it with Brand.BrandID.
        /// </summary>
        public static uint AllBrandsId => 0u;

        /// <summary>
        /// The synthetic recent and favorites IDs sit at the top of the uint range, so the string
        /// compared against a brand's ID is "4294967295" here and "4294967294" for favorites.
        /// </summary>
        private uint RecentBrandId => uint.MaxValue;

        private uint FavoritesBrandId => uint.MaxValue - 1;

        /// <summary>
        /// Static, so one subscription hears every refresh no matter which instance exists; it is
        /// raised only through RefreshFavourites.
        /// </summary>
        public static event System.Action FavouritesChanged;
        public TileDatabaseManager()
        {
            // Registers the manager as a tile database with its localized name; ChangeLanguage
            // later renames it in place.
            this.DatabaseInfo = new Priteza.Datamodel.Priteza.Datamodel.Database.DatabaseInfo(Priteza.Datamodel.Priteza.Datamodel.Database.DatabaseTypes.Tile, FrameworkStrings.TILES);
        }

        protected override void ChangeLanguage()
        {
            // Real brands get a translated ShortName each time GetBrands or GetBrand runs, so only
            // the name and the cached synthetic brands need resetting here.
            this.DatabaseInfo.SetName(FrameworkStrings.TILES);
            this.recentBrand = null;
            this.favoritesBrand = null;
            this.allBrandsBrand = null;
        }

        /// <summary>
        /// Created on first use with the reserved recent ID; the same instance is returned until
        /// ChangeLanguage clears the field.
        /// </summary>
        private Priteza.Datamodel.Tiles.Brand RecentBrand
        {
            get
            {
                if (this.recentBrand == null)
                {
                    this.recentBrand = new Priteza.Datamodel.Tiles.Brand(this.RecentBrandId);
                    this.recentBrand.ShortName = FrameworkStrings.RECENT;
                }

                return this.recentBrand;
            }
        }

        private Priteza.Datamodel.Tiles.Brand FavoritesBrand
        {
            get
            {
                if (this.favoritesBrand == null)
                {
                    this.favoritesBrand = new Priteza.Datamodel.Tiles.Brand(this.FavoritesBrandId);
                    this.favoritesBrand.ShortName = FrameworkStrings.FAVORITES;
                }

                return this.favoritesBrand;
            }
        }

        private Priteza.Datamodel.Tiles.Brand AllBrandsBrand
        {
            get
            {
                if (this.allBrandsBrand == null)
                {
                    this.allBrandsBrand = new Priteza.Datamodel.Tiles.Brand(TileDatabaseManager.AllBrandsId);
                    // The all-brands label is the localized text with a leading dot, unlike the
                    // recent and favorites labels.
                    this.allBrandsBrand.ShortName = "." + FrameworkStrings.ALL_BRANDS;
                }

                return this.allBrandsBrand;
            }
        }

        /// <summary>
        /// Builds the brand list in a fixed order: recent, favorites and all brands first, then
        /// real brands in collection order that have images, are current and are not skipped by the
        /// user settings.
        /// </summary>
        public override List<IDatabaseBrand> GetBrands()
        {
            List<IDatabaseBrand> list = new System.Collections.Generic.List<IDatabaseBrand>();
            // Reads the shared catalogue through Get.TileDBManager rather than from this instance.
            Priteza.Datamodel.Tiles.BrandCollection brandCollection = Priteza.Framework.Get.TileDBManager.Brands;
            list.Add(new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseBrand(this.RecentBrand));
            list.Add(new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseBrand(this.FavoritesBrand));
            list.Add(new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseBrand(this.AllBrandsBrand));
            foreach (System.Collections.DictionaryEntry dictionaryEntry in brandCollection)
            {
                Priteza.Datamodel.Tiles.Brand brand = dictionaryEntry.Value as Priteza.Datamodel.Tiles.Brand;
                if (!(brand == null) && brand.HasImages && brand.IsActual && !Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.BrandHasToBeSkipped(brand))
                {
                    // Brand 555 is listed only when EnableUseNetworkUpdateServer is set; every
                    // other brand that passed the checks above is listed unconditionally.
                    if (brand.BrandID != 555 || Priteza.Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer)
                    {
                        // Overwrites ShortName on the brand object held in the shared collection,
                        // so the translated name stays on that brand after the call.
                        brand.ShortName = TileDBManager.GetTranslatedName(brand);
                        list.Add(new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseBrand(brand));
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Looks the ID up only in the real brand collection, so the synthetic brands are never
        /// returned from here.
        /// </summary>
        public override IDatabaseBrand GetBrand(string brandID)
        {
            uint result = 0u;
            // A string that fails to parse leaves result at 0, so "abc" and "0" both look up brand
            // ID 0.
            uint.TryParse(brandID, out result);
            Priteza.Datamodel.Tiles.Brand brand = Priteza.Framework.Get.TileDBManager.Brands.GetByID(result);
            // Only HasImages is checked here; the IsActual, user-skip and brand 555 checks that
            // GetBrands applies are not repeated.
            if (brand == null || !brand.HasImages)
            {
                return null;
            }

            brand.ShortName = TileDBManager.GetTranslatedName(brand);
            return new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseBrand(brand);
        }

        /// <summary>
        /// A null or non-tile brand fails both ID checks and reaches the final branch.
        /// </summary>
        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            // For the favorites brand, returns the distinct series of the favorite tiles in the
            // order they first appear, each wrapped with the favorite flag set so the series
            // overload later reads favorites instead of querying.
            if ((dbBrand as TileDatabaseBrand)?.ID == FavoritesBrandId.ToString())
            {
                List<IDatabaseSeries> dBSeries = new System.Collections.Generic.List<IDatabaseSeries>();
                List<Priteza.Datamodel.Tiles.Series> list = new System.Collections.Generic.List<Priteza.Datamodel.Tiles.Series>();
                foreach (Priteza.Datamodel.Tiles.Tile tile in Priteza.Framework.Get.TileSelector.Favorites.Tiles)
                {
                    // Deduplicates on the series object itself; with favorites A1, B1, A2 from
                    // series A and B, the result is A then B.
                    if (!list.Contains(tile.Series))
                    {
                        list.Add(tile.Series);
                        dBSeries.Add(new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseSeries(tile.Series, true));
                    }
                }

                return dBSeries;
            }
            else
            {
                if ((dbBrand as TileDatabaseBrand)?.ID == TileDatabaseManager.AllBrandsId.ToString())
                {
                    // The all-brands entry has no series of its own, so the browser gets an empty
                    // list.
                    return new List<IDatabaseSeries>();
                }

                // Takes the brand's series subset (second argument 1) from the shared series
                // collection and wraps each one as non-favorite.
                return (from System.Collections.DictionaryEntry a in Priteza.Framework.Get.TileDBManager.Series.GetSubset((dbBrand as TileDatabaseBrand).Brand, 1)
                        select a.Value as Priteza.Datamodel.Tiles.Series).Select((Priteza.Datamodel.Tiles.Series a) => new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseSeries(a, false)).Cast<IDatabaseSeries>().ToList();
            }

        }

        /// <summary>
        /// dbBrand is not used; the series is found by ID across the whole catalogue, and an
        /// unparsable ID looks up 0.
        /// </summary>
        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            uint result = 0u;
            uint.TryParse(seriesID, out result);
            Priteza.Datamodel.Tiles.Series series = Priteza.Framework.Get.TileDBManager.Series.GetByID(result);
            if (series == null)
            {
                return null;
            }

            return new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseSeries(series, false);
        }

        /// <summary>
        /// Null or non-tile brands throw ArgumentException before the cache is consulted.
        /// </summary>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            if (databaseBrand == null)
            {
                throw new System.ArgumentException("databaseBrand == null");
            }

            if (!(databaseBrand is Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseBrand tileDatabaseBrand))
            {
                throw new System.ArgumentException();
            }

            // A repeat request with the same brand object returns the stored list without querying
            // again.
            if (this.cachedObjects.Key == databaseBrand)
            {
                return this.cachedObjects.Value;
            }

            // Recent tiles are rebuilt on every call and never stored in cachedObjects, so later
            // history changes show up.
            if (tileDatabaseBrand.ID == this.RecentBrandId.ToString())
            {
                if (Priteza.Framework.Get.TileSelector.History == null || Priteza.Framework.Get.TileSelector.History.Count == 0)
                {
                    // History is loaded only when it is missing or empty, so one already in memory
                    // is reused.
                    Priteza.Framework.Get.TileSelector.LoadHistory();
                }

                TileCollection tileCollection = new Priteza.Datamodel.Tiles.TileCollection();
                Priteza.Framework.Get.TileSelector.History.SortByDate();
                // After SortByDate only the first two entries are compared; if the order is oldest
                // first, for example days 1, 2, 3, Reverse makes it 3, 2, 1 so the newest day is
                // read first.
                if (Priteza.Framework.Get.TileSelector.History.Count > 1 && Priteza.Framework.Get.TileSelector.History[0].DateOfDay < Priteza.Framework.Get.TileSelector.History[1].DateOfDay)
                {
                    Priteza.Framework.Get.TileSelector.History.Reverse();
                }

                foreach (Priteza.Datamodel.Tiles.HistoryOfDay item in Priteza.Framework.Get.TileSelector.History)
                {
                    // Merging day by day from newest to oldest adds a tile seen on several days
                    // once, by way of AddRangeUnique.
                    tileCollection.AddRangeUnique(item.Tiles);
                }

                return (from a in tileCollection
                        select new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseObject(a, showToolTip: true)).Cast<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>().ToList();
            }

            // Favorites are returned with tooltips and, like recent tiles, are not cached.
            if (tileDatabaseBrand.ID == FavoritesBrandId.ToString())
            {
                return (from a in Priteza.Framework.Get.TileSelector.Favorites.Tiles
                        select new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseObject(a, showToolTip: true)).Cast<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>().ToList();
            }

            // This empty collection is replaced in both branches below.
            Priteza.Datamodel.Tiles.TileCollection tileCollection2 = new Priteza.Datamodel.Tiles.TileCollection();
            if (tileDatabaseBrand.ID == TileDatabaseManager.AllBrandsId.ToString())
            {
                // All brands shows at most 1000 top tiles instead of the full catalogue.
                tileCollection2 = Priteza.Framework.Get.TileDBManager.GetTopTiles(1000);
            }
            else
            {
                // Brand query with every other criterion null, current range only, a date bound 20
                // years before now and a cap of 20000 tiles.
                tileCollection2 = Priteza.Framework.Get.TileDBManager.GetTiles(tileDatabaseBrand.Brand, null, null, null, null, null, null, null, null, TileRange.Actual, System.DateTime.Now.AddYears(-20), null, usableOnly: false, null, default(TileFilterQualityTypes), default(Priteza.Datamodel.Tiles.Tile.MaterialTemplateTypes), null, 20000);
            }

            // Sorted by series and order number before wrapping; only this brand path and the
            // series path are cached.
            tileCollection2.SortBySeriesAndOrderNumber();
            List<IDatabaseObject> list = (from a in tileCollection2
                                          select new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseObject(a, showToolTip: false)).Cast<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>().ToList();
            this.cachedObjects = new System.Collections.Generic.KeyValuePair<object, System.Collections.Generic.List<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>>(databaseBrand, list);
            return list;
        }

        /// <summary>
        /// Same argument checks as the brand overload; a favorite series is handled before the
        /// cache check and its result is never stored.
        /// </summary>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            if (databaseSeries == null)
            {
                throw new System.ArgumentException("databaseSeries == null");
            }

            if (!(databaseSeries is Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseSeries tileDatabaseSeries))
            {
                throw new System.ArgumentException();
            }

            if (tileDatabaseSeries.IsFavorite)
            {
                List<IDatabaseObject> list = new List<IDatabaseObject>();
                {
                    foreach (Priteza.Datamodel.Tiles.Tile tile in Priteza.Framework.Get.TileSelector.Favorites.Tiles)
                    {
                        // Matches the favorite tiles against the wrapped series object by ==,
                        // keeping only those from the requested series.
                        if (tile.Series == tileDatabaseSeries.Series)
                        {
                            list.Add(new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseObject(tile, showToolTip: true));
                        }
                    }

                    return list;
                }
            }

            // Non-favorite series use the cache, keyed by the series object reference.
            if (this.cachedObjects.Key == databaseSeries)
            {
                return this.cachedObjects.Value;
            }

            // Queries by the series' own brand and the series with the same range, date bound and
            // 20000 cap as the brand overload.
            Priteza.Datamodel.Tiles.TileCollection tileCollection = Priteza.Framework.Get.TileDBManager.GetTiles(tileDatabaseSeries.Series.Brand, tileDatabaseSeries.Series, null, null, null, null, null, null, null, TileRange.Actual, System.DateTime.Now.AddYears(-20), null, usableOnly: false, null, default(TileFilterQualityTypes), default(Priteza.Datamodel.Tiles.Tile.MaterialTemplateTypes), null, 20000);
            tileCollection.SortBySeriesAndOrderNumber();
            List<IDatabaseObject> seriesObjects = (from a in tileCollection
                                           select new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseObject(a, showToolTip: false)).Cast<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>().ToList();
            this.cachedObjects = new System.Collections.Generic.KeyValuePair<object, System.Collections.Generic.List<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>>(databaseSeries, seriesObjects);
            return seriesObjects;
        }

        /// <summary>
        /// Branches in order: recent brand, favorites brand, favorite series, then a database
        /// query; this overload stores its result in cachedObjects but never reads the cache, so
        /// each call recomputes.
        /// </summary>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            if (databaseFilters == null)
            {
                throw new System.ArgumentException("databaseFilters == null");
            }

            if (!(databaseFilters is TileDatabaseFilters tdbFilters))
            {
                throw new System.ArgumentException();
            }

            // Recent tiles are gathered exactly as in the brand overload, then narrowed by
            // FilterTiles, and are not cached.
            if (databaseFilters.DatabaseBrand != null && ((Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseBrand)databaseFilters.DatabaseBrand).ID == this.RecentBrandId.ToString())
            {
                if (Priteza.Framework.Get.TileSelector.History == null || Priteza.Framework.Get.TileSelector.History.Count == 0)
                {
                    Priteza.Framework.Get.TileSelector.LoadHistory();
                }

                Priteza.Datamodel.Tiles.TileCollection tileCollection = new Priteza.Datamodel.Tiles.TileCollection();
                Priteza.Framework.Get.TileSelector.History.SortByDate();
                if (Priteza.Framework.Get.TileSelector.History.Count > 1 && Priteza.Framework.Get.TileSelector.History[0].DateOfDay < Priteza.Framework.Get.TileSelector.History[1].DateOfDay)
                {
                    Priteza.Framework.Get.TileSelector.History.Reverse();
                }

                foreach (Priteza.Datamodel.Tiles.HistoryOfDay item in Priteza.Framework.Get.TileSelector.History)
                {
                    tileCollection.AddRangeUnique(item.Tiles);
                }

                return this.FilterTiles(tileCollection, tdbFilters);
            }

            if (databaseFilters.DatabaseBrand != null && ((Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseBrand)databaseFilters.DatabaseBrand).ID == FavoritesBrandId.ToString())
            {
                Priteza.Datamodel.Tiles.TileCollection favorites = Priteza.Framework.Get.TileSelector.Favorites.Tiles;
                List<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject> list = this.FilterTiles(favorites, tdbFilters);
                this.cachedObjects = new System.Collections.Generic.KeyValuePair<object, System.Collections.Generic.List<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>>(databaseFilters, list);
                return list;
            }

            // A favorite series filter narrows the favorites to that series before the other
            // criteria are applied.
            if (databaseFilters.DatabaseSeries != null && tdbFilters.IsFavorite)
            {
                Priteza.Datamodel.Tiles.TileCollection favorites = Priteza.Framework.Get.TileSelector.Favorites.Tiles;
                Priteza.Datamodel.Tiles.TileCollection seriesFavorites = new Priteza.Datamodel.Tiles.TileCollection();
                foreach (Priteza.Datamodel.Tiles.Tile tile in favorites)
                {
                    if (tile.Series == tdbFilters.Series)
                    {
                        seriesFavorites.Add(tile);
                    }
                }

                List<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject> filteredObjects = this.FilterTiles(seriesFavorites, tdbFilters);
                this.cachedObjects = new System.Collections.Generic.KeyValuePair<object, System.Collections.Generic.List<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>>(databaseFilters, filteredObjects);
                return filteredObjects;
            }

            Priteza.Datamodel.Tiles.TileCollection tileCollection3 = new Priteza.Datamodel.Tiles.TileCollection();
            if (databaseFilters.DatabaseBrand != null && ((Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseBrand)databaseFilters.DatabaseBrand).ID == TileDatabaseManager.AllBrandsId.ToString())
            {
                // With no criteria set, all brands falls back to the 1000 top tiles, the same list
                // the brand overload shows.
                if (this.HasNoFilters(tdbFilters))
                {
                    tileCollection3 = Priteza.Framework.Get.TileDBManager.GetTopTiles(1000);
                }
                else
                {
                    // With criteria set, all brands passes null brand and series and the filter
                    // values, capped at 1000 results.
                    tileCollection3 = Priteza.Framework.Get.TileDBManager.GetTiles(null, null, tdbFilters.TileType, tdbFilters.TileColor, tdbFilters.Format, tdbFilters.Thickness, tdbFilters.Destination, tdbFilters.Material, tdbFilters.UsageArea, TileRange.Actual, System.DateTime.Now.AddYears(-20), tdbFilters.TileStyle, usableOnly: false, null, tdbFilters.TileQuality, tdbFilters.TileSurface, tdbFilters.SearchText, 1000);
                }
            }
            else
            {
                // A real brand passes the filter's brand and series with the full criteria set and
                // a cap of 20000.
                tileCollection3 = Priteza.Framework.Get.TileDBManager.GetTiles(tdbFilters.Brand, tdbFilters.Series, tdbFilters.TileType, tdbFilters.TileColor, tdbFilters.Format, tdbFilters.Thickness, tdbFilters.Destination, tdbFilters.Material, tdbFilters.UsageArea, TileRange.Actual, System.DateTime.Now.AddYears(-20), tdbFilters.TileStyle, usableOnly: false, null, tdbFilters.TileQuality, tdbFilters.TileSurface, tdbFilters.SearchText, 20000);
            }

            Priteza.Datamodel.Tiles.Format result = null;
            // A non-square format also matches its rotated counterpart: for a 30 by 60 filter, the
            // format with height and width swapped (60 by 30) is looked up, with a 0.01 tolerance
            // for calling a format square.
            if (tdbFilters.Format != null && Math.Abs(tdbFilters.Format.Width - tdbFilters.Format.Height) > 0.01)
            {
                result = Priteza.Framework.Framework.Instance.TileDBManager.Formats.GetByValue(tdbFilters.Format.Height, tdbFilters.Format.Width);
            }

            if (result != null)
            {
                // Repeats the query with the rotated format, turning an all-brands filter brand
                // (ID 0) into null so that query spans every brand.
                Priteza.Datamodel.Tiles.TileCollection tileCollection4 = Priteza.Framework.Get.TileDBManager.GetTiles(tdbFilters.Brand?.BrandID == TileDatabaseManager.AllBrandsId ? null : tdbFilters.Brand, tdbFilters.Series, tdbFilters.TileType, tdbFilters.TileColor, result, tdbFilters.Thickness, tdbFilters.Destination, tdbFilters.Material, tdbFilters.UsageArea, TileRange.Actual, System.DateTime.Now.AddYears(-20), tdbFilters.TileStyle, usableOnly: false, null, tdbFilters.TileQuality, tdbFilters.TileSurface, tdbFilters.SearchText, 20000);
                if (tileCollection4.Count > 0)
                {
                    // Rotated results are merged without duplicates after the original ones;
                    // unlike the brand and series overloads, the combined list is not sorted.
                    tileCollection3.AddRangeUnique(tileCollection4);
                }
            }

            List<IDatabaseObject> list3 = (from a in tileCollection3
                                           select new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseObject(a, showToolTip: false)).Cast<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>().ToList();
            this.cachedObjects = new System.Collections.Generic.KeyValuePair<object, System.Collections.Generic.List<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>>(databaseFilters, list3);
            return list3;
        }

        /// <summary>
        /// Returns true only when every criterion checked below is unset; Brand, Series and
        /// IsFavorite are not considered, so a filter holding only a brand still counts as having
        /// none.
        /// </summary>
        private bool HasNoFilters(TileDatabaseFilters a)
        {
            if (a.TileType != null)
            {
                return false;
            }

            if (a.TileColor != null)
            {
                return false;
            }

            if (a.Format != null)
            {
                return false;
            }

            if (a.Thickness.HasValue)
            {
                return false;
            }

            if (a.Destination != null)
            {
                return false;
            }

            if (a.Material != null)
            {
                return false;
            }

            if (a.UsageArea != null)
            {
                return false;
            }

            if (a.TileStyle != null)
            {
                return false;
            }

            // Quality and surface count as set when they differ from 0, the enum default also
            // passed by the brand and series queries.
            if (a.TileQuality != 0)
            {
                return false;
            }

            if (a.TileSurface != 0)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(a.SearchText))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Narrows an in-memory collection one criterion at a time, each GetSubset call working on
        /// the result of the previous one, and wraps the rest with tooltips.
        /// </summary>
        private List<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject> FilterTiles(Priteza.Datamodel.Tiles.TileCollection a, TileDatabaseFilters b)
        {
            a = a.GetSubset(b.TileType);
            a = a.GetSubset(b.TileColor);
            a = a.GetSubset(b.Format);
            a = a.GetSubset(b.Destination);
            a = a.GetSubset(b.TileStyle);
            a = a.GetSubset(b.UsageArea);
            a = a.GetSubset(b.Material);
            // Quality goes through the shared TileFiltersSelector rather than a GetSubset
            // overload.
            a = TileFiltersSelector.Instance.FilterSelectedTileQuality(a, b.TileQuality);
            a = a.GetSubset(b.TileSurface);
            // Thickness and SearchText are not applied on this path, though the database queries
            // pass them.
            return (from k in a
                    select new Priteza.Datamodel.Priteza.Datamodel.Database.TileDatabaseObject(k, showToolTip: true)).Cast<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject>().ToList();
        }

        public override void ClearCachedObjects()
        {
            // Resets Key to null; null arguments throw before any cache check, so nothing matches
            // until a new list is stored.
            this.cachedObjects = default;
        }

        private static void OnFavouritesChanged()
        {
            // With no subscribers the null-conditional call does nothing.
            TileDatabaseManager.FavouritesChanged?.Invoke();
        }

        /// <summary>
        /// Public entry point for raising FavouritesChanged; it only raises the event and touches
        /// no cached state.
        /// </summary>
        public static void RefreshFavourites()
        {
            TileDatabaseManager.OnFavouritesChanged();
        }
    }
}
