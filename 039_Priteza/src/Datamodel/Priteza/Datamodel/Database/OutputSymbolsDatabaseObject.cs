/*
 * Describes one symbol library entry with a file path and thumbnail. Its ID, name, description and
 * order number all start as the given name. SetName updates name, description and order number but
 * not ID, Path or thumbnail.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class OutputSymbolsDatabaseObject : IDatabaseObject
    {
        public OutputSymbolsDatabaseObject(string path, string id, string name, string thumbnailFileName)
        {
            // ID is taken from name, not from the id argument.
            ID = name;
            Path = path;
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = thumbnailFileName;
        }

        public string Path { get; private set; }

        #region IDatabaseObjects
        public string ID { get; private set; }

        public string OrderNumber { get; private set; }

        /// <summary>
        /// BrandName, SeriesName and Series are not assigned in this class, so they read null.
        /// </summary>
        public string BrandName { get; private set; }

        public string SeriesName { get; private set; }

        public string Name { get; private set; }
        /// <summary>
        /// Renaming leaves ID at the constructor's name.
        /// </summary>
        public void SetName(string name)
        {
            Name = name;
            Description = name;
            OrderNumber = name;
        }

        public string Description { get; private set; }

        public string ThumbnailFileName { get; private set; }

        public DatabaseTypes DatabaseType => DatabaseTypes.SymbolLibrary;
        public IDatabaseSeries Series { get; private set; }

        public string GetToolTipText() => string.Empty;
        #endregion

    }
}
