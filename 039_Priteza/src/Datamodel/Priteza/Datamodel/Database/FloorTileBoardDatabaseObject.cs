/*
 * Wraps a FloorTileBoard as a FloorTileBoards entry whose single name serves as ID, order number
 * and description. SetName changes nothing, so these keep the construction-time name. A Thumbnail
 * image can be attached after construction, separately from ThumbnailFileName, which is always
 * empty.
 */
using Priteza.Datamodel.Tiling.Boards;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class FloorTileBoardDatabaseObject : IDatabaseObject
    {
        IDatabaseSeries m_series;

        public FloorTileBoardDatabaseObject(FloorTileBoard tileBoard, string name)
        {
            TileBoard = tileBoard;
            Name = name;
            OrderNumber = name;
            // The ID equals the name, so two boards created with the same name cannot be told
            // apart by ID.
            ID = name;
            Description = name;
            ThumbnailFileName = string.Empty;
        }

        #region IDatabaseObject - methods

        public FloorTileBoard TileBoard { get; private set; }

        #endregion IDatabaseObject

        #region IDatabaseObject - IDBCommonProperties

        public string ID { get; private set; }

        #endregion IDBCommonProperties

        #region IDatabaseSearchObject

        public string OrderNumber { get; private set; }
        public string BrandName { get; private set; }
        public string SeriesName { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string ThumbnailFileName { get; }
        #endregion IDatabaseObject
        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.FloorTileBoards;
            }
        }

        public IDatabaseSeries Series
        {
            get
            {
                return m_series;
            }
        }

        public void SetName(string name)
        {
        }

        /// <summary>
        /// The image is held by reference; this class neither creates nor disposes it.
        /// </summary>
        public System.Drawing.Image Thumbnail { get; set; }

        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
