/*
 * An ID and name pair presented as a brand in the FloorTileBoards category; both are fixed at
 * construction and no underlying data object is kept.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class FloorTileBoardsDatabaseBrand : IDatabaseBrand
    {
        public FloorTileBoardsDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.FloorTileBoards;
            }
        }

        public string Name { get; }
        public string ID { get; }



    }
}
