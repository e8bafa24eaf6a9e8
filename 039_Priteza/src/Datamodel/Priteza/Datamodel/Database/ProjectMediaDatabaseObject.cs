/*
 * Describes a project media item by name, thumbnail and media file path. The name also serves as
 * ID, order number and description, and the object cannot be renamed.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ProjectMediaDatabaseObject : IDatabaseObject
    {
        public ProjectMediaDatabaseObject(string name, string еhumbnailFileName, string mediaFilePath)
        {
            ID = name;
            Name = name;
            ThumbnailFileName = еhumbnailFileName;
            MediaFilePath = mediaFilePath;
        }

        #region IDatabaseObjects
        public string ID { get; }

        public string OrderNumber => Name;

        /// <summary>
        /// BrandName and SeriesName are never assigned, so they read null; Series is null as well.
        /// </summary>
        public string BrandName { get; }

        public string SeriesName { get; }

        public string Name { get; }
        /// <summary>
        /// Does nothing; Name is getter-only and stays as given to the constructor.
        /// </summary>
        public void SetName(string name)
        {
        }

        public string Description => Name;

        public string ThumbnailFileName { get; }

        public string MediaFilePath { get; }

        public DatabaseTypes DatabaseType => DatabaseTypes.ProjectMedia;
        public IDatabaseSeries Series => null;
        public string GetToolTipText() => string.Empty;
        #endregion
    }
}
