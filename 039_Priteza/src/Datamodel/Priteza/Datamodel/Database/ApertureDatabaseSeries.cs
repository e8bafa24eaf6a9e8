/*
 * A folder-based series for apertures whose name also serves as its ID. Path, name and ID are
 * fixed at construction, and the series has no link to a brand.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ApertureDatabaseSeries : IDatabaseSeries
    {
        public ApertureDatabaseSeries(string path, string name)
        {
            PathToFolder = path;
            Name = name;
            ID = name;
        }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Aperture;
            }
        }

        public string PathToFolder { get; private set; }

        public string Name { get; private set; }
        public string ID { get; private set; }
    }
}
