/*
 * Wraps a tile brand. Name (the short name) and ID (the brand ID as text) are computed on each
 * read, so reassigning Brand changes both.
 */
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TileDatabaseBrand : IDatabaseBrand, IDBCommonProperties
	{
		public TileDatabaseBrand(Brand brand)
		{
			Brand = brand;
		}

		public Brand Brand { get; set; }

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.Tile; } }

		public string Name { get { return Brand.ShortName; } }

		public string ID { get { return Brand.BrandID.ToString(); } }
    }
}
