/*
 * Holds a fixed ID and name as a brand of the SanitaryLayout type.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class SanitaryLayoutDatabaseBrand : IDatabaseBrand
    {
        public SanitaryLayoutDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType => DatabaseTypes.SanitaryLayout;
        public string Name { get; }
        public string ID { get; }
    }
}
