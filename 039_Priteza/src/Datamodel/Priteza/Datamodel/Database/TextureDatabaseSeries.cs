/*
 * Names a materials-type series backed by a folder path. As with texture brands, the name also
 * serves as the ID.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TextureDatabaseSeries : IDatabaseSeries, IDBCommonProperties
	{
		public TextureDatabaseSeries(string path, string name)
		{
			PathToFolder = path;
			Name = name;
            ID = name;
		}

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.Materials; } }

		public string PathToFolder { get; private set; }

        public string Name { get; private set; }

        public string ID { get; private set; }
    }
}
