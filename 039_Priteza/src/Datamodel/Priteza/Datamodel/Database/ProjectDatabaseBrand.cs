/*
 * Describes a project folder as a brand of the Project type, storing its ID, name and folder path.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ProjectDatabaseBrand : IDatabaseBrand
    {
        public ProjectDatabaseBrand(string id, string name, string path)
        {
            Name = name;
            ID = id;
            FolderPath = path;
        }

        public DatabaseTypes DatabaseType => DatabaseTypes.Project;
        public string Name { get; }
        public string ID { get; }

        public string FolderPath { get; }
    }
}
