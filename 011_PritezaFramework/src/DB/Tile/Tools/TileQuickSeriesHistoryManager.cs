/*
 * Keeps a list of the most recently used tile series, newest first and capped at QuickMaxItems.
 * The list is stored in the current user's settings as series IDs separated by semicolons. The
 * shared Instance is created on first access and loaded from that settings string. Each
 * AddToQuickHistory call moves or inserts a series at the front, trims the tail and writes the
 * string back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Priteza.Datamodel.Tiles;

namespace Priteza.Framework.DB.Tile.Tools
{
    public class TileQuickSeriesHistoryManager
    {
        private static TileQuickSeriesHistoryManager instance;

        public static TileQuickSeriesHistoryManager Instance
        {
            get
            {
                // The settings string is read only when the instance is first created, so later
                // outside changes to it are not picked up.
                if (instance == null)
                {
                    instance = new TileQuickSeriesHistoryManager();
                    if (Get.PritezaSettings != null && Get.PritezaSettings.CurrentUserSettings != null)
                    {
                        string seriesHistoryString = Get.PritezaSettings.CurrentUserSettings.TilesSeriesQuickHistory;
                        instance.LoadSeriesFromString(seriesHistoryString);
                    }                    
                }
                return instance;
            }
        }

        private List<Series> seriesHistory = new List<Series>();
        /// <summary>
        /// contain seriile ultim modificate, in ordine cronologica
        /// </summary>
        public List<Series> SeriesHistory
        {
            get
            {
                return seriesHistory;
            }
            private set
            {
                seriesHistory = value;
            }
        }

        public TileQuickSeriesHistoryManager()
        {
            
        }

        private const int QuickMaxItems = 15;

        public void AddToQuickHistory(Series series)
        {
            if (series == null)
            {
                return;
            }
            // A series already in the list is removed by SeriesID and the given object is put
            // first. Entries with the same ID are never kept twice, and the newest object replaces
            // the old one.
            if (SeriesHistory.Contains(series))
            {
                //aducem exemplarul in primul loc
                //dar de fapt e nevoie doar sa dam un remove al celui existent si sa-l inseram pe cel primit parametru pe pozitia 0
                //nu avem cum sa ne dam seama care e exemplarul care este in lista la acel moment
                SeriesHistory.RemoveAll(s => s.SeriesID == series.SeriesID);
                SeriesHistory.Insert(0, series);
            }
            else
            {
                SeriesHistory.Insert(0, series);
            }
            if (SeriesHistory.Count > QuickMaxItems)
            {
                // Each call adds at most one entry, so removing a single item from the end keeps
                // the list at 15 or fewer.
                SeriesHistory.RemoveAt(SeriesHistory.Count - 1);
            }

            SaveSeriesToString();
        }

        private void SaveSeriesToString()
        {
            if (Get.PritezaSettings != null && Get.PritezaSettings.CurrentUserSettings != null)
            {
                Get.PritezaSettings.CurrentUserSettings.TilesSeriesQuickHistory = GetHistorySeriesString();
            }
        }

        private string GetHistorySeriesString()
        {
            string result = "";
            char separator = ';';
            foreach (Series series in SeriesHistory)
            {
                result += series.SeriesID.ToString(CultureInfo.InvariantCulture) + separator.ToString();
            }
            // The trailing separator is dropped: IDs 7 and 3 give "7;3;" and then "7;3".
            result = result.Substring(0, result.Length - 1);
            return result;
        }

        /// <summary>
        /// setarea uneia sau mai multor serii din string 
        /// </summary>
        /// <param name="str"></param>
        private void LoadSeriesFromString(string str)
        {
            if (str == null || string.IsNullOrWhiteSpace(str))
            {
                return;
            }
            try
            {
                // All tokens are parsed before any lookup. One token that is not a valid uint
                // throws here, the catch swallows it, and nothing is loaded.
                uint[] ids = Array.ConvertAll<string, uint>(str.Split(';'), uint.Parse);
                foreach (uint id in ids)
                {
                    Series series = Get.TileDBManager.Series.GetByID(id);
                    // IDs with no matching series are skipped. The others are added in stored
                    // order, which keeps the newest first.
                    if (series != null)
                    {
                        SeriesHistory.Add(series);
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }
    }
}
