/*
 * Base for the width and height commands. DoCommand resolves the target region, builds a
 * construction that maps the region's area into the view found for it, and passes it to the
 * ApplyTransform that each subclass implements. Wall tile board regions skip the view step and go
 * to BuildWallTileCommand. The stretch commands call BuildOverflowCommand first, which shifts the
 * region back when the new size would cross the main region's far edge.
 */
using System;
using Priteza.Framework.Command;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
  /// <summary>
  /// Абстракция для команд установки высоты и ширины
  /// </summary>
  internal abstract class RegionTransformCommand : RegionCommandBase3
  {
    private readonly ViewModes _viewMode;

    protected RegionTransformCommand(string description, double regionProperty) : base(description)
    {
      RegionProperty = regionProperty;
    }

    protected RegionTransformCommand(string description, double regionProperty, Region region, ViewModes viewMode = ViewModes.Undefined) : base(description)
    {
      RegionProperty = regionProperty;
      Region = region;
      _viewMode = viewMode;
    }

    protected override Command DoCommand()
    {
      // The explicitly given region takes priority; otherwise the current region is used.
      Region region = Region ?? Get.CurRegion;           // установка свойства на текущий регион
      if (region == null)
      {
        return DoNothing;
      }

      if (region.Surface != null)
      {
        ChangeManager.Invalidate(region.Surface, ChangeAspect.Static);
      }

      var recreationRegion = region as VisibleRegion;
      if (recreationRegion == null)
      {
        var downCast = region as WallTileBoardRegion;
        if (downCast != null)
        {
          var command = BuildWallTileCommand(downCast);
          if (command != null && command != DoNothing)
          {
            return command;
          }
        }
        return DoNothing;
      }

      var rectRegionInView = FindRegionInView(recreationRegion, _viewMode);
      // When no view match is found, the command continues only in Accurate work mode, using
      // AffineTransform.Empty as the matrix.
      if (rectRegionInView == null && Get.UIManager.WorkMode != WorkModes.Accurate)
      {
        return DoNothing;
      }

      var matrix = rectRegionInView?.Matrix ?? AffineTransform.Empty;

      // FullArea is used when it is set and Area otherwise. Stored construction faces, if any,
      // replace the faces derived from the area.
      var constr = new RegionConstruction(recreationRegion.FullArea ?? recreationRegion.Area);
      if (recreationRegion.ConstructionShape != null)
        constr.SetFaces(recreationRegion.ConstructionShape);
      // The origin and X axis are the images of the zero point and the unit X vector under the
      // view matrix.
      constr.SetOrigin(matrix.Transform(Point2D.Zero));
      constr.SetOrtX(matrix.Transform(Vector2D.OrtX));

      // For Unite regions, the backsplash is switched off with undo and grouped with the
      // transform, so both are undone together.
      if (recreationRegion.AllocationType == RegionAllocationTypes.Unite)
      {
        var lUnCom = new UndoCumulativeCommand(this);
        lUnCom.Add(new ToggleKitchenBacksplashCommand(false).InvokeWithUndo(true));
        lUnCom.Add(ApplyTransform(recreationRegion, constr, matrix));
        return lUnCom;
      }
      return ApplyTransform(recreationRegion, constr, matrix);
    }

    public double RegionProperty { get; }

    public Region Region { get; set; }

    protected abstract Command ApplyTransform(VisibleRegion recreationRegion, LightConstruction construction, AffineTransform matrix);

    protected Command BuildOverflowCommand(VisibleRegion recreationRegion, LightConstruction construction, AffineTransform matrix, bool needInvokeWidth, bool needInvokeHeight)
    {
      if (needInvokeWidth)
      {
        var fullArea = (recreationRegion.FullArea ?? recreationRegion.Area).GetBounds();
        var calcArea = recreationRegion.Surface.MainRegion.Area.GetBounds();
        double areaWidth = construction.ShapeOnPlane.CreateTransformedArea(matrix.Inverse).GetBounds().Width;
        // Example: the main right edge is 1000, the region right edge is 900, the width is 200 and
        // the target is 350. Since 900 + 150 >= 1000, delta is -100, and widthValue is 50, the
        // amount that crosses the edge.
        bool invokeWidth = fullArea.MaxX + (RegionProperty - areaWidth) >= calcArea.MaxX;
        // If the right edges already coincide within 1e-5, delta is 0 and the whole growth is
        // shifted, so the region stays against the edge.
        bool isSameWidth = Math.Abs(fullArea.MaxX - calcArea.MaxX) < 0.00001;
        if (!fullArea.IsEmpty() && !calcArea.IsEmpty() && (invokeWidth || isSameWidth))
        {
          double delta = invokeWidth ? fullArea.MaxX - calcArea.MaxX : 0;
          double widthValue = RegionProperty - areaWidth + delta;

          var formWidthDouble = RegionHelpers.GetRegionOffsetX();
          if (!formWidthDouble.IsNaN())
          {
            // Runs at once with undo. No region is passed, so the shift targets the current region
            // and lowers its X offset by widthValue.
            return new HorizontalShiftCommand("!", formWidthDouble.Value - widthValue).InvokeWithUndo(true);
          }
        }
      }

      // Reached only when the width branch returned nothing. It mirrors that branch using Y, MaxY
      // and VerticalShiftCommand.
      if (needInvokeHeight)
      {
        var fullArea = (recreationRegion.FullArea ?? recreationRegion.Area).GetBounds();
        var calcArea = recreationRegion.Surface.MainRegion.Area.GetBounds();
        double areaHeigh = construction.ShapeOnPlane.CreateTransformedArea(matrix.Inverse).GetBounds().Height;
        bool invokeHeight = fullArea.MaxY + (RegionProperty - areaHeigh) >= calcArea.MaxY;
        bool isSameHeigth = Math.Abs(fullArea.MaxY - calcArea.MaxY) < 0.00001;
        if (!fullArea.IsEmpty() && !calcArea.IsEmpty() && (invokeHeight || isSameHeigth))
        {
          double delta = invokeHeight ? fullArea.MaxY - calcArea.MaxY : 0;
          double heightValue = RegionProperty - areaHeigh + delta;

          var formHeightDouble = RegionHelpers.GetRegionOffsetY();
          if (!formHeightDouble.IsNaN())
          {
            return new VerticalShiftCommand("!", formHeightDouble.Value - heightValue).InvokeWithUndo(true);
          }
        }
      }
      // An empty command means no shift was needed, so callers can insert the result without
      // checking it.
      return new CumulativeCommand("!");
    }

    public virtual Command BuildWallTileCommand(WallTileBoardRegion wallTileBoardRegion)
    {
      // Null is treated by DoCommand the same as DoNothing.
      return null;
    }
  }
}
