/*
 * Floor-tiles a mural's top face by running a SurfaceFloorTileCommand on its surface with the
 * inherited FloorTileBoard, wrapped in one undo-cumulative command.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework.Command;

namespace ApertureCommands
{
  class FloorTileCommand : MuralFaceFloorTileCommand
  {
    public FloorTileCommand(string name, Mural mural) : base(name, mural) {}

    protected override Command DoCommand()
    {
      if (Mural == null) return Command.DoNothing;

      var cc = new UndoCumulativeCommand(this);
      // The cast throws InvalidCastException when the mural is not a Construction.
      var construction = (Construction)Mural;
      cc.Insert(new SurfaceFloorTileCommand(construction.TopFace.Surface, FloorTileBoard).Build());

      return cc;
    }
  }
}
