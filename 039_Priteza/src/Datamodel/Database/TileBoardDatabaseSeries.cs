/*
 * Describes one tile board series as a folder path and a name, always tagged with the TileBoards
 * database type.
 */
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class TileBoardDatabaseSeries : IDatabaseSeries
    {
        public TileBoardDatabaseSeries(string path, string name)
        {
            PathToFolder = path;
            Name = name;
            // The ID is the name itself, so two series with the same name also share an ID.
            ID = name;
        }

        public DatabaseTypes DatabaseType => DatabaseTypes.TileBoards;


        /// <summary>
        /// Der Speicherort auf Platte
        /// </summary>
        public string PathToFolder { get; private set; }

        public string Name { get; private set; }
        public string ID { get; private set; }
    }
}
