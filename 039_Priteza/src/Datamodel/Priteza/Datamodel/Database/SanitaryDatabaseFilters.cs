/*
 * Holds the current sanitary or kitchen search filter: database, series, categories, size ranges,
 * search text, IDM filter, favourites and selected objects. The mutable database type decides
 * whether the generic brand, series and object properties produce kitchen or sanitary wrappers.
 * Setting brand or series accepts either wrapper kind and stores the underlying database or
 * series. Equality compares the filter criteria but not the name or the selected objects.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class SanitaryDatabaseFilters : IDatabaseFilters
    {
        /// <summary>
        /// Starts as Sanitary; only SetDBType changes it.
        /// </summary>
        private DatabaseTypes m_databaseType = DatabaseTypes.Sanitary;

        #region IDFilters
        public DatabaseTypes DatabaseType => m_databaseType;

        /// <summary>
        /// Call this before reading DatabaseBrand, DatabaseSeries or SelectedObjects, because those
        /// choose kitchen or sanitary wrappers from the type. Changing the type also changes ID.
        /// </summary>
        public void SetDBType(DatabaseTypes type)
        {
            m_databaseType = type;
        }

        /// <summary>
        /// Follows the current type, e.g. after SetDBType(DatabaseTypes.Kitchen) it gives
        /// "Kitchen_Filters".
        /// </summary>
        public string ID => DatabaseType + "_Filters";
        public string Name { get; set; }
        public ISanitaryDatabase Database { get; set; }
        public ISanitarySeries Series { get; set; }

        public SanitaryObjectType ObjectType { get; set; }

        public SanitarySubCategory SubCategory { get; set; }

        public SanitaryCategory Category { get; set; }

        public SanitaryObjectSizeRange WidthRange { get; set; }

        public SanitaryObjectSizeRange ThicknessRange { get; set; }

        public SanitaryObjectSizeRange HeightRange { get; set; }

        public string SearchText { get; set; }
        public IList<ISanitary> SelectedSanitaryObjects { get; set; }

        public IDMCombinationObjectFilter IDMObjectFilter { get; set; }

        public IDatabaseBrand FavoriteBrand { get; set; }
        public IDatabaseSeries FavoriteSeries { get; set; }
        
        public IDatabaseBrand DatabaseBrand
        {
            // Always returns a new wrapper, even when Database is null. The Kitchen type gives a
            // kitchen brand, and every other type gives a sanitary brand.
            get => DatabaseType == DatabaseTypes.Kitchen ? new KitchenDatabaseBrand(Database) : new SanitaryDatabaseBrand(Database) as IDatabaseBrand;
            set
            {
                // Either wrapper kind hands over its database regardless of the current
                // DatabaseType; any other value, including null, clears it.
                if (value is SanitaryDatabaseBrand brand)
                {
                    Database = brand.Database;
                }
                else if (value is KitchenDatabaseBrand kitchenBrand)
                {
                    Database = kitchenBrand.Database;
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
                // Returns null only when no series is set. Otherwise it builds a new kitchen or
                // sanitary series wrapper from the current type.
                return Series == null ? null : (DatabaseType == DatabaseTypes.Kitchen ? new KitchenDatabaseSeries(Series) : new SanitaryDatabaseSeries(Series) as IDatabaseSeries);
            }
            set
            {
                // Both sanitary and kitchen series hand over their series. Any other value
                // clears the filter.
                if (value is KitchenDatabaseSeries kitchenSeries)
                {
                    Series = kitchenSeries.Series;
                }
                else if (value is SanitaryDatabaseSeries sanitarySeries)
                {
                    Series = sanitarySeries.Series;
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
                    // The type is checked for every item, so all items in one call get the same
                    // wrapper kind.
                    if (DatabaseType == DatabaseTypes.Kitchen)
                    {
                        objects.Add(new KitchenDatabaseObject(sanitary, false));
                    }
                    else
                    {
                        objects.Add(new SanitaryDatabaseObject(sanitary));
                    }
                }

                return objects;
            }
        }
        #endregion

        /// <summary>
        /// Name and SelectedSanitaryObjects are left out of the comparison. Two filters that differ
        /// only in name or selection are therefore equal. Strings compare by value, and the other
        /// members use their == operators. A filter of a different type or null is never equal.
        /// </summary>
        public override bool Equals(object obj) => ((obj is SanitaryDatabaseFilters a) 
            && ID == a.ID 
            && Database == a.Database 
            && Series == a.Series
            && SearchText == a.SearchText 
            && ObjectType == a.ObjectType 
            && SubCategory == a.SubCategory 
            && Category == a.Category
            && WidthRange == a.WidthRange 
            && ThicknessRange == a.ThicknessRange
            && FavoriteBrand == a.FavoriteBrand
            && FavoriteSeries == a.FavoriteSeries 
            && HeightRange == a.HeightRange
            && IDMObjectFilter == a.IDMObjectFilter);
    }
}
