/*
 * Presents an ISanitaryDatabase as an Accessory-type brand, reading the brand name and ID from the
 * wrapped database on each access instead of copying them.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class AccessoryDatabaseBrand : IDatabaseBrand
    {
        public AccessoryDatabaseBrand(ISanitaryDatabase database)
        {
            // The database is kept as given, so a null here only throws once Name or ID is read.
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
                return DatabaseTypes.Accessory;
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
