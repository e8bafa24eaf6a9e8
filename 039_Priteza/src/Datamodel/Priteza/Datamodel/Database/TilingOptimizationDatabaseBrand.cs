/*
 * Names a tiling optimization brand from an id and name fixed at construction.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TilingOptimizationDatabaseBrand : IDatabaseBrand, IDBCommonProperties
	{
		public TilingOptimizationDatabaseBrand(string id, string name)
		{
			Name = name;
			ID = id;
		}

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.TilingOptimization; } }

		public string Name { get; }
		public string ID { get; }
    }
}
