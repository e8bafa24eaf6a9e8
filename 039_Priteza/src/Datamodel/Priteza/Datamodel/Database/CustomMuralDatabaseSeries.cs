/*
 * A folder-based series for custom murals whose name also serves as its ID. All three values are
 * set once in the constructor, and no brand is attached.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class CustomMuralDatabaseSeries : IDatabaseSeries
    {
        public CustomMuralDatabaseSeries(string path, string name)
        {
            PathToFolder = path;
            Name = name;
            ID = name;
        }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.CustomMurals;
            }
        }

        public string PathToFolder { get; private set; }

        public string Name { get; private set; }
        public string ID { get; private set; }
    }
}
