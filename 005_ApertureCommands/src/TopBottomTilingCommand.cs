/*
 * Tiles the top and bottom faces of a mural with the inherited TilingSchema: each face whose main
 * region has a fill region gets a TileRegionCommand, and the executed results go, top first, into
 * one undo-cumulative command that is returned.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework.Command;

namespace ApertureCommands
{
  class TopBottomTilingCommand: MuralSuccessiveTilingCommand
  {
    public TopBottomTilingCommand(string name, Mural mural) : base(name, mural, false) {}
    public TopBottomTilingCommand(string name, Mural mural, TilingSchema schema) : base(name, mural, schema) {}

    protected override Command DoCommand()
    {
      if (Mural == null) return Command.DoNothing;

      var cc = new UndoCumulativeCommand(this);

      var topRegion = Mural.TopFace.Surface.MainRegion.FillRegion;
      // A face with no fill region is skipped, and the other face is still tiled on its own.
      if (topRegion != null)
      {
        var topSurfaceTiling = new TileRegionCommand(String.Empty, topRegion, TilingSchema);
        cc.Insert(topSurfaceTiling.ExecuteCommand());
      }

      var bottomRegion = Mural.BottomFace.Surface.MainRegion.FillRegion;
      if (bottomRegion != null)
      {
        var bottomSurfaceTiling = new TileRegionCommand(String.Empty, bottomRegion, TilingSchema);
        cc.Insert(bottomSurfaceTiling.ExecuteCommand());
      }

      return cc;
    }

  }
}
