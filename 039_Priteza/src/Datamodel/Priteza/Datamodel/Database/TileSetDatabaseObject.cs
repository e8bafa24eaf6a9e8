/*
 * Presents a tile set as a database object of the tile-set type. The set's name fills order
 * number, brand name, series name, name and description. The ID is the set's ID as text, and there
 * is no thumbnail file.
 */
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TileSetDatabaseObject : IDatabaseObject
	{
		private IDatabaseSeries m_series = null;

		public TileSetDatabaseObject(TileSet tileSet)
		{
			this.TileSet = tileSet;

			// Only the first of the set's series becomes Series; a null or empty list leaves it
			// null.
			if (tileSet.Series != null && tileSet.Series.Count > 0)
			{
				m_series = new TileDatabaseSeries(tileSet.Series[0]);
			}
		}

		public TileSet TileSet { get; private set; }

		public string ID { get { return TileSet.TileSetID.ToString(); } }

		public string OrderNumber { get { return TileSet.Name; } }

		public string BrandName { get { return TileSet.Name; } }

		public string SeriesName { get { return TileSet.Name; } }

		public string Name { get { return TileSet.Name; } }
		
		public string Description { get { return TileSet.Name; } }

		public string ThumbnailFileName { get { return string.Empty; } }

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.TileSets; } }

		public IDatabaseSeries Series { get { return m_series; } }

		public Destinations Destinations { get; private set; }

		public string GetToolTipText()
		{
			// Uses MainSeries, not Series. With no main series, both parts are null and the result
			// is just "/".
			return this.TileSet.MainSeries?.Brand.Name + "/" + this.TileSet.MainSeries?.Name;
		}

        public void SetName(string name)
        {
            return;
        }
    }
}
