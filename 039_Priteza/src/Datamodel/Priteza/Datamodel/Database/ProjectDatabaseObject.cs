/*
 * Describes a project file as an IDatabaseObject. The name serves as ID, order number and
 * description, and the brand label is the directory of the file path. The object cannot be
 * renamed.
 */
using System.Drawing;
using System.IO;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ProjectDatabaseObject : IDatabaseObject
    {
        public ProjectDatabaseObject(string name, string path, string thumbnailFileName)
        {
            ID = name;
            Name = name;
            FilePath = path;
            ThumbnailFileName = thumbnailFileName;
        }

        #region IDatabaseObjects
        public string ID { get; }

        public string OrderNumber => Name;

        /// <summary>
        /// Derived from FilePath on each read, e.g. a file path of "dir/sub/a.vpr" gives "dir/sub".
        /// </summary>
        public string BrandName => Path.GetDirectoryName(FilePath);

        /// <summary>
        /// SeriesName, Series and Image have no setter or initializer, so they always read null.
        /// </summary>
        public string SeriesName { get; }

        public string Name { get; }
        public void SetName(string name)
        {
        }

        public string Description => Name;

        public string ThumbnailFileName { get; }

        public string FilePath { get; }
        public DatabaseTypes DatabaseType => DatabaseTypes.Project;
        public IDatabaseSeries Series { get; }
        public Image Image { get; }
        public string GetToolTipText() => string.Empty;
        #endregion
    }
}
