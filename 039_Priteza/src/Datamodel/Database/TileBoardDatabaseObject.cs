using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    /// <summary>
    /// Ein Eintag für die Fliesen aus der Datenbank
    /// </summary>
    public class TileBoardDatabaseObject : IDatabaseObject
    {
        public TileBoardDatabaseObject(string path, string name, string thumbnailFileName)
        {
            // ID, name, description and order number are all the same name, so two entries with
            // equal names cannot be told apart by ID.
            ID = name;
            Path = path;
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = thumbnailFileName;
        }

        /// <summary>
        /// Der Speicherort auf Platte
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Typ der Datenbank
        /// </summary>
        public DatabaseTypes DatabaseType => DatabaseTypes.TileBoards;

        public IDatabaseSeries Series { get; set; } = null;

        public string ID { get; }

        public string OrderNumber { get; }


        /// <summary>
        /// Der übergeordnete Name der Marke die für diese Datenbank ist.
        /// </summary>
        public string BrandName { get; set; }


        /// <summary>
        /// Selber parameter wie den der Brand, also die Serie ergibt sich so wie die Marke ergibt.
        /// </summary>
        public string SeriesName { get; set; }

        public string Name { get; }
        /// <summary>
        /// The name is fixed at construction; this method leaves it unchanged.
        /// </summary>
        public void SetName(string name)
        {
        }

        public string Description { get; }

        /// <summary>
        /// Dateinamen für das Vorschaubild
        /// </summary>
        public string ThumbnailFileName { get; }



        /// <summary>
        /// Hier stehen Tipps drinne die nur relevant sind wenn man den Fliesentyp kauft
        /// Also Tipps wie man es verlegen soll und so
        /// </summary>
        /// <returns></returns>
        public string GetToolTipText()
        {
            // No tips are returned, so callers always get an empty string.
            return string.Empty;
        }
    }
}
