/*
 * Identifies a brand within the sanitary layout templates database by an ID and a display name,
 * both set once at construction; the database type it reports is always SanitaryLayoutTemplates.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class SaniLayoutTemplatesDatabaseBrand : IDatabaseBrand
    {
        public SaniLayoutTemplatesDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType { get { return DatabaseTypes.SanitaryLayoutTemplates; } }

        public string Name { get; }

        public string ID { get; }
    }
}
