/*
 * Restores a tiled region's earlier starting point and invalidates its tiles. When the region has
 * a surface, that surface is marked modified before the command finishes through the base undo
 * command.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands
{
    internal class SetStartingPointCommand : UndoCommand
    {
        private TiledRegion _region;
        private Point2D _oldStratingPoint;
        public SetStartingPointCommand(Command baseCommand, TiledRegion region, Point2D oldStartPoint)
            : base(baseCommand)
        {
            _region = region;
            _oldStratingPoint = oldStartPoint;
        }
        protected override Command DoCommand()
        {
            _region.StartingPoint = _oldStratingPoint;
            _region.InvalidateTiles();
            // Regions without a surface skip the change notification.
            if (_region.Surface != null)
            {
                ChangeManager.Invalidate(_region.Surface, ChangeAspect.Modified);
            }
            return base.DoCommand();
        }
    }
}
