/*
 * Holds a fixed ID and name as a brand of the ProjectMedia type.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ProjectMediaDatabaseBrand : IDatabaseBrand
    {
        public ProjectMediaDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType => DatabaseTypes.ProjectMedia;
        public string Name { get; }
        public string ID { get; }
    }
}
