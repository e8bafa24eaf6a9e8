/*
 * Presents one wall tile board under a caller-chosen name, which fills ID, order number, name and
 * description. There is no thumbnail file name, so an image can be attached later through
 * Thumbnail. Brand name, series name and series are never assigned, so they stay null, and the
 * tooltip is always empty.
 */
using System.Drawing;
using Priteza.Datamodel.Tiling.Boards;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class WallTileBoardDatabaseObject : IDatabaseObject
	{
		private IDatabaseSeries m_series = null;

		public WallTileBoardDatabaseObject(WallTileBoard tileBoard, string name)
		{
			this.TileBoard = tileBoard;
			this.Name = name;
			this.OrderNumber = name;
			this.ID = name;
			this.Description = name;
		}

		public WallTileBoard TileBoard { get; private set; }
		public string ID { get; private set; }

		public string OrderNumber { get; private set; }

		public string BrandName { get; private set; }

		public string SeriesName { get; private set; }

		public string Name { get; private set; }
		
		public string Description { get; private set; }

		public string ThumbnailFileName { get { return string.Empty; } }

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.WallTileBoards; } }

		public IDatabaseSeries Series { get { return m_series; } }

        public void SetName(string name)
        {
            return;
        }

		public Image Thumbnail { get; set; }

		public string GetToolTipText()
		{
			return string.Empty;
		}
	}
}
