/*
 * Presents an ISanitaryDatabase as a brand in the AccessorySets category; it differs from
 * AccessoryDatabaseBrand only in the DatabaseType it reports. AccessorySetsDatabaseFilters accepts
 * a brand only when it is of exactly this type.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class AccessorySetDatabaseBrand : IDatabaseBrand
    {
        public AccessorySetDatabaseBrand(ISanitaryDatabase database)
        {
            Database = database;
        }

        #region IDatabaseBrand - Methods

        public ISanitaryDatabase Database { get; }

        #endregion IDatabaseBrand - Methods

        #region IDatabaseBrand - IDBCommonProperties

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.AccessorySets;
            }
        }

        public string Name
        {
            get { return Database.BrandName; }
        }

        public string ID
        {
            get { return Database.BrandID; }
        }

        #endregion IDBCommonProperties
    }
}
