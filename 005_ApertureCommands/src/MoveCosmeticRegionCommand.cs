/*
 * Moves a filled region's first cosmetic region to a stored index, makes that region current, and
 * redraws the surface.
 */
using System.Collections.Generic;
using Priteza.Framework.Command;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
  /// <summary>
  /// Отменяемая команда, которая перемещает первую декоративную область на заданную позицию
  /// </summary>
  internal class MoveCosmeticRegionCommand : UndoCommand
  {
    private FilledRegion _mainRegion;
    private int _oldIndex;

    public MoveCosmeticRegionCommand(Command parent, FilledRegion region, int oldIndex)
      : base(parent)
    {
      _mainRegion = region;
      _oldIndex = oldIndex;
    }

    protected override Command DoCommand()
    {
      // The code assumes the region to be moved sits at index 0. Insert follows Remove, so
      // _oldIndex counts positions in the list without that region.
      var fRegion = _mainRegion.CosmeticRegions[0];
      _mainRegion.CosmeticRegions.Remove(fRegion);
      _mainRegion.CosmeticRegions.Insert(_oldIndex, fRegion);
      RegionCommands.CurrentRegion = fRegion;
      ChangeManager.Invalidate(_mainRegion.Surface, ChangeAspect.Figure | ChangeAspect.Static);
      return base.DoCommand();
    }
  }
}
