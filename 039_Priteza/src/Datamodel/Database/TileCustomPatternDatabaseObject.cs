/*
 * Describes one custom tile pattern entry on disk by path, name and thumbnail file name, tagged
 * with the CustomTilePattern database type; brand, series name and series are left for the caller
 * to fill in.
 */
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class TileCustomPatternDatabaseObject : IDatabaseObject
    {
        public TileCustomPatternDatabaseObject(string path, string name, string thumbnailFileName)
        {
            // ID, Name, Description and OrderNumber all take the same name value, so an entry is
            // identified only by its name.
            ID = name;
            Path = path;
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = thumbnailFileName;
        }


        public DatabaseTypes DatabaseType => DatabaseTypes.CustomTilePattern;

        /// <summary>
        /// Der Speicherort auf Platte
        /// </summary>
        public string Path { get; }

        public string ID { get; }

        public string OrderNumber { get; }

        public string BrandName { get; set; }


        public string SeriesName { get; set; }

        public string Name { get; }
        public void SetName(string name)
        {
        }

        public string Description { get; }

        public string ThumbnailFileName { get; }

        public IDatabaseSeries Series { get; set; } = null;


        /// <summary>
        /// Always returns an empty string, so these entries supply no tooltip text.
        /// </summary>
        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
