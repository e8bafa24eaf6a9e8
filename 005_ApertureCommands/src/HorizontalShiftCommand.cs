using Priteza.Framework.Command;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Tools.Util;

namespace ApertureCommands
{
  /// <summary>
  /// Команда горизонтального смещения прямоугольных областей
  /// </summary>
  internal class HorizontalShiftCommand : RegionTransformCommand
  {
    /// <summary>
    /// When true, the target offset is not checked against the main region width. The wall tile
    /// path always checks it.
    /// </summary>
    private bool _ignoreBounds;

    public HorizontalShiftCommand(string description, double regionProperty) : base(description, regionProperty)
    { }

    public HorizontalShiftCommand(string description, double regionProperty, Region region, bool ignoreBounds = false, ViewModes viewMode = ViewModes.Undefined)
      : base(description, regionProperty, region, viewMode)
    {
      _ignoreBounds = ignoreBounds;
    }

    /// <summary>
    /// Moves the construction by the difference between the target and the current offset. It
    /// returns a shift back to the old offset, so that command can restore the previous position.
    /// </summary>
    protected override Command ApplyTransform(VisibleRegion rectRegionCopy, LightConstruction constr, AffineTransform matrix)
    {
      // получили размеры пятна образца
      var rectArea = rectRegionCopy.Surface.MainRegion.FullArea.GetBounds();

      // A target offset that is equal to or beyond the main region width would push the region
      // outside it, so nothing is done.
      if (!_ignoreBounds && RegionProperty >= rectArea.Width)
      {
        return Priteza.Framework.Command.Command.DoNothing;  // результирующее изменение формы в случае расширения ограничивается пределами коробки
      }
      if (rectRegionCopy.FullArea == null)
      {
        return Priteza.Framework.Command.Command.DoNothing;
      }

      // величина верхне-левого смещения области, вычислялась как разница смещения полной области, в 
      //окружении в котором находится объект, с верхне-левым смещением основного региона.
      var currRectArea = rectRegionCopy.Surface.MainRegion.FullArea.GetBounds();
      // Current offset of the region's left edge. For example, main MinX 100 and region MinX 130
      // give offset 30.
      double offset = rectRegionCopy.FullArea.GetBounds().MinX - currRectArea.MinX;

      // With target 50 and offset 30, the construction moves 20 to the right.
      var matr = AffineTransform.GetTranslateInstance(RegionProperty - offset, 0);

      constr.Location = matr.Transform(constr.Location);

      var newArea = new Area(constr.ShapeOnPlane);
      // The construction lives in view coordinates, so the inverse matrix brings the shape back
      // into surface coordinates.
      newArea.Transform(matrix.Inverse);

      rectRegionCopy.FullArea = newArea;
      if (Region == null)
      {
        // Keeps the same targeting as this command: no region means the current region is used
        // again.
        return new HorizontalShiftCommand(Description, offset);
      }
      return new HorizontalShiftCommand(Description, offset, Region);
    }

    /// <summary>
    /// Shifts a wall tile board region directly by translating its area, because it has no
    /// construction. Returns null to mean no change.
    /// </summary>
    public override Command BuildWallTileCommand(WallTileBoardRegion wallTileBoardRegion)
    {
      // получили размеры пятна образца
      var rectArea = wallTileBoardRegion.Surface.MainRegion.FullArea.GetBounds();

      if (RegionProperty >= rectArea.Width)
      {
        return null;
      }
      if (wallTileBoardRegion.FullArea == null)
      {
        return null;
      }

      // величина верхне-левого смещения области, вычислялась как разница смещения полной области, в 
      //окружении в котором находится объект, с верхне-левым смещением основного региона.
      var currRectArea = wallTileBoardRegion.Surface.MainRegion.FullArea.GetBounds();
      double offset = wallTileBoardRegion.FullArea.GetBounds().MinX - currRectArea.MinX;

      var newArea = wallTileBoardRegion.FullArea.Clone();
      var movedArea = AffineTransform.GetTranslateInstance(RegionProperty - offset, 0).CreateTransformedArea(newArea);
      wallTileBoardRegion.FullArea = movedArea;
      // Area gets its own clone so that FullArea and Area do not share one shape instance.
      wallTileBoardRegion.SetArea(movedArea.Clone());
      return new HorizontalShiftCommand(Description, offset, wallTileBoardRegion);
    }
  }
}
