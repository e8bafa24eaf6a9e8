/*
 * Describes a brand entry of the sanitary-sets-and-baskets database type, with an id and name that
 * are fixed at construction.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class SanitarySetAndBasketDatabaseBrand : IDatabaseBrand, IDBCommonProperties
	{
		public SanitarySetAndBasketDatabaseBrand(string id, string name)
		{
			Name = name;
			ID = id;
		}

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.SanitarySetsAndBaskets; } }

		public string Name { get; }
		public string ID { get; }
    }
}
