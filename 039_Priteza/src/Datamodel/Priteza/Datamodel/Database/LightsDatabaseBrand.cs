/*
 * Presents an ISanitaryDatabase as a brand of the Lights type, reading its name and ID from the
 * database on each access; the Lights filters and series wrappers create these and read Database
 * back out.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class LightsDatabaseBrand : IDatabaseBrand
    {
        public LightsDatabaseBrand(ISanitaryDatabase database)
        {
            this.Database = database;
        }

        public ISanitaryDatabase Database { get; private set; }

        public DatabaseTypes DatabaseType => DatabaseTypes.Lights;
        public string Name => this.Database.BrandName;
        public string ID => this.Database.BrandID;
    }
}
