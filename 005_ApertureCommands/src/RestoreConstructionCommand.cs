/*
 * Acts on undo only: it writes a saved construction, the full area derived from it and the old
 * region type back into a visible region.
 */
using Priteza.Framework.Command;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
  /// <summary>
  /// Отменяемая команда восстановления конструкции, полной области и типа региона
  /// </summary>
  internal sealed class RestoreConstructionCommand : UndoCommand
  {
    private readonly VisibleRegion _region;
    private readonly LightConstruction _construction;
    private readonly RegionTypes _regionType;
    private readonly AffineTransform _matrix;

    public RestoreConstructionCommand(Command parent, VisibleRegion region, LightConstruction construction, AffineTransform matrix, RegionTypes regionType)
      : base(parent)
    {
      _construction = construction;
      _region = region;
      _matrix = matrix;
      _regionType = regionType;
    }

    /// <summary>
    /// Only DoUndo is overridden, so running the command forward changes nothing. The stretch
    /// commands queue it after their own changes.
    /// </summary>
    protected override void DoUndo()
    {
      _region.ConstructionShape = _construction.GetConstruction();
      // The inverse view matrix maps the saved construction back into region coordinates, the same
      // mapping the stretch commands use.
      _region.FullArea = _construction.ShapeOnPlane.CreateTransformedArea(_matrix.Inverse);
      _region.RegionType = _regionType;
      ChangeManager.Invalidate(_region.Surface, ChangeAspect.Figure | ChangeAspect.Data | ChangeAspect.Static);
    }
  }
}
