/*
 * Names the kinds of drag action on tiling sections and tiles.
 */
namespace Priteza.Datamodel.Tiles.Tiling
{
	public enum DragSectionType
	{
		InsertBetweenSection, 
		InsertBetweenTiles,
		ChangeTiles,
		AddNewTile,
		AddTopSection,
	}
}
