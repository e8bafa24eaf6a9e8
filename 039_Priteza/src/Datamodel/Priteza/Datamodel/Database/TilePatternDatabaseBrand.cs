/*
 * Names a tile-pattern brand, either from an explicit id and name or from a tiling schema
 * category, in which case the category's Code becomes the ID. Only the category constructor sets
 * Category.
 */
using static Priteza.Datamodel.Tiling.TilingSchemaConfiguration;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TilePatternDatabaseBrand : IDatabaseBrand, IDBCommonProperties
	{
		public TilePatternDatabaseBrand(string id, string name)
		{
			Name = name;
			ID = id;
		}

		public TilePatternDatabaseBrand(TSCategory category) : this(category.Code, category.Name)
		{
			Category = category;
		}

		public TSCategory Category { get; }

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.TilePattern; } }

		public string Name { get; }
		public string ID { get; }
    }
}
