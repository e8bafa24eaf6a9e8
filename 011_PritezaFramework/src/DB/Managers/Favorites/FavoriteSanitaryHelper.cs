/*
 * Builds the database-object and series views of the user's favorite sanitary items from lists
 * that it fetches through the operation manager by string signature. A favorite whose thumbnail
 * name is empty or whose thumbnail file is missing is resolved again from its brand's loaded
 * Drametro or Sani database. That live object is shown in its place and is sent back as an update,
 * and one save follows after the loop. Favorites that cannot be resolved are left out of the
 * result, and series whose brand database is not loaded are skipped. The three object-listing
 * methods differ only in which favorites they fetch.
 */
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Sani;

namespace Priteza.Framework.DB.Managers.Favorites
{
    public class FavoriteSanitaryHelper
    {
        /// <summary>
        /// Returns every favorite object, or an empty list when none come back.
        /// </summary>
        public static List<IDatabaseObject> GetFavoriteSanitaryObjects()
        {
            // The 'as' cast turns a missing or differently typed result into null, which is
            // handled as no favorites.
            List<FavoriteSanitaryObject> favs = Get.OperationManager.Execute("List<FavoriteSanitaryObject> ElneNo::GetFavoriteSaniObjects()") as List<FavoriteSanitaryObject>;

            if (favs == null || favs.Count == 0)
            {
                return new List<IDatabaseObject>();
            }

            bool updateObjects = false;
            List<IDatabaseObject> databaseObjects = new List<IDatabaseObject>();
            foreach (FavoriteSanitaryObject objInfo in favs)
            {
                if (string.IsNullOrEmpty(objInfo.ThumbnailFileName) || !File.Exists(objInfo.ThumbnailFileName))
                {
                    ISanitary sanitaryObject = GetSantaryObject(objInfo);
                    // When the object cannot be resolved, the favorite is neither returned nor
                    // updated.
                    if (sanitaryObject != null)
                    {
                        databaseObjects.Add(new SanitaryDatabaseObject(sanitaryObject));
                        Get.OperationManager.Execute("void ElneNo::UpdateFavoriteSanitaryObject(ISanitary)", sanitaryObject);
                        updateObjects = true;
                    }
                }
                else
                {
                    databaseObjects.Add(new FavoriteSanitaryDatabaseObject(objInfo));
                }
            }

            // Saves once after all updates instead of once for each refreshed favorite.
            if (updateObjects)
            {
                Get.OperationManager.Execute("void ElneNo::SaveFavorites()");
            }
            return databaseObjects;
        }

        /// <summary>
        /// Same steps as the parameterless overload, restricted to favorites of the series that the
        /// given wrapper holds.
        /// </summary>
        public static List<IDatabaseObject> GetFavoriteSanitaryObjects(FavoriteSanitaryDatabaseSeries series)
        {
            bool updateObjects = false;
            List<FavoriteSanitaryObject> favs = Get.OperationManager.Execute("List<FavoriteSanitaryObject> ElneNo::GetFavoriteSanitaryObjectsForSeries(FavoriteSanitarySeries)", series.FavoriteSeries) as List<FavoriteSanitaryObject>;

            if (favs == null || favs.Count == 0)
            {
                return new List<IDatabaseObject>();
            }

            List<IDatabaseObject> databaseObjects = new List<IDatabaseObject>();
            foreach (FavoriteSanitaryObject objInfo in favs)
            {
                if (string.IsNullOrEmpty(objInfo.ThumbnailFileName) || !File.Exists(objInfo.ThumbnailFileName))
                {
                    ISanitary sanitaryObject = GetSantaryObject(objInfo);
                    if (sanitaryObject != null)
                    {
                        databaseObjects.Add(new SanitaryDatabaseObject(sanitaryObject));
                        Get.OperationManager.Execute("void ElneNo::UpdateFavoriteSanitaryObject(ISanitary)", sanitaryObject);
                        updateObjects = true;
                    }
                }
                else
                {
                    databaseObjects.Add(new FavoriteSanitaryDatabaseObject(objInfo));
                }
            }

            if (updateObjects)
            {
                Get.OperationManager.Execute("void ElneNo::SaveFavorites()");
            }
            return databaseObjects;
        }

        /// <summary>
        /// Wraps each favorite series for display, keeping only those whose brand database is
        /// currently available.
        /// </summary>
        public static List<IDatabaseSeries> GetFavoriteSaniSeries()
        {
            List<IDatabaseSeries> favoriteSeries = new List<IDatabaseSeries>();

            List<FavoriteSanitarySeries> favs = Get.OperationManager.Execute("List<FavoriteSanitarySeries> ElneNo::GetFavoriteSeries()") as List<FavoriteSanitarySeries>;

            if (favs == null || favs.Count == 0)
            {
                return favoriteSeries;
            }

            foreach (FavoriteSanitarySeries seriesInfo in favs)
            {
                // Only Drametro and Sani brands are checked; a series of any other database type
                // is added without a check.
                if (seriesInfo.Brand.DatabaseType == SanitaryDatabaseTypes.Drametro)
                {
                    if (!DrametroDBManager.Instance.ContainsDB(seriesInfo.Brand.BrandID))
                    {
                        continue;
                    }
                }
                else if (seriesInfo.Brand.DatabaseType == SanitaryDatabaseTypes.Sani)
                {
                    if (!SaniDBManager.Instance.ContainsDB(seriesInfo.Brand.BrandID))
                    {
                        continue;
                    }
                }
                favoriteSeries.Add(new FavoriteSanitaryDatabaseSeries(seriesInfo));
            }
            return favoriteSeries;
        }

        /// <summary>
        /// Looks the favorite up live in its brand's database by object ID, and returns null when
        /// the database, the object or the database type is unknown.
        /// </summary>
        public static ISanitary GetSantaryObject(FavoriteSanitaryObject favoriteObject)
        {
            if (favoriteObject.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                IDrametroDB drametro = DrametroDBManager.Instance[favoriteObject.Brand.BrandID];
                if (drametro == null)
                {
                    return null;
                }
                // Tries the ARMap first and falls back to the ASMap when the first lookup yields
                // null.
                SceneObject drametroObject = drametro.ARMap[favoriteObject.ObjectID] ?? drametro.ASMap[favoriteObject.ObjectID];
                if (drametroObject == null)
                {
                    return null;
                }
                return new DrametroObjectData(drametroObject.CreateDrametroObject(), true);
            }
            else if (favoriteObject.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                SaniManufacturerDBManager sani = SaniDBManager.Instance.GetManufacturerDBManager(favoriteObject.Brand.BrandID);
                if (sani == null)
                {
                    return null;
                }
                // uint.Parse throws for an ID that is not an unsigned integer instead of returning
                // null.
                uint ojbId = uint.Parse(favoriteObject.ObjectID);
                SaniObject saniObjec = sani.GetSaniObject(ojbId);
                if (saniObjec == null)
                {
                    return null;
                }
                return new SaniObjectData(saniObjec);
            }
            return null;
        }

        /// <summary>
        /// Same steps as the other listing methods, restricted to favorites of the given brand.
        /// </summary>
        internal static List<IDatabaseObject> GetFavoriteSanitaryObjectsForBrand(FavoriteSanitaryDatabaseBrand brand)
        {
            bool updateObjects = false;
            List<FavoriteSanitaryObject> favs = Get.OperationManager.Execute("List<FavoriteSanitaryObject> ElneNo::GetFavoriteSanitaryObjectsForBrand(FavoriteSanitaryBrand)", brand.FavoriteBrand) as List<FavoriteSanitaryObject>;

            if (favs == null || favs.Count == 0)
            {
                return new List<IDatabaseObject>();
            }

            List<IDatabaseObject> databaseObjects = new List<IDatabaseObject>();
            foreach (FavoriteSanitaryObject objInfo in favs)
            {
                if (string.IsNullOrEmpty(objInfo.ThumbnailFileName) || !File.Exists(objInfo.ThumbnailFileName))
                {
                    ISanitary sanitaryObject = GetSantaryObject(objInfo);
                    if (sanitaryObject != null)
                    {
                        databaseObjects.Add(new SanitaryDatabaseObject(sanitaryObject));
                        Get.OperationManager.Execute("void ElneNo::UpdateFavoriteSanitaryObject(ISanitary)", sanitaryObject);
                        updateObjects = true;
                    }
                }
                else
                {
                    databaseObjects.Add(new FavoriteSanitaryDatabaseObject(objInfo));
                }
            }

            if (updateObjects)
            {
                Get.OperationManager.Execute("void ElneNo::SaveFavorites()");
            }
            return databaseObjects;
        }
    }
}
