/*
 * Sets a tiled region's tile orientation to a stored pattern, rebuilds its tiles and flags its
 * surface texture as changed. It returns a new command holding the pattern that was replaced, so
 * the same class serves as its own undo and redo.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{

    internal class TilesOrientationCommand : RoomBoardCommand
    {
        private readonly TilesOrientationPattern originalOrientation;

        public TilesOrientationCommand(string description, TiledRegion region, TilesOrientationPattern pattern)
          : base(description)
        {
            this.TiledRegion = region;
            this.originalOrientation = pattern;
        }

        public TiledRegion TiledRegion { get; private set; }

        public override Command BuildRoomCommand(Room room)
        {
            // The current orientation is saved before it is overwritten, so the returned command
            // can restore it.
            TilesOrientationPattern tilesOrientation = this.TiledRegion.TilingSchema.TilesOrientation;
            this.TiledRegion.TilingSchema.TilesOrientation = this.originalOrientation;
            this.TiledRegion.InvalidateTiles();
            ChangeManager.Invalidate(this.TiledRegion.Surface, ChangeAspect.Texture);
            // The returned command holds the previous pattern. Running it swaps the patterns back
            // again.
            return new TilesOrientationCommand(this.Description, this.TiledRegion, tilesOrientation);
        }
    }
}
