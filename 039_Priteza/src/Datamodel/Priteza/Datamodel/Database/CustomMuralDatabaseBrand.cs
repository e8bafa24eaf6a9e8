/*
 * A folder-based brand for custom murals whose name doubles as its ID; the path and name are fixed
 * once constructed.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class CustomMuralDatabaseBrand : IDatabaseBrand
    {
        public CustomMuralDatabaseBrand(string path, string name)
        {
            PathToFolder = path;
            Name = name;
            ID = name;
        }

        public string PathToFolder { get; private set; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.CustomMurals;
            }
        }

        public string Name { get; private set; }
        public string ID { get; private set; }
    }
}
