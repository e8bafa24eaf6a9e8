/*
 * A folder-based brand for the Aperture category that stores a folder path, an ID and a name as
 * given; none of these can change after construction.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ApertureDatabaseBrand : IDatabaseBrand
    {
        public ApertureDatabaseBrand(string path, string id, string name)
        {
            PathToFolder = path;
            Name = name;
            ID = id;
        }

        public string PathToFolder { get; private set; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Aperture;
            }
        }

        public string Name { get; private set; }
        public string ID { get; private set; }
    }
}
