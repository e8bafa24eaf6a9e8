/*
 * Identifies a brand within the shower drain groups database by an ID and a name, both fixed at
 * construction; its database type is always ShowerDrainGroups.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class ShowerDrainGroupDatabaseBrand : IDatabaseBrand
    {
        public ShowerDrainGroupDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType { get { return DatabaseTypes.ShowerDrainGroups; } }

        public string Name { get; }

        public string ID { get; }
    }
}
