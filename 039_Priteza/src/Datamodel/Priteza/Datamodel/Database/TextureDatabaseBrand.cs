/*
 * Names a materials-type brand backed by a folder. The name doubles as the ID, so two brands with
 * equal names share an ID.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TextureDatabaseBrand : IDatabaseBrand, IDBCommonProperties
	{
		public TextureDatabaseBrand(string path, string name)
		{
			PathToFolder = path;
			Name = name;
            ID = name;
		}

		public string PathToFolder { get; private set; }

        public DatabaseTypes DatabaseType { get { return DatabaseTypes.Materials; } }

        public string Name { get; private set; }

        public string ID { get; private set; }
    }
}
