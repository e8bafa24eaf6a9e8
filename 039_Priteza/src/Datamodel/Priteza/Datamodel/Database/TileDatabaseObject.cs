/*
 * Presents one tile as a database object of the tile type. The order number serves as name and
 * description, and the image file serves as the thumbnail. The series wrapper is built once at
 * construction and is null when the tile has no series.
 */
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TileDatabaseObject : IDatabaseObject
	{
		private bool m_showToolTip = false;
		private IDatabaseSeries m_series = null;

		public TileDatabaseObject(Tile tile, bool showToolTip = false)
		{
			this.Tile = tile;

			if (tile.Series != null)
			{
				m_series = new TileDatabaseSeries(tile.Series);
			}

			m_showToolTip = showToolTip;
		}

		public Tile Tile { get; private set; }

		public string ID { get { return Tile.TileID.ToString(); } }

		public string OrderNumber { get { return Tile.OrderNumber; } }

        /// <summary>
        /// Uses the brand's full Name, whereas TileDatabaseBrand shows ShortName.
        /// </summary>
        public string BrandName { get { return Tile.Brand.Name; } }

        public string SeriesName { get { return Tile.Series.Name; } }

        public string Name { get { return Tile.OrderNumber; } }

		public void SetName(string name)
		{
			return;
		}

		public string Description { get { return Tile.OrderNumber; } }

        public string ThumbnailFileName { get { return Tile.ImageFileName; } }

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.Tile; } }

		public IDatabaseSeries Series { get { return m_series; } }

		public string GetToolTipText()
		{
			// The tooltip is "brand/series". It reads SeriesName, so it is only built when the
			// tile has a series.
			if (m_showToolTip && Tile.Series != null)
			{
				// Example: brand "X" and series "Y" give "X/Y".
				return this.BrandName + "/" + this.SeriesName;
			}

			return string.Empty;
		}
    }
}
