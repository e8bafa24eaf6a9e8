/*
 * Describes one custom mural entry backed by a file path and a thumbnail. The name supplied at
 * construction is also used as the ID, the description and the order number.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class CustomMuralDatabaseObject : IDatabaseObject
    {
        public CustomMuralDatabaseObject(string path, string name, string thumbnailFileName)
        {
            // Because the ID is just the name, murals with the same name in different folders
            // share an ID and differ only by Path.
            ID = name;
            Path = path;
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = thumbnailFileName;
        }

        public string Path { get; private set; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.CustomMurals;
            }
        }

        public IDatabaseSeries Series { get; private set; }

        #region IDatabaseObject - IDBCommonProperties

        public string ID { get; private set; }

        #endregion IDBCommonProperties

        #region IDatabaseObject - Methods

        public string OrderNumber { get; private set; }
        public string BrandName { get; private set; }
        public string SeriesName { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Renaming updates name, description and order number together, but ID keeps the original
        /// name: renaming "A" to "B" leaves ID "A".
        /// </summary>
        public void SetName(string name)
        {
            Name = name;
            Description = name;
            OrderNumber = name;
        }
        public string Description { get; private set; }
        public string ThumbnailFileName { get; private set; }

        #endregion IDatabaseObject
        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
