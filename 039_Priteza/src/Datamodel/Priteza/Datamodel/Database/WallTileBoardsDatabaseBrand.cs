/*
 * Names a wall-tile-boards brand from an id and name fixed at construction.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class WallTileBoardsDatabaseBrand : IDatabaseBrand, IDBCommonProperties
	{
		public WallTileBoardsDatabaseBrand(string id, string name)
		{
			Name = name;
			ID = id;
		}
		
		public DatabaseTypes DatabaseType { get { return DatabaseTypes.WallTileBoards; } }

		public string Name { get; }
		public string ID { get; }
    }
}
