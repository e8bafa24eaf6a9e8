using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class TileCustomPatternDatabaseSeries : IDatabaseSeries
    {
        public TileCustomPatternDatabaseSeries(string path, string name)
        {
            PathToFolder = path;
            Name = name;
            // The ID is the name itself, so series with equal names share an ID.
            ID = name;
        }

        public DatabaseTypes DatabaseType => DatabaseTypes.CustomTilePattern;


        /// <summary>
        /// Der Speicherort auf Platte
        /// </summary>
        public string PathToFolder { get; }

        public string ID { get; }

        public string Name { get; }
    }
}
