/*
 * Specialises ObjectSetsDatabaseFilters for accessory sets by translating the interface-typed
 * brand, series and selection to and from the members Database, Series and SelectedObjectSet.
 * Setters unwrap only the AccessorySet-specific wrapper types and store the raw database or
 * series. Getters build new wrappers from the stored values.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Sanitary.Sets;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class AccessorySetsDatabaseFilters : ObjectSetsDatabaseFilters
    {
        public override DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.AccessorySets;
            }
        }

        public override IDatabaseBrand DatabaseBrand
        {
            set
            {
                // Any other value, including null or an AccessoryDatabaseBrand, clears Database.
                AccessorySetDatabaseBrand accessorySetDatabaseBrand = value as AccessorySetDatabaseBrand;

                if (accessorySetDatabaseBrand != null)
                    Database = accessorySetDatabaseBrand.Database;
                else
                    Database = null;
            }
            // A new wrapper is returned on every call, or null when no Database is set.
            get
            {
                if (Database == null)
                    return null;

                return new AccessorySetDatabaseBrand(Database);
            }
        }

        public override IDatabaseSeries DatabaseSeries
        {
            set
            {
                AccessorySetDatabaseSeries series = value as AccessorySetDatabaseSeries;

                Series = series?.Series;
            }
            get
            {
                // Each read builds a new series wrapper, so two reads never return the same
                // instance.
                if (Series == null)
                    return null;

                AccessorySetDatabaseSeries series = new AccessorySetDatabaseSeries(Series);
                return series;
            }
        }

        public override List<IDatabaseObject> SelectedObjects
        {
            get
            {
                AccessorySet accessorySet = SelectedObjectSet as AccessorySet;

                // Returns null rather than an empty list when nothing is selected or the selection
                // is another set type. Otherwise the single entry has an empty tooltip, because it
                // is not created as a favourite.
                if (accessorySet == null)
                    return null;

                return new List<IDatabaseObject>()
                {
                    new AccessorySetDatabaseObject(accessorySet)
                };
            }
        }
    }
}
