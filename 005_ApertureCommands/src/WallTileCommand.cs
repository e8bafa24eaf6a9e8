/*
 * Wall-tiles a mural like MuralCommand but walks Mural.Faces rather than AllFaces, tiling each
 * face that has a fill region and collecting the results in one undo-cumulative command.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework.Command;

namespace ApertureCommands
{
  class WallTileCommand : MuralCommand
  {
    /// <summary>
    /// Passing null matches the base constructor's default board argument.
    /// </summary>
    public WallTileCommand(string name, Mural mural) : base(name, mural, null) {}

    protected override Command DoCommand()
    {
      if (Mural == null) return Command.DoNothing;

      var cc = new UndoCumulativeCommand(this);

      foreach (var cface in Mural.Faces)
      {
         if (cface.Surface.MainRegion.FillRegion != null) { cc.Insert(new WallBoardTilingCommand(cface.Surface, WallTileBoard).ExecuteTiling()); }
      } 

      return cc;
    }
  }
}
