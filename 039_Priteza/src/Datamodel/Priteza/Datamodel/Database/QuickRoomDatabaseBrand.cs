/*
 * Holds an ID and name as a brand of the QuickRooms type.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class QuickRoomDatabaseBrand : IDatabaseBrand
    {
        public QuickRoomDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType => DatabaseTypes.QuickRooms;
        public string Name { get; private set; }
        public string ID { get; private set; }
    }
}
