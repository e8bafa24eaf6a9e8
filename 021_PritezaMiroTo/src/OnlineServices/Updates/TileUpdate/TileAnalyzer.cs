/*
 * Works out which tiles of a brand a downloaded tile update should bring in.
 * GetLatestTilesFromDownloadTask opens the update's Access database in the task folder, reads the
 * brand's tiles, closes the connection and then compares each tile with the installed tile
 * database. DetermineTilesToUpdate sorts that result by tile ID and, when the update task records
 * a last downloaded maps tile ID, keeps only the tiles past it. The reported total counts every
 * tile read from the downloaded database, before any comparison or filtering.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Priteza.CommonInternet;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.DB;
using Priteza.Framework.DB.Tile;
using static Priteza.Framework.Get;
using Priteza.Framework.Settings;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.OnlineServices.Updates.TileUpdate
{
    class TileAnalyzer
    {
        /// <summary>
        /// Orders tiles by ascending TileID, so later filtering by "ID greater than the last one
        /// downloaded" reads as resuming a run that was cut short.
        /// </summary>
        class TilesByIDComparer : IComparer<Tile>
        {
            public int Compare(Tile t1, Tile t2)
            {
                return t1.TileID.CompareTo(t2.TileID);
            }
        }
        /// <summary>
        /// Same as the overload below, but it drops the total tile count.
        /// </summary>
        public List<Tile> DetermineTilesToUpdate(UpdateItemInfo updateItem)
        {
            int dummy;
            return DetermineTilesToUpdate(updateItem, out dummy);
        }

        public List<Tile> DetermineTilesToUpdate(UpdateItemInfo updateItem, out int totalTiles)
        {
            // Updates that are not tile updates give null rather than an empty list, so callers
            // must check for null.
            if (updateItem.Type != VersionType.Tile)
            {
                totalTiles = 0;
                return null;
            }            
            // totalTiles is set here from the downloaded database, so it is not cut down by the ID
            // filter below. If ID 120 was the last downloaded and the tiles are 100, 130 and 150,
            // the total stays 3 and only 130 and 150 are returned.
            List<Tile> updatedTiles = GetLatestTilesFromDownloadTask(updateItem, out totalTiles);
            updatedTiles.Sort(new TilesByIDComparer());
            // A missing task item, or a last ID of zero or less, means no maps have been recorded
            // as downloaded, so the whole sorted list is returned.
            UpdateTaskItem uItem = UpdateTaskManager.Instance.GetTaskItem(updateItem);
            if (uItem != null && uItem.LatestDownloadedMapsTileID > 0)
            {

                TileCollection coll = new TileCollection();
                foreach (Tile tile in updatedTiles)
                {
                    if (tile.TileID > uItem.LatestDownloadedMapsTileID)
                    {
                        coll.Add(tile);
                    }
                }
                updatedTiles = coll;
            }
            return updatedTiles;

        }
        
        /// <summary>
        /// Returns an adapter with an open connection and static tables already read, or null when
        /// the file is missing or opening fails. The caller must close it.
        /// </summary>
        private TileMSAccessDBAdapter GetUpdateAdapterFromDownloadTask(UpdateItemInfo updateItem)
        {
            TileMSAccessDBAdapter adapter = null;
            String updateTasksFolder = Path.Combine(Priteza.Framework.Get.PritezaSettings.InternetUpdatesPath, "UpdateTasks");
            // The folder name joins the enum name and the item ID, for example "Tile_42" for ID
            // 42, under InternetUpdatesPath/UpdateTasks.
            String updateID = VersionType.Tile.ToString() + "_" + updateItem.ID;
             String updateFolderPath = Path.Combine(updateTasksFolder, updateID);
             String dbFilePath = Path.Combine(updateFolderPath, "tilesUpdate.mdb");

             if (File.Exists(dbFilePath))
             {
                 try
                 {
                     adapter = new TileMSAccessDBAdapter();
                     adapter.CreateConnection(dbFilePath, false);
                     adapter.ReadStaticTables(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
                 }
                 catch (Exception)
                 {
                     // Closes a connection that may have opened before a later step threw, so a
                     // half-ready adapter is never handed back.
                     adapter?.CloseConnection();
                     adapter = null;
                 }
             }
             return adapter;
        }
        /// <summary>
        /// A tile is kept if the installed brand has no usable tiles, if the tile is new, if its
        /// Updated stamp is newer, or if its map files still need updating.
        /// </summary>
        private List<Tile> GetLatestTilesFromDownloadTask(UpdateItemInfo updateItem, out int tilesCount)
        {

            String tileBrandID = updateItem.BrandID;
            List<Tile> result = new List<Tile>();
            TileMSAccessDBAdapter dbAdapter = null;
            Brand brand = null;
           TileCollection allTilesInDownloadedDb = null;

            try
            {
                dbAdapter = GetUpdateAdapterFromDownloadTask(updateItem);
                if (dbAdapter == null)
                {
                    tilesCount = 0;
                    return result;
                }

                // A missing adapter gives an empty list, and the finally block only closes a
                // connection that was opened. The brand ID string must parse as a uint.
                brand = dbAdapter.Brands.GetByID(uint.Parse(tileBrandID));
                // The downloaded and installed databases are queried with the same filters and
                // limit, so the two results can be matched tile by tile.
                allTilesInDownloadedDb = dbAdapter.GetTiles(brand, null, null, null, null, null, null, null, null,
                    TileRange.All, DateTime.Now.AddYears(-5), null, false, null,
                    TileFilterQualityTypes.None, Tile.MaterialTemplateTypes.None, null, 20000);
                tilesCount = allTilesInDownloadedDb.Count;
             

            }
            finally
            {
                // The connection is closed before the comparison below, and the comparison works
                // only on the tiles already loaded into memory.
                if (dbAdapter != null)
                {
                    dbAdapter.CloseConnection();
                }
            }
            TileCollection tilesInCurrentDb = null;
            // An installed brand that is missing or has no images leaves tilesInCurrentDb null, so
            // every downloaded tile counts as needed.
            Brand brandInCurrentDb = Priteza.Framework.Get.TileDBManager.Brands.GetByID(brand.BrandID);
            if (brandInCurrentDb != null && brandInCurrentDb.HasImages)
            {
                tilesInCurrentDb = Priteza.Framework.Get.TileDBManager.GetTiles(brand, null, null, null, null, null, null, null, null,
                    TileRange.All, DateTime.Now.AddYears(-5), null, false, null,
                    TileFilterQualityTypes.None, Tile.MaterialTemplateTypes.None, null, 20000);
            }

            foreach (Tile t in allTilesInDownloadedDb)
            {
                if (tilesInCurrentDb == null || tilesInCurrentDb.Count == 0)
                {
                    result.Add(t);
                }
                else
                {

                    // An installed tile is matched by TileID alone, so the same ID in both
                    // databases is treated as the same tile.
                    Tile tOld = tilesInCurrentDb.GetByID(t.TileID);
                    if (tOld == null)
                    {
                        result.Add(t);
                    }
                    else if (t.Updated > tOld.Updated)
                    {
                        // Only a strictly newer Updated stamp counts as a change. An equal stamp
                        // falls through to the map file check.
                        result.Add(t);
                    }
                    else
                        if(TileMapsChecker.Instance.NeedUpdateMapFiles(t))
                        {
                            result.Add(t);
                        }
                }

            }
            return result;
        }
    }
}
