/*
 * Presents an ISanitaryDatabase as a brand in the ArmatureSets category, differing from
 * ArmatureDatabaseBrand only in the reported DatabaseType. ArmatureSetsDatabaseFilters accepts a
 * brand only when it is of exactly this type.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ArmatureSetDatabaseBrand : IDatabaseBrand
    {
        public ArmatureSetDatabaseBrand(ISanitaryDatabase database)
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
                return DatabaseTypes.ArmatureSets;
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
