/*
 * Identifies a brand within the kitchen templates database by an ID and a display name, both fixed
 * at construction; its database type is always KitchenTemplates.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class KitchenTemplatesDatabaseBrand : IDatabaseBrand
    {
        public KitchenTemplatesDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType { get { return DatabaseTypes.KitchenTemplates; } }

        public string Name { get; }

        public string ID { get; }
    }
}
