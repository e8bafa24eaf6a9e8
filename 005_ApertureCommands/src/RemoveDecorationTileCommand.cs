/*
 * Removes one decoration tile from a tiled region's decoration map and invalidates the region's
 * tiles. It then marks the region's surface as modified and finishes through the base undo
 * command, which was built from the command passed to the constructor.
 */
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public class RemoveDecorationTileCommand : UndoCommand
    {
        private DecoTileAtPoint _tileToRemove;
        private TiledRegion _region;
        public RemoveDecorationTileCommand(Command baseCommand, TiledRegion region, DecoTileAtPoint tileToRemove)
            : base(baseCommand)
        {
            _tileToRemove = tileToRemove;
            _region = region;
        }

        protected override Command DoCommand()
        {
            _region.DecorationMap.Remove(_tileToRemove);
            _region.InvalidateTiles();
            ChangeManager.Invalidate(_region.Surface, ChangeAspect.Modified);
            return base.DoCommand();
        }
    }
}
