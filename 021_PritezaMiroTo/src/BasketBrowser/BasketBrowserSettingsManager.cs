/*
 * Keeps one BasketBrowserSettings per database type for the whole program, built once when
 * Instance is first read. Construction walks each database known to CommonDatabaseManager and
 * stores a settings object keyed by its type, with the list item size set to that type's default.
 * MapDBSettings hands out the dictionary itself, so changes made through it are seen by every
 * caller.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.DB;

namespace Priteza.MiroTo.BasketBrowser
{
    /// <summary>
    /// Stores all the specified database settings
    /// </summary>
    public class BasketBrowserSettingsManager
    {
        #region Members
        /// <summary>
        /// Created on the first read of Instance and kept for the rest of the run.
        /// </summary>
        private static BasketBrowserSettingsManager m_instance;
        private readonly Dictionary<DatabaseTypes, BasketBrowserSettings> m_dbMpa = new Dictionary<DatabaseTypes, BasketBrowserSettings>();
        #endregion

        #region Constructors
        /// <summary>
        /// Crates an instance of BasketBrowserSettingsManager
        /// </summary>
        private BasketBrowserSettingsManager()
        {
            LoadSettingsData();
        }
        #endregion

        #region Singleton Pattern
        /// <summary>
        /// Gets the BasketBrowserSettingsManager instance
        /// </summary>
        public static BasketBrowserSettingsManager Instance
        {
            get
            {
                // Loading happens only here, through the constructor, so the map reflects the
                // database list at the moment of first access.
                if (m_instance == null)
                {
                    m_instance = new BasketBrowserSettingsManager();
                }

                return m_instance;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the map from database type to its settings
        /// </summary>
        public Dictionary<DatabaseTypes, BasketBrowserSettings> MapDBSettings
        {
            get
            {
                return m_dbMpa;
            }
        }

        /// <summary>
        /// Loads the settings data from database
        /// </summary>
        private void LoadSettingsData()
        {
            foreach (var dbInfo in CommonDatabaseManager.Instance.Databases)
            {
                var dbSettings = new BasketBrowserSettings(dbInfo);

                // A new settings object has an empty size, so every entry starts with its type's
                // default, e.g. a DPI-scaled 186x186 for the three hydronic types and 100x100
                // otherwise.
                if (dbSettings.ListItemSize.IsEmpty)
                {
                    dbSettings.ListItemSize = BasketBrowserSettings.GetDefaultSizeByDatabaseType(dbInfo.DatabaseType);
                }

                // Dictionary.Add throws on a repeated key, so two databases of the same type would
                // stop the load.
                MapDBSettings.Add(dbInfo.DatabaseType, dbSettings);
            }
        }
        #endregion
    }
}
