/*
 * Holds a fixed ID and name as a brand of the Murals database type.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class MuralDatabaseBrand : IDatabaseBrand
    {
        public MuralDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType => DatabaseTypes.Murals;
        public string Name { get; }
        public string ID { get; }
    }
}
