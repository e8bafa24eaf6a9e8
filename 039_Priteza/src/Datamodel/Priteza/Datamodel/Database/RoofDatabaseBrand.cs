/*
 * Holds a fixed ID and name as a brand of the Roof type.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class RoofDatabaseBrand : IDatabaseBrand
    {
        public RoofDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType => DatabaseTypes.Roof;
        public string Name { get; }
        public string ID { get; }
    }
}
