/*
 * A fixed ID and name pair presented as a brand in the Viewpoints category; both values are set
 * once in the constructor.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ViewpointDatabaseBrand : IDatabaseBrand
    {
        public ViewpointDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Viewpoints;
            }
        }

        public string Name { get; }
        public string ID { get; }
    }
}
