/*
 * Keeps, for each of three database kinds (sanitary, tile and material library), the list of brand
 * IDs marked for automatic update. Each list is stored in a settings string as IDs each followed
 * by ';' and is cached in a static list after the first read. When a setting still holds the
 * literal "empty", the first read fills the list with the brand IDs of the installed databases of
 * that kind and writes that back. The setters clear the cache, reload it, add or remove one ID and
 * rewrite the setting, so the cached list and the stored string end up matching.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework.DB.Price;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;

namespace Priteza.MiroTo.OnlineServices.Updates
{
    public static class AutoUpdateItemManager
    {
        #region AutoUpdate

        /// <summary>
        /// Dispatches on the item's type to the matching setter. A null item does nothing, and a
        /// type other than the three database kinds is ignored without error.
        /// </summary>
        public static void SetAutoUpdateStatus(Priteza.Web.Services.Model.UpdateItemInfo updateItem, bool isAutoUpdate)
        {
            if (updateItem == null)
                return;

            if (updateItem.Type == VersionType.SanitaryDatabase)
                SetSaniAutoUpdateDatabase(updateItem.BrandID, isAutoUpdate);
            else if (updateItem.Type == VersionType.TileDatabase)
                SetTileAutoUpdateDatabase(updateItem.BrandID, isAutoUpdate);
            else if (updateItem.Type == VersionType.MaterialLibraryDatabase)
                SetMaterialAutoUpdateDatabase(updateItem.BrandID, isAutoUpdate);
        }

        /// <summary>
        /// The source object is cast with 'as', so a source that is not an UpdateItemInfo becomes
        /// null and the overload above skips it. The list item's AutoUpdate flag is still set to
        /// the requested value.
        /// </summary>
        public static void SetAutoUpdateStatus(WPFControls.UpdatesManager.UpdateInfoListItem updateInfoListItem, bool isAutoUpdate)
        {
            Priteza.Web.Services.Model.UpdateItemInfo updateItem = (updateInfoListItem.SourceType as Priteza.Web.Services.Model.UpdateItemInfo);

            AutoUpdateItemManager.SetAutoUpdateStatus(updateItem, isAutoUpdate);

            updateInfoListItem.AutoUpdate = isAutoUpdate;
        }

        /// <summary>
        /// Looks the brand ID up in the list for the item's kind, ignoring case, so "ab" matches a
        /// stored "AB". Any other type yields false. Reading the list may seed it from the
        /// installed databases on first use.
        /// </summary>
        public static bool IsAutoUpdateItem(Priteza.Web.Services.Model.UpdateItemInfo updateItem)
        {
            if (updateItem.Type == VersionType.SanitaryDatabase)
            {
                var ids = GetSanitaryAutoUpdateIDs();
                return ids.Contains(updateItem.BrandID, System.StringComparer.OrdinalIgnoreCase);
            }
            else if (updateItem.Type == VersionType.TileDatabase)
            {
                var ids = GetTileAutoUpdateIDs();
                return ids.Contains(updateItem.BrandID, System.StringComparer.OrdinalIgnoreCase);
            }
            else if (updateItem.Type == VersionType.MaterialLibraryDatabase)
            {
                var ids = GetMaterialAutoUpdateIDs();
                return ids.Contains(updateItem.BrandID, System.StringComparer.OrdinalIgnoreCase);
            }

            return false;
        }

        #region AutoUpdateSanitary

        /// <summary>
        /// Caches for the three ID lists. The getters return these very instances, so changes the
        /// setters make to a returned list also update the cache.
        /// </summary>
        private static List<string> SanitaryCacheAutoUpdateIDs { get; set; }

        private static List<string> TileCacheAutoUpdateIDs { get; set; }

        private static List<string> MaterialCacheAutoUpdateIDs { get; set; }

        /// <summary>
        /// Returns the cache when it holds at least one ID; an empty or missing cache is rebuilt
        /// from settings on every call. The new list is stored as the cache before it is filled, so
        /// whichever branch fills it leaves the cache current.
        /// </summary>
        public static List<string> GetSanitaryAutoUpdateIDs()
        {
            if (SanitaryCacheAutoUpdateIDs != null && SanitaryCacheAutoUpdateIDs.Count > 0)
                return SanitaryCacheAutoUpdateIDs;

            var returnIds = new List<string>();
            SanitaryCacheAutoUpdateIDs = returnIds;

            // Seeding replaces the literal "empty" with real IDs, so this branch runs only while
            // the setting holds that literal. If no databases are found, the setting becomes an
            // empty string rather than "empty", and later reads give an empty list instead of
            // seeding again.
            if (PritezaSettings.SanitaryAutoUpdateDatabseIDs == "empty")
            {
                var databases = SanitaryDatabaseManager.Instance.GetAllUniqueDatabases(true);

                foreach (var database in databases)
                {
                    returnIds.Add(database.BrandID);
                }

                PritezaSettings.SanitaryAutoUpdateDatabseIDs = GetIdsString(returnIds);

                return returnIds;
            }

            // Splitting the stored form leaves an empty last entry, which is dropped: "A;B;"
            // becomes ["A", "B"].
            var ids = PritezaSettings.SanitaryAutoUpdateDatabseIDs.Split(';');

            foreach (var id in ids)
            {
                if (!string.IsNullOrEmpty(id))
                    returnIds.Add(id);
            }

            return returnIds;
        }

        /// <summary>
        /// Clearing the cache first makes the getter reread the setting, so the change starts from
        /// the stored state. Adding skips an ID already present, and removing an absent one does
        /// nothing; both checks are case-sensitive. Example: with "A;B;" stored,
        /// SetSaniAutoUpdateDatabase("C", true) gives [A, B, C] and stores "A;B;C;".
        /// </summary>
        public static void SetSaniAutoUpdateDatabase(string databaseID, bool isAutoUpdate)
        {
            SanitaryCacheAutoUpdateIDs = null;

            var ids = AutoUpdateItemManager.GetSanitaryAutoUpdateIDs();

            if (isAutoUpdate)
            {
                if (!ids.Contains(databaseID))
                    ids.Add(databaseID);
            }
            else
            {
                if (ids.Contains(databaseID))
                    ids.Remove(databaseID);
            }

            string str = string.Empty;

            foreach (var id in ids)
            {
                str += id + ";";
            }

            PritezaSettings.SanitaryAutoUpdateDatabseIDs = str;
        }

        #endregion

        #region AutoUpdateTile

        public static List<string> GetTileAutoUpdateIDs()
        {
            if (TileCacheAutoUpdateIDs != null && TileCacheAutoUpdateIDs.Count > 0)
                return TileCacheAutoUpdateIDs;

            var returnIds = new List<string>();
            TileCacheAutoUpdateIDs = returnIds;

            if (PritezaSettings.TileAutoUpdateDatabseIDs == "empty")
            {
                // Tile seeding takes only brands whose IsActual is true, converting each BrandID
                // to text.
                foreach (DictionaryEntry dbEntry in TileDBManager.Brands)
                {
                    Priteza.Datamodel.Tiles.Brand tileDb = dbEntry.Value as Priteza.Datamodel.Tiles.Brand;

                    if (tileDb.IsActual)
                    {
                        returnIds.Add(tileDb.BrandID.ToString());
                    }
                }


                PritezaSettings.TileAutoUpdateDatabseIDs = GetIdsString(returnIds);

                return returnIds;
            }

            var ids = PritezaSettings.TileAutoUpdateDatabseIDs.Split(';');

            foreach (var id in ids)
            {
                if (!string.IsNullOrEmpty(id))
                    returnIds.Add(id);
            }

            return returnIds;
        }

        public static void SetTileAutoUpdateDatabase(string databaseID, bool isAutoUpdate)
        {
            TileCacheAutoUpdateIDs = null;

            var ids = AutoUpdateItemManager.GetTileAutoUpdateIDs();

            if (isAutoUpdate)
            {
                if (!ids.Contains(databaseID))
                    ids.Add(databaseID);
            }
            else
            {
                if (ids.Contains(databaseID))
                    ids.Remove(databaseID);
            }

            string str = string.Empty;

            foreach (var id in ids)
            {
                str += id + ";";
            }

            PritezaSettings.TileAutoUpdateDatabseIDs = str;
        }

        #endregion

        #region AutoUpdateMaterial
        /// <summary>
        /// Get material ids of subscribed material libraries of the material.
        /// </summary>        
        public static List<string> GetMaterialAutoUpdateIDs()
        {
            if (MaterialCacheAutoUpdateIDs != null && MaterialCacheAutoUpdateIDs.Count > 0)
                return MaterialCacheAutoUpdateIDs;


            var returnIds = new List<string>();
            MaterialCacheAutoUpdateIDs = returnIds;

            if (PritezaSettings.MaterialAutoUpdateDatabseIDs == "empty")
            {
                // Material seeding takes the brand ID of every library the manager returns, with
                // no filter.
                var databases = Priteza.Framework.DB.MaterialLibrary.MaterialLibraryDBManager.Instance.GetsDatabases();

                foreach (var database in databases)
                {
                    returnIds.Add(database.BrandID);
                }

                PritezaSettings.MaterialAutoUpdateDatabseIDs = GetIdsString(returnIds);

                return returnIds;
            }

            var ids = PritezaSettings.MaterialAutoUpdateDatabseIDs.Split(';');

            foreach (var id in ids)
            {
                if (!string.IsNullOrEmpty(id))
                    returnIds.Add(id);
            }

            return returnIds;
        }

        public static void SetMaterialAutoUpdateDatabase(string databaseID, bool isAutoUpdate)
        {
            MaterialCacheAutoUpdateIDs = null;

            var ids = AutoUpdateItemManager.GetMaterialAutoUpdateIDs();

            if (isAutoUpdate)
            {
                if (!ids.Contains(databaseID))
                    ids.Add(databaseID);
            }
            else
            {
                if (ids.Contains(databaseID))
                    ids.Remove(databaseID);
            }

            string str = string.Empty;

            foreach (var id in ids)
            {
                str += id + ";";
            }

            PritezaSettings.MaterialAutoUpdateDatabseIDs = str;
        }

        /// <summary>
        /// Builds the stored form by ending each ID with ';', so an empty list gives an empty
        /// string and [A] gives "A;".
        /// </summary>
        private static string GetIdsString(List<string> ids)
        {
            string str = string.Empty;

            foreach (var id in ids)
            {
                str += id + ";";
            }

            return str;
        }
        #endregion

        #endregion
    }
}
