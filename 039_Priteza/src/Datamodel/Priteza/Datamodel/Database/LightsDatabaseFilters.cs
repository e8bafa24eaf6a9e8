/*
 * Holds the current Lights search filter: the selected database, series, object type, subcategory,
 * size ranges, search text and selected objects. The generic brand and series properties translate
 * between the Lights wrapper classes and the raw sanitary database and series stored here. Each
 * read of DatabaseBrand, DatabaseSeries or SelectedObjects builds new wrapper objects, so callers
 * should not rely on getting the same instance back.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class LightsDatabaseFilters : IDatabaseFilters
    {

        #region IDFilters
        public DatabaseTypes DatabaseType => DatabaseTypes.Lights;
        /// <summary>
        /// Built from the enum name, e.g. DatabaseTypes.Lights gives "Lights_Filters".
        /// </summary>
        public string ID => DatabaseType + "_Filters";
        public string Name { get; set; }
        public ISanitaryDatabase Database { get; set; }
        public ISanitarySeries Series { get; set; }

        public SanitaryObjectType ObjectType { get; set; }

        public SanitarySubCategory SubCategory { get; set; }

        public SanitaryObjectSizeRange WidthRange { get; set; }

        public SanitaryObjectSizeRange ThicknessRange { get; set; }

        public SanitaryObjectSizeRange HeightRange { get; set; }

        public string SearchText { get; set; }
        public IList<ISanitary> SelectedSanitaryObjects { get; set; }

        public IDatabaseBrand DatabaseBrand
        {
            // Returns a new wrapper, or null when no database is selected.
            get => Database == null ? null : new LightsDatabaseBrand(Database);
            set
            {
                // Only a LightsDatabaseBrand can select a database; null or a brand of any other
                // type clears it.
                if (value is LightsDatabaseBrand brand)
                {
                    Database = brand.Database;
                }
                else
                {
                    Database = null;
                }
            }
        }
        public IDatabaseSeries DatabaseSeries
        {
            get
            {
                // With no series selected there is nothing to wrap, so the generic series is null
                // as well.
                if (Series == null)
                {
                    return null;
                }

                return new LightsDatabaseSeries(Series);
            }
            set
            {
                // Only a LightsDatabaseSeries can select a series; null or any other series type
                // clears the selection.
                if (value is LightsDatabaseSeries series)
                {
                    Series = series.Series;
                }
                else
                {
                    Series = null;
                }
            }
        }
        #endregion

        #region ISanitary project
        public List<IDatabaseObject> SelectedObjects
        {
            get
            {
                // Null means no selection was made, unlike an empty list, which means an empty
                // selection.
                if (SelectedSanitaryObjects == null)
                {
                    return null;
                }

                var objects = new List<IDatabaseObject>();
                foreach (var sanitary in SelectedSanitaryObjects)
                {
                    // Each selected item is wrapped afresh, so the returned list is a new snapshot
                    // with new wrapper objects on every read.
                    objects.Add(new LightsDatabaseObject(sanitary));
                }

                return objects;
            }
        }
        #endregion
    }
}
