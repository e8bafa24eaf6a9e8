/*
 * Takes a region off its surface's main region, either by replacing the fill region with another
 * region or by removing it from the cosmetic list. The replacement becomes current only if it is
 * attached to a surface, and the surface is then redrawn.
 */
using System.Collections.Generic;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
  /// <summary>
  /// Отменяемая команда удаления декоративной области или замены заполняющей области
  /// </summary>
  internal class RemoveCosmeticRegionCommand : UndoCommand
  {
    private readonly Region _oldRegion;
    private readonly Region _newRegion;
    private readonly bool _isInFillRegionProperty;  // свойство заполняющего прямоугольника

    public RemoveCosmeticRegionCommand(Command parent, Region oldRegion, Region newRegion) : this(parent, oldRegion, newRegion, false)
    {
    }

    public RemoveCosmeticRegionCommand(Command parent, Region oldRegion, Region newRegion, bool isInFillRegionProperty) : base(parent)
    {
      _oldRegion = oldRegion;
      _newRegion = newRegion;
      _isInFillRegionProperty = isInFillRegionProperty;
    }

    protected override Command DoCommand()
    {
      // The surface is read from the old region before any change and is used for both the cast
      // and the redraw.
      Surface surface = _oldRegion.Surface;

      if (_isInFillRegionProperty)
      {
        ((FilledRegion)surface.MainRegion).FillRegion = _newRegion;
      }
      else
      {
        ((ContainerRegion)surface.MainRegion).CosmeticRegions.Remove(_oldRegion);
      }

      // A replacement with no surface is left unselected, so the current region never points at a
      // detached region.
      if (_newRegion.Surface != null)
        RegionCommands.CurrentRegion = _newRegion;
      ChangeManager.Invalidate(surface, ChangeAspect.Figure | ChangeAspect.Registration);

      return base.DoCommand();
    }
  }
}
