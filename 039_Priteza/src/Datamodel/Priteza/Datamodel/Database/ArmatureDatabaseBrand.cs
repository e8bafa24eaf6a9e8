/*
 * Presents an ISanitaryDatabase as an Armature-type brand; the brand ID and name are read from the
 * wrapped database each time rather than stored.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ArmatureDatabaseBrand : IDatabaseBrand
    {
        public ArmatureDatabaseBrand(ISanitaryDatabase database)
        {
            // The database is stored as given, so a null only throws later, when ID or Name is
            // read.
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
                return DatabaseTypes.Armature;
            }
        }

        public string ID
        {
            get { return Database.BrandID; }
        }

        public string Name
        {
            get { return Database.BrandName; }
        }

        #endregion IDBCommonProperties
    }
}
