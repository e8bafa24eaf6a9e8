/*
 * Removes a region from its parent's cosmetic list, selects the given replacement and redraws the
 * parent's surface.
 */
using Priteza.Framework.Command;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
  /// <summary>
  /// Отменяемая команда удаления региона из коллекции родительского региона
  /// </summary>
  internal class RemoveRegionFromParentCommand : UndoCommand
  {
    private Region _region;
    private Region _newCurrentRegion;

    public RemoveRegionFromParentCommand(Command parent, Region region, Region newCurrentRegion) : base(parent)
    {
      _region = region;
      _newCurrentRegion = newCurrentRegion;
    }

    protected override Command DoCommand()
    {
      ContainerRegion parentRegion = _region.ParentRegion;
      // If the region is not in the cosmetic list, for example because it was already removed,
      // nothing changes and no selection happens.
      if (parentRegion.CosmeticRegions.IndexOf(_region) == -1)
      {
        return DoNothing;
      }
      parentRegion.CosmeticRegions.Remove(_region);
      RegionCommands.CurrentRegion = _newCurrentRegion;
      ChangeManager.Invalidate(parentRegion.Surface, ChangeAspect.Figure | ChangeAspect.Registration);
      return base.DoCommand();
    }
  }
}
