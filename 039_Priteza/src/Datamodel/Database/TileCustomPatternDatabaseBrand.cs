/*
 * Describes one custom tile pattern brand as a folder path and a name, tagged with the
 * CustomTilePattern database type.
 */
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class TileCustomPatternDatabaseBrand : IDatabaseBrand
    {
        public TileCustomPatternDatabaseBrand(string path, string name)
        {
            PathToFolder = path;
            Name = name;
            // The ID is the name itself, so brands with equal names share an ID.
            ID = name;
        }

        /// <summary>
        /// Der Ordner wo die marke drinliegt
        /// </summary>
        public string PathToFolder { get; }

        public DatabaseTypes DatabaseType => DatabaseTypes.CustomTilePattern;

        public string ID { get; }

        public string Name { get; }
    }
}
