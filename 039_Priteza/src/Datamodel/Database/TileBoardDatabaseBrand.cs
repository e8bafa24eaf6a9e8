/*
 * Describes one tile board brand as a folder path and a name, always tagged with the TileBoards
 * database type.
 */
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class TileBoardDatabaseBrand : IDatabaseBrand
    {
        public TileBoardDatabaseBrand(string path, string name)
        {
            PathToFolder = path;
            Name = name;
            // The ID is the name itself, so two brands with the same name also share an ID.
            ID = name;
        }

        /// <summary>
        /// Der Ordner wo die marke drinliegt
        /// </summary>
        public string PathToFolder { get; private set; }

        public DatabaseTypes DatabaseType => DatabaseTypes.TileBoards;

        public string Name { get; private set; }
        public string ID { get; private set; }
    }
}
