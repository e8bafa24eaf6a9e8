/*
 * Keeps series in a hashtable keyed by SeriesID, alongside a map from BrandID to a per-brand
 * SeriesCollection, so brand subsets need no scan. Add, AddRange, the copy constructor, Remove,
 * CopyTo and Clear keep that map in step. The per-brand collections are filled only through
 * AddInternal, so their own maps stay empty. The GetSubset overloads filter by brand, actual flag,
 * new date or series group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Priteza.Datamodel.Tiles
{
    #region SeriesCollection

    [System.Serializable]
    public class SeriesCollection : DictionaryBase
    {
        /// <summary>
        /// The tileRange values of GetSubset; the framework's TileRange (All, Actual, New) casts to them.
        /// </summary>
        private enum TileRange
        {
            AllSeries = 0,
            ActualSeries = 1,
            NewSeriesFromDate = 2
        }

        /// <summary>
        /// A series without a Brand is never filed here, so brand subsets leave it out.
        /// </summary>
        private readonly Dictionary<uint, SeriesCollection> m_mapSeriesToBrand = new Dictionary<uint, SeriesCollection>();

        public SeriesCollection()
        {
        }

        public Series this[uint index]
        {
            get
            {
                // Counts entries as they are enumerated, so the position follows hashtable order
                // rather than insertion order. Each call walks from the start, and an index at or
                // past Count returns null.
                uint i = 0;
                foreach (DictionaryEntry entry in this)
                {
                    if (i == index)
                    {
                        return entry.Value as Series;
                    }
                    i++;
                }
                return null;
            }
        }

        public SeriesCollection(SeriesCollection series)
        {
            // A null source gives an empty collection; otherwise each series goes through Add,
            // which also rebuilds the brand map.
            if (series == null) return; 
            AddRange(series);
        }

        public virtual void Add(Series resource)
        {
            // A second series with an ID already present does not replace the first in the main
            // table. It is still filed under its own brand below, where AddInternal likewise keeps
            // the first series with that ID.
            if (!InnerHashtable.Contains(resource.SeriesID))
                InnerHashtable.Add(resource.SeriesID, resource);
            if (resource.Brand != null)
            {
                uint brandID = resource.Brand.BrandID;
                if (!m_mapSeriesToBrand.ContainsKey(brandID))
                {
                    m_mapSeriesToBrand.Add(brandID, new SeriesCollection());
                }
                m_mapSeriesToBrand[brandID].AddInternal(resource);
            }
        }

        /// <summary>
        /// Fills only the table and skips the brand map, so the per-brand collections never build
        /// maps of their own.
        /// </summary>
        protected void AddInternal(Series resource)
        {
            if (!InnerHashtable.Contains(resource.SeriesID))
                InnerHashtable.Add(resource.SeriesID, resource);

        }

        public void AddRange(Series[] value)
        {
        }

        public void AddRange(SeriesCollection value)
        {
            if (value == null) return;
            if (value.Count == 0) return;
            foreach (DictionaryEntry entry in value)
            {
                Series item = entry.Value as Series;
                Add(item);
            }
        }

        public bool Contains(Series value)
        {
            return InnerHashtable.Contains(value.SeriesID);
        }

        public void Remove(Series value)
        {
            // The nested coll.Remove call finds no brand entry in the per-brand collection's empty
            // map, so it only removes by ID. An emptied per-brand collection is then dropped from
            // the map.
            InnerHashtable.Remove(value.SeriesID);
            if (value.Brand != null)
            {
                uint brandID = value.Brand.BrandID;
                if (!m_mapSeriesToBrand.ContainsKey(brandID)) return;
                SeriesCollection coll = m_mapSeriesToBrand[brandID];
                if (coll.Contains(value))
                {
                    coll.Remove(value);
                }
                if (coll.Count == 0)
                {
                    m_mapSeriesToBrand.Remove(brandID);
                }
            }
        }

        public Series GetByID(uint id)
        {
            if (InnerHashtable.Contains(id))
            {
                return InnerHashtable[id] as Series;
            }
            return null;
        }

        public Series GetByName(string name, string brandName)
        {
            // Null, empty or whitespace-only names return null without scanning.
            if (string.IsNullOrWhiteSpace(name))
                return null;

            foreach (DictionaryEntry entry in this)
            {
                Series s = (Series)entry.Value;
                // Both comparisons ignore case under the current culture. A series without a Brand
                // yields null on the left, which matches only a null brandName.
                if (string.Compare(s.FolderName, name, true) == 0)
                {
                    if (string.Compare(s.Brand?.FolderName, brandName, true) == 0)
                    {
                        return s;
                    }
                }
            } return null;
        }

        public Series GetByFolderName(string seriesFolderName)
        {
            if (string.IsNullOrEmpty(seriesFolderName)) return null;
            // Both sides are upper-cased with the invariant culture, so "abc" matches "ABC"; the
            // first match in hashtable order wins.
            seriesFolderName = seriesFolderName.ToUpper(CultureInfo.InvariantCulture);
            foreach (DictionaryEntry entry in this)
            {
                Series item = entry.Value as Series;
                if (item.FolderName.ToUpper(CultureInfo.InvariantCulture) == seriesFolderName)
                {
                    return item;
                }
            }
            return null;
        }

        public SeriesCollection GetSubset(Brand brand, int tileRange)
        {
            // new DateTime() is DateTime.MinValue, so with NewSeriesFromDate every series of the
            // brand passes the filter.
            return GetSubset(brand, tileRange, new DateTime());
        }

        public SeriesCollection GetSubset(Brand brand, int tileRange, DateTime startDate)
        {
            // A null brand returns this whole collection unfiltered, whatever tileRange is. A
            // brand with no filed series gets a new empty collection.
            if (brand == null) return this;
            if (!m_mapSeriesToBrand.ContainsKey(brand.BrandID))
            {
                return new SeriesCollection();
            }
            SeriesCollection seriesInBrand = m_mapSeriesToBrand[brand.BrandID];
            switch (tileRange)
            {
                // All series
                case (int)TileRange.AllSeries:
                    // Returns the stored per-brand collection itself rather than a copy, so adding
                    // to or removing from the result changes the brand map.
                    return seriesInBrand;
                case (int)TileRange.ActualSeries:
                    return FilterSeriesByActuality(seriesInBrand);
                case (int)TileRange.NewSeriesFromDate:
                    return FilterSeriesByStartDate(seriesInBrand, startDate);

                // Any tileRange other than 0, 1 or 2 yields an empty collection.
                default:
                    return new SeriesCollection();
            }
        }

        private SeriesCollection FilterSeriesByStartDate(SeriesCollection allSeries, DateTime startDate)
        {
            SeriesCollection subset = new SeriesCollection();
            foreach (DictionaryEntry entry in allSeries)
            {
                Series item = entry.Value as Series;
                // A series whose NewDate equals startDate is included, because the test is >=.
                if ((item != null) && (item.NewDate >= startDate))
                {
                    subset.Add(item);
                }
            }
            return subset;
        }
        private SeriesCollection FilterSeriesByActuality(SeriesCollection allSeries)
        {
            SeriesCollection subset = new SeriesCollection();
            foreach (DictionaryEntry entry in allSeries)
            {
                Series item = entry.Value as Series;
                if ((item != null) && item.Actual)
                {
                    subset.Add(item);
                }
            }
            return subset;
        }

        /// <summary>
        /// Scans the whole collection regardless of brand. A tileRange that matches none of the
        /// three values adds nothing, so the result is empty.
        /// </summary>
        public SeriesCollection GetSubset(int tileRange, DateTime startDate)
        {
            SeriesCollection subset = new SeriesCollection();
            foreach (DictionaryEntry entry in this)
            {
                Series item = entry.Value as Series;
                if (item != null)
                {
                    // All series
                    if (tileRange == (int)TileRange.AllSeries)
                    {
                        subset.Add(item);
                    }
                        // Only actual series
                    else if (tileRange == (int)TileRange.ActualSeries)
                    {
                        if (item.Actual)
                        {
                            subset.Add(item);
                        }
                    }
                        // Only New Series from specified date
                    else if (tileRange == (int)TileRange.NewSeriesFromDate)
                    {
                        if (item.NewDate >= startDate)
                        {
                            subset.Add(item);
                        }
                    }
                }
            }
            return subset;
        }

        public SeriesCollection GetSubset(Brand brand)
        {
            return GetSubset(brand, (int)TileRange.AllSeries);
        }

        public SeriesCollection GetSubset(SeriesGroup seriesGroup)
        {
            SeriesCollection subset = new SeriesCollection();
            foreach (DictionaryEntry entry in this)
            {
                Series item = entry.Value as Series;
                // Series without a group are skipped, and groups match by SeriesGroupID rather
                // than by instance.
                if (item != null && item.SeriesGroup != null && item.SeriesGroup.SeriesGroupID == seriesGroup.SeriesGroupID)
                {
                    subset.Add(item);
                }
            }
            return subset;
        }

        public void CopyTo(Array array, int index)
        {
            // After copying, walks the entire array, including slots before index and any earlier
            // contents. It files every Series with a Brand in the brand map and skips those
            // already filed.
            InnerHashtable.Values.CopyTo(array, index);
            foreach (var item in array)
            {
                Series tile = item as Series;
                if (tile != null && tile.Brand != null)
                {
                    uint brandID = tile.Brand.BrandID;
                    if (!m_mapSeriesToBrand.ContainsKey(brandID))
                    {
                        m_mapSeriesToBrand.Add(brandID, new SeriesCollection());
                    }
                    if (!m_mapSeriesToBrand[brandID].Contains(tile))
                    {
                        m_mapSeriesToBrand[brandID].AddInternal(tile);
                    }
                }
            }
        }

        /// <summary>
        /// Hides DictionaryBase.Clear with new, so the brand map is emptied only when Clear is
        /// called through a SeriesCollection reference. A call through DictionaryBase or
        /// IDictionary leaves the map as it was.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            m_mapSeriesToBrand.Clear();
        }

    }
    #endregion
}
