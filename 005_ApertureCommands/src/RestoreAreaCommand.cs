/*
 * Writes a stored area back into a region and, for visible regions, restores or clears its
 * construction shape, then redraws.
 */
using Priteza.Framework.Command;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
  /// <summary>
  /// Отменяемая команда восстановления области и конструкции региона
  /// </summary>
  internal class RestoreAreaCommand : UndoCommand
  {
    private readonly Region _region;
    private readonly Area _regionArea;
    private readonly RegionConstruction _construction;

    public RestoreAreaCommand(Command parent, Region region, Area regionArea, RegionConstruction construction)
      : base(parent)
    {
      _region = region;
      _regionArea = regionArea;
      _construction = construction;
    }

    protected override Command DoCommand()
    {
      // Идет установка требуемой области в регионе и обновление его конструкции
      _region.FullArea = _regionArea.Clone();
      var visibleRegion = _region as VisibleRegion;
      if (visibleRegion != null)
        visibleRegion.ConstructionShape = _construction == null
          ? null
          : _construction.GetConstruction();
      ChangeManager.Invalidate(_region.Surface, ChangeAspect.Figure | ChangeAspect.Data | ChangeAspect.Static);
      return base.DoCommand();
    }
  }
}
