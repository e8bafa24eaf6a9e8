/*
 * Adapts the object-set filter base to sanitary sets. Brand and series are stored as the raw
 * database and series; wrappers are built on each read and unwrapped on each write. The selected
 * object set is exposed as a one-item list when it is a sanitary set.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class SanitarySetsDatabaseFilters : ObjectSetsDatabaseFilters
    {
        public override DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.SanitarySets;
            }
        }

        public override IDatabaseBrand DatabaseBrand
        {
            get
            {
                // Returns a new wrapper on each read, or null when Database is null, so callers
                // should not compare the result by reference.
                if (this.Database == null)
                {
                    return null;
                }

                return new SanitarySetDatabaseBrand(this.Database);
            }
            set
            {
                // Any value that is not a SanitarySetDatabaseBrand, including null or another
                // brand type, clears the database filter.
                SanitarySetDatabaseBrand brand = value as SanitarySetDatabaseBrand;

                this.Database = brand?.Database;
            }
        }

        public override IDatabaseSeries DatabaseSeries
        {
            get
            {
                if (Series == null)
                {
                    return null;
                }

                return new SanitarySetDatabaseSeries(Series);
            }
            set
            {
                // Likewise, any value other than a SanitarySetDatabaseSeries clears the series
                // filter.
                SanitarySetDatabaseSeries series = value as SanitarySetDatabaseSeries;

                Series = series?.Series;
            }
        }

        public override List<IDatabaseObject> SelectedObjects
        {
            get
            {
                SanitarySet sanitarySet = SelectedObjectSet as SanitarySet;

                if (sanitarySet == null)
                {
                    return null;
                }
                else
                {
                    // Built without a series, so the object takes its series from the set's
                    // contents. It is not a favorite, so its tooltip is empty.
                    return new List<IDatabaseObject>() { new SanitarySetDatabaseObject(sanitarySet) };
                }
            }
        }
    }
}
