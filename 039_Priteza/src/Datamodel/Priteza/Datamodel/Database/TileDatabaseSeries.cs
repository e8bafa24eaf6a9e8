/*
 * Wraps a tile series. The favorite flag only affects Name, which then prefixes the brand's short
 * name when a brand is set.
 */
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TileDatabaseSeries : IDatabaseSeries, IDBCommonProperties
	{
		public TileDatabaseSeries(Series series, bool isFavorite = false)
		{
			Series = series;
			IsFavorite = isFavorite;
		}
		
		public bool IsFavorite { get; private set; }

		public Series Series { get; private set; }

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.Tile; } }

        public string ID { get { return Series.SeriesID.ToString(); } }

        public string Name
		{
			get
			{
				if (IsFavorite && this.Series.Brand != null)
				{
					// Example: short name "AB" and series "Line" give "AB / Line", with spaces
					// around the slash.
					return Series.Brand.ShortName + " / " + Series.Name;
				}

				return Series.Name;
			}
		}
    }
}
