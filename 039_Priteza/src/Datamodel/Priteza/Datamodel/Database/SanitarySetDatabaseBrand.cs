/*
 * Adapts a sanitary database to the brand interface for sanitary sets. Name and ID are read from
 * the wrapped database on every access rather than stored here.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class SanitarySetDatabaseBrand : IDatabaseBrand, IDBCommonProperties
	{
		public SanitarySetDatabaseBrand(ISanitaryDatabase database)
		{
			Database = database;
		}

		public ISanitaryDatabase Database { get; }

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.SanitarySets; } }

		public string Name { get { return Database.BrandName; } }
		public string ID { get { return Database.BrandID; } }
    }
}
