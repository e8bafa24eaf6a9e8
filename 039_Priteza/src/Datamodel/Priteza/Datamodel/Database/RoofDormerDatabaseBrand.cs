/*
 * Holds a fixed ID and name as a brand of the RoofDormer type.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class RoofDormerDatabaseBrand : IDatabaseBrand
    {
        public RoofDormerDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType => DatabaseTypes.RoofDormer;
        public string Name { get; }
        public string ID { get; }
    }
}
