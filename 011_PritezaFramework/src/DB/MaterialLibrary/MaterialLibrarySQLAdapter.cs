/*
 * Runs the material library adapter over a SqlConnection and keeps per-language data in memory.
 * CreateConnection only stores the connection and language and loads nothing. SetLanguage switches
 * CurrentLanguage and then either restores DBInfo and both translation dictionaries from the cache
 * or loads them and stores them under the language key.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using Priteza.Datamodel.Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Utils;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
namespace Priteza.Framework.DB.MaterialLibrary
{
    public class MaterialLibrarySQLAdapter : MaterialLibraryMSAccessAdapter
    {
        /// <summary>
        /// Keyed by language string; an entry is added once and never replaced, so later database
        /// changes are not seen for a language already loaded.
        /// </summary>
        Dictionary<string, LanguageSpecificCacheEntry> LanguageSpecificCache = new Dictionary<string, LanguageSpecificCacheEntry>();
        public MaterialLibrarySQLAdapter()
            : base()
        {
            useDataSecurityInfo = "'True'";
        }
        public override void CloseConnection()
        {
        }
        public void CreateConnection(string path, string currentLanguage)
        {
            this.oleDbConnection = new SqlConnection(path);
            this.CurrentLanguage = currentLanguage;
        }
        public void SetLanguage(string newLanguage)
        {
            CurrentLanguage = newLanguage;
            LoadLanguageSpecificCache();
        }
        private void LoadLanguageSpecificCache()
        {
            if (LanguageSpecificCache.ContainsKey(this.CurrentLanguage))
            {
                // The three fields now point at the cached objects themselves, so changes made
                // through them also change the cached entry.
                var ne = LanguageSpecificCache[CurrentLanguage];
                this.DBInfo = ne.DBInfo;
                this.loadedMaterialNameTranslations = ne.MaterialNames;
                this.loadedSeriesTranslations = ne.SeriesNames;
            }
            else
            {
                // These three loads run in this order, and the entry below captures the fields
                // they have just set.
                this.LoadStaticTables();
                this.LoadMaterialNameTranslations();
                this.LoadTranslationsOfSeries();
                LanguageSpecificCache.Add(CurrentLanguage, new LanguageSpecificCacheEntry(this.DBInfo, this.loadedMaterialNameTranslations, this.loadedSeriesTranslations));
            }
        }
        /// <summary>
        /// Holds one language's brand info and material and series name translations.
        /// </summary>
        class LanguageSpecificCacheEntry
        {
            public readonly MaterialBrand DBInfo;
            public readonly Dictionary<uint, string> MaterialNames;
            public readonly Dictionary<uint, string> SeriesNames;
            public LanguageSpecificCacheEntry(MaterialBrand dbInfo, Dictionary<uint, string> materialNames, Dictionary<uint, string> seriesNames)
            {
                DBInfo = dbInfo;
                MaterialNames = materialNames;
                SeriesNames = seriesNames;
            }
        }
    }
}
