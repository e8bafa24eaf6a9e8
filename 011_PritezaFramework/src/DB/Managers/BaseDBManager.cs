using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
    /// <summary>
    /// Common base for the catalogue managers; each subclass sets DatabaseInfo and answers the
    /// brand, series and object queries.
    /// </summary>
    public abstract class BaseDBManager
    {
        /// <summary>
        /// Called whenever the UI language changes, so a subclass can refresh its localized display
        /// name.
        /// </summary>
        protected abstract void ChangeLanguage();

        public DatabaseInfo DatabaseInfo { get; protected set; }

        /// <summary>
        /// Returns the list of brands of this database.
        /// </summary>
        public abstract List<IDatabaseBrand> GetBrands();

        /// <summary>
        /// Returns a database brand.
        /// </summary>
        /// <param name="barndID">The id of the brand to return.</param>
        public abstract IDatabaseBrand GetBrand(string barndID);

        /// <summary>
        /// Returns the series of a brand.
        /// </summary>
        /// <param name="dbBrand">The brand to fetch series.</param>
        public abstract List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand);

        /// <summary>
        /// Returns a series of a brand.
        /// </summary>
        /// <param name="dbBrand">The brand to fetch its series.</param>
        /// <param name="seriesID">The id of the series.</param>
        public abstract IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID);

        /// <summary>
        /// Returns database object of a brand.
        /// </summary>
        /// <param name="databaseBrand">The brand to fetch database object.</param>
        public abstract List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand);

        /// <summary>
        /// Returns the database objects of one series.
        /// </summary>
        public abstract List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries);

        /// <summary>
        /// Returns the database objects matching the given filters.
        /// </summary>
        public abstract List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters);

        /// <summary>
        /// Clears all cached objects.
        /// </summary>
        public virtual void ClearCachedObjects() { }

        /// <summary>
        /// Subscribes to language changes while constructing; if no UI manager exists yet, the
        /// instance never receives ChangeLanguage calls.
        /// </summary>
        protected BaseDBManager()
        {
            // The event handler keeps this manager alive for as long as the UI manager lives.
            var uiManager = Get.UIManager;
            if (uiManager != null)
                uiManager.ChangeLanguageEvent += ChangeLanguage;
        }
    }
}
