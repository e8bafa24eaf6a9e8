/*
 * Specialises ObjectSetsDatabaseFilters for armature sets, mapping the interface-typed brand,
 * series and selection to and from the members Database, Series and SelectedObjectSet. Setters
 * accept only the ArmatureSet-specific wrappers and keep the raw database or series. Getters wrap
 * the stored values anew on each read.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Sanitary.Sets;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ArmatureSetsDatabaseFilters : ObjectSetsDatabaseFilters
    {
        public override DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.ArmatureSets;
            }
        }

        public override IDatabaseBrand DatabaseBrand
        {
            set
            {
                // A value of any other type, including null or an ArmatureDatabaseBrand, sets
                // Database to null.
                ArmatureSetDatabaseBrand armatureSetDatabaseBrand = value as ArmatureSetDatabaseBrand;

                if (armatureSetDatabaseBrand != null)
                    Database = armatureSetDatabaseBrand.Database;
                else
                    Database = null;
            }
            // Returns a new wrapper, or null when no Database is set.
            get
            {
                if (Database == null)
                    return null;

                return new ArmatureSetDatabaseBrand(Database);
            }
        }

        public override IDatabaseSeries DatabaseSeries
        {
            set
            {
                ArmatureSetDatabaseSeries series = value as ArmatureSetDatabaseSeries;

                Series = series?.Series;
            }
            get
            {
                // A new series wrapper is built on every read, so repeated reads give different
                // instances.
                if (Series == null)
                    return null;

                ArmatureSetDatabaseSeries series = new ArmatureSetDatabaseSeries(Series);
                return series;
            }
        }

        public override List<IDatabaseObject> SelectedObjects
        {
            get
            {
                ArmatureSet armatureSet = SelectedObjectSet as ArmatureSet;

                // The result is null, not an empty list, when no ArmatureSet is selected.
                // Otherwise the list holds one non-favourite entry, whose tooltip is therefore
                // empty.
                if (armatureSet == null)
                    return null;

                return new List<IDatabaseObject>()
                {
                    new ArmatureSetDatabaseObject(armatureSet)
                };
            }
        }
    }
}
