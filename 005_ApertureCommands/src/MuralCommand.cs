/*
 * Wall-tiles a stored mural: DoCommand tiles each face that has a fill region using WallTileBoard,
 * gathering the results in one undo-cumulative command, and RunCommand makes this callable from
 * outside.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework.Command;

namespace ApertureCommands
{
  class MuralCommand:WallTileBoardCommand
  {
    public MuralCommand(string name, Mural mural, WallTileBoard board = null) : base(name, board)
    {
      Mural = mural;
    }

    protected Mural Mural { get; private set; }

    protected override Command DoCommand()
    {
      if (Mural == null) return Command.DoNothing;

      var cc = new UndoCumulativeCommand(this);

      foreach (var cface in Mural.AllFaces)
      {
        // Faces lacking a fill region are skipped; if no face has one, the returned command holds
        // no inserted steps.
        if (cface.Surface.MainRegion.FillRegion != null) 
        { 
          cc.Insert(new WallBoardTilingCommand(cface.Surface, WallTileBoard).ExecuteTiling()); 
        }
      } 

      return cc;
    }

    public Command RunCommand()
    {
      return DoCommand();
    }
  }
}
