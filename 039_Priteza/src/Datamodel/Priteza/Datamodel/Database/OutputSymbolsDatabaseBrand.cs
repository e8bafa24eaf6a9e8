/*
 * Describes a symbol library folder as a brand, storing its folder path together with a fixed ID
 * and name.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class OutputSymbolsDatabaseBrand : IDatabaseBrand
    {
        public OutputSymbolsDatabaseBrand(string path, string id, string name)
        {
            PathToFolder = path;
            Name = name;
            ID = id;
        }

        public string PathToFolder { get; private set; }
        public DatabaseTypes DatabaseType => DatabaseTypes.SymbolLibrary;
        public string Name { get; private set; }
        public string ID { get; private set; }
    }
}
