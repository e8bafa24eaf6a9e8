/*
 * Presents an ISanitaryDatabase as a brand of the Sanitary type. Name and ID come from the
 * database on each access and are null when no database is set.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class SanitaryDatabaseBrand : IDatabaseBrand
    {
        public SanitaryDatabaseBrand(ISanitaryDatabase database)
        {
            this.Database = database;
        }

        public ISanitaryDatabase Database { get; private set; }

        public DatabaseTypes DatabaseType => DatabaseTypes.Sanitary;

        /// <summary>
        /// The null-conditional read lets SanitaryDatabaseFilters wrap a null Database without
        /// throwing.
        /// </summary>
        public string Name => this.Database?.BrandName;

        public string ID => this.Database?.BrandID;
    }
}
