/*
 * Describes a symbol library series backed by a folder on disk, given its path and name. The name
 * doubles as the ID, so two series with the same name share an ID whatever their folders.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class OutputSymbolsDatabaseSeries: IDatabaseSeries
    {
        public OutputSymbolsDatabaseSeries(string path, string name)
        {
            PathToFolder = path;
            Name = name;
            ID = name;
        }

        public DatabaseTypes DatabaseType { get { return DatabaseTypes.SymbolLibrary; } }

        public string PathToFolder { get; }

        public string ID { get; }

        public string Name { get; }
    }
}
