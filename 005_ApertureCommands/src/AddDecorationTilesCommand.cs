/*
 * Puts a saved set of decoration tiles back into a tiled region's decoration map. It then
 * invalidates the region's tiles and the view aspect of its surface, and finishes through the base
 * undo command.
 */
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public class AddDecorationTilesCommand : UndoCommand
    {
        TiledRegion _region;
        System.Collections.ICollection _removedTiles;
        public AddDecorationTilesCommand(Command baseCommand, TiledRegion region, System.Collections.ICollection removedTiles)
            : base(baseCommand)
        {
            _region = region;
            _removedTiles = removedTiles;
        }

        protected override Command DoCommand()
        {
            // foreach casts each element, so every element must be a DecorationTile. An empty
            // collection adds nothing, but the invalidation below still runs.
            foreach (DecorationTile tile in _removedTiles)
            {
                _region.DecorationMap.Add(tile);
            }
            _region.InvalidateTiles();
            ChangeManager.Invalidate(_region.Surface, ChangeAspect.View);
            return base.DoCommand();
        }
    }
}
