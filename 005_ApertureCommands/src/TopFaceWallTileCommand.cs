/*
 * Wall-tiles only a mural's top face, running a WallBoardTilingCommand on that surface with the
 * inherited WallTileBoard and returning it in one undo-cumulative command.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework.Command;

namespace ApertureCommands
{
  class TopFaceWallTileCommand: MuralCommand
  {
    public TopFaceWallTileCommand(string name, Mural mural) : base(name, mural) {}

    protected override Command DoCommand()
    {
      if (Mural == null) return Command.DoNothing;

      var cc = new UndoCumulativeCommand(this);
      // The cast throws InvalidCastException when the mural is not a Construction.
      var construction = (Construction)Mural;
      cc.Insert(new WallBoardTilingCommand(construction.TopFace.Surface, WallTileBoard).ExecuteTiling());

      return cc;
    }
  }
}
