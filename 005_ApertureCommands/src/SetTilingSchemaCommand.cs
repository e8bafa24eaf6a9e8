/*
 * Puts a saved tiling schema back on a tiled region, marks the region's surface as modified and
 * finishes through the base undo command built from the command passed in. Unlike
 * SetStartingPointCommand, it does not call InvalidateTiles itself.
 */
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class SetTilingSchemaCommand : UndoCommand
    {
        private TiledRegion _region;
        private TilingSchema _tilingSchema;
        public SetTilingSchemaCommand(Command baseCommand, TiledRegion region, TilingSchema oldTilingSchema)
            : base(baseCommand)
        {
            _region = region;
            _tilingSchema = oldTilingSchema;
        }

        protected override Command DoCommand()
        {
            _region.TilingSchema = _tilingSchema;
            ChangeManager.Invalidate(_region.Surface, ChangeAspect.Modified);
            return base.DoCommand();
        }
    }
}
