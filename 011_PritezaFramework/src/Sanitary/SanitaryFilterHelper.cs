/*
 * Decides which manufacturers (brands) and product series are hidden, based on two settings
 * strings. DrametroDBConfiguration holds hidden brand IDs separated by ';', and
 * SaniDBSeriesConfiguration holds "brandID|seriesID" pairs separated by ';'. Filters and checks
 * read a static cache of the series pairs, built on first use, while the hidden brand list is
 * split again from settings on every call. The series exclude and include methods rebuild the map
 * from settings, change it and write it back, which also refreshes the cache; brand changes
 * rewrite only the settings string.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;

namespace Priteza.Framework.Sanitary
{
	public class SanitaryFilterHelper
	{
		internal static List<ISanitaryDatabase> FilterHidenManufacturers(List<ISanitaryDatabase> databases)
		{
			// For example, the setting "B1;B2;" yields "B1", "B2" and an empty entry, and
			// databases whose BrandID is in that list are dropped.
			var hidenManufactures = GetIDsHidenManufactures();
			return databases.Where(d => !hidenManufactures.Contains(d.BrandID)).ToList();
		}
        public static List<string> GetIDsHidenManufactures()
        {
			var hidenManufactures = new List<string>();
			foreach (var idHidenManufature in Get.PritezaSettings.DrametroDBConfiguration.Split(';'))
			{
				hidenManufactures.Add(idHidenManufature);
			}
            return hidenManufactures;
        }



		/// <summary>
		/// Maps a brand ID to its excluded series IDs. It is null until first use and is replaced
		/// only by UpdateExcludedSeries.
		/// </summary>
		private static Dictionary<string, List<string>> _excludedSeries;
		public static List<ISanitary> FilterExcludedSeries(List<ISanitary> objects)
		{
			if (_excludedSeries == null)
				_excludedSeries = GetExcludedSeries();

			// With no series exclusions, the input list itself is returned rather than a copy.
			if (!_excludedSeries.Any())
				return objects;

			List<ISanitary> resultObjects = new List<ISanitary>();
			foreach (var saniObject in objects)
			{
				// Each object is checked through its Series, so a null series or a hidden brand
				// also removes it.
				if (!IsSeriesExcluded(saniObject.Series))
				{
					resultObjects.Add(saniObject);
				}
			}
			return resultObjects;
		}
		internal static List<ISanitarySeries> FilterExcludedSeries(List<ISanitarySeries> seriess)
		{
			if (_excludedSeries == null)
				_excludedSeries = GetExcludedSeries();

			if (!_excludedSeries.Any())
				return seriess;

			List<ISanitarySeries> resultObjects = new List<ISanitarySeries>();
			foreach (var seri in seriess)
			{
				if (!IsSeriesExcluded(seri))
				{
					resultObjects.Add(seri);
				}
			}
			return resultObjects;
		}



		/// <summary>
		/// A null series counts as excluded. A hidden brand excludes all of its series before the
		/// per-series map is consulted.
		/// </summary>
		public static bool IsSeriesExcluded(ISanitarySeries series)
		{
			if (series == null) return true;
			if (GetIDsHidenManufactures().Contains(series.Database.BrandID)) return true;

			if (_excludedSeries == null)
				_excludedSeries = GetExcludedSeries();

			if (_excludedSeries.ContainsKey(series.Database.BrandID) && _excludedSeries[series.Database.BrandID].Contains(series.SeriesID))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Groups are hidden only through their brand; there is no per-group list.
		/// </summary>
		public static bool IsSeriesGroupExcluded(ISanitarySeriesGroup seriesGroup)
		{
			if (seriesGroup == null) return true;
			if (GetIDsHidenManufactures().Contains(seriesGroup.Database.BrandID)) return true;
			return false;
		}

        /// <summary>
        /// isChecked means the series should be shown, so true includes it and false excludes it.
        /// </summary>
        public static void ExcludeSeries(ISanitarySeries series, bool isChecked)
        {
            if (isChecked)
			{
                IncludeSeries(series.SeriesID, series.Database.BrandID);
			}
            else
			{
                ExcludeSeries(series.SeriesID, series.Database.BrandID);
			}
        }

        private static void ExcludeSeries(string serieId, string databaseId)
		{
			// Parsed fresh from settings rather than taken from the cache.
			var excludedSeries = GetExcludedSeries();
			if (!excludedSeries.ContainsKey(databaseId))
			{
				excludedSeries.Add(databaseId, new List<string>());
			}
			
			// Settings are rewritten only when the pair was not already excluded.
			if (!excludedSeries[databaseId].Contains(serieId))
			{
				excludedSeries[databaseId].Add(serieId);
				UpdateExcludedSeries(excludedSeries);
			}
        }
        private static Dictionary<string, List<string>> GetExcludedSeries()
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            // For example, "B1|S1;B1|S2;B2|S9" gives B1 -> [S1, S2] and B2 -> [S9]. Entries
            // without exactly one '|', including the empty string, are ignored.
            foreach (var serie in Get.PritezaSettings.SaniDBSeriesConfiguration.Split(';').ToList())
			{
                var idAndSerieId = serie.Split('|');
                if (idAndSerieId.Length == 2)
				{
                    var manufatureId = idAndSerieId[0];
                    var serieId = idAndSerieId[1];
                    if (!result.ContainsKey(manufatureId))
					{
                        result.Add(manufatureId, new List<string>());
					}
                    result[manufatureId].Add(serieId);
                }
                    
			}
            return result;
        }
        private static void UpdateExcludedSeries(Dictionary<string, List<string>> excludedSeries)
		{
			// Rebuilds the pair string; a brand with an empty list contributes nothing and so
			// drops out of the setting.
			string excludedSeriesString = "";
            foreach (var dbExcludedSeriesPair in excludedSeries)
			{
				foreach (var serieId in dbExcludedSeriesPair.Value)
				{
					if (!string.IsNullOrEmpty(excludedSeriesString)) excludedSeriesString += ";";
					excludedSeriesString += dbExcludedSeriesPair.Key + "|" + serieId;
				}
			}
            Get.PritezaSettings.SaniDBSeriesConfiguration = excludedSeriesString;
			// Set _excludedSeries again
			_excludedSeries = GetExcludedSeries();
        }

        /// <summary>
        /// Removing the last series of a brand leaves an empty list, which UpdateExcludedSeries
        /// then omits.
        /// </summary>
        private static void IncludeSeries(string serieId, string databaseId)
        {
            var excludedSeries = GetExcludedSeries();
            if (!excludedSeries.ContainsKey(databaseId))
            {
                excludedSeries.Add(databaseId, new List<string>());
            }

            if (excludedSeries[databaseId].Contains(serieId))
            {
                excludedSeries[databaseId].Remove(serieId);
                UpdateExcludedSeries(excludedSeries);
            }
        }


        /// <summary>
        /// As with series, isChecked true unhides the brand and false hides it.
        /// </summary>
        public static void ExcludeBrand(ISanitaryDatabase brand, bool isChecked)
        {
            if (isChecked)
            {
                IncludeAutodeskDatabase(brand.BrandID);
            }
            else
            {
                ExcludeAutodeskDatabase(brand.BrandID);
            }
        }

        private static void ExcludeAutodeskDatabase(string idManufacture)
		{
			var excludedManufactures = Get.PritezaSettings.DrametroDBConfiguration.Split(';').ToList();
            // The trailing ';' written by UpdateExcludedAutodeskDatabses makes Split return an
            // empty entry, which is removed here before comparing.
            if (excludedManufactures.Contains("")) excludedManufactures.Remove("");
			if (!excludedManufactures.Contains(idManufacture))
			{
				excludedManufactures.Add(idManufacture);
				UpdateExcludedAutodeskDatabses(excludedManufactures);
			}
                
		}
		private static void IncludeAutodeskDatabase(string idManufacture)
        {
			var excludedManufactures = Get.PritezaSettings.DrametroDBConfiguration.Split(';').ToList();
			if (excludedManufactures.Contains("")) excludedManufactures.Remove("");
            if (excludedManufactures.Contains(idManufacture))
			{
				excludedManufactures.Remove(idManufacture);
				UpdateExcludedAutodeskDatabses(excludedManufactures);
			}         
        }
        private static void UpdateExcludedAutodeskDatabses(List<string> excludedManufactures)
		{
			string excludedManufactureString = "";
			foreach (var brandID in excludedManufactures)
			{
				// Each ID is followed by ';', so ["B1","B2"] becomes "B1;B2;".
				excludedManufactureString += brandID + ";";
			}
			Get.PritezaSettings.DrametroDBConfiguration = excludedManufactureString;
        }

        /// <summary>
        /// Clears all series exclusions for each listed brand ID. Settings and cache are rewritten
        /// even when nothing changed.
        /// </summary>
        public static void SetVisibleDatabases(List<string> visibleDatabases)
		{
			var excludedSeries = GetExcludedSeries();
            foreach (var databaseId in visibleDatabases)
			{
				if (excludedSeries.ContainsKey(databaseId))
				{
					excludedSeries.Remove(databaseId);
				}
			}
			UpdateExcludedSeries(excludedSeries);
        }
    }
}
