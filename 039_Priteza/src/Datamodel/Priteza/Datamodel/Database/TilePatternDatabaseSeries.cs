/*
 * Presents a tiling schema category as a tile-pattern series. It copies the category name at
 * construction and uses the category's Code as the ID.
 */
using static Priteza.Datamodel.Tiling.TilingSchemaConfiguration;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TilePatternDatabaseSeries : IDatabaseSeries, IDBCommonProperties
	{
		public TilePatternDatabaseSeries(TSCategory category)
		{
			Category = category;
			Name = category.Name;
			ID = category.Code;
		}

		public TSCategory Category { get; }

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.TilePattern; } }

		public string Name { get; }
		public string ID { get; }
	}
}
