/*
 * Identifies a brand within the light templates database by an ID and a name, both set once at
 * construction; the database type it reports is fixed.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class LightTemplateDatabaseBrand : IDatabaseBrand
    {
        public LightTemplateDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType { get { return DatabaseTypes.LightTemplates; } }

        public string Name { get; }

        public string ID { get; }
    }
}
