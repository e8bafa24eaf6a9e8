/*
 * Sets a region's width to RegionProperty by scaling it horizontally while its left edge stays in
 * place. For visible regions, ApplyTransform first queues the base class's width overflow shift.
 * It then rebuilds the construction and full area, and queues a RestoreConstructionCommand that
 * holds the old shape and type. Wall tile board regions are scaled directly, and an inverse
 * stretch command is returned for them.
 */
using System;
using Priteza.Framework.Command;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Regions;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using Priteza.Framework.UI;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
  /// <summary>
  /// Команда установки ширины области масштабированием по горизонтали
  /// </summary>
  internal class HorizontalStretchCommand : RegionTransformCommand
  {
    public HorizontalStretchCommand(string description, double regionProperty) : base(description, regionProperty)
    { }

    public HorizontalStretchCommand(string description, double regionProperty, Region region, ViewModes viewMode = ViewModes.Undefined)
      : base(description, regionProperty, region, viewMode)
    {
    }

    protected override Command ApplyTransform(VisibleRegion rectRegionCopy, LightConstruction constr, AffineTransform matrix)
    {
      var cumCommand = new CumulativeCommand(Description);
      // Only the width branch of the overflow check is requested. Its result, which may be an
      // empty command, is queued ahead of the restore command.
      cumCommand.Insert(BuildOverflowCommand(rectRegionCopy, constr, matrix, true, false));

      var newShape = constr.ShapeOnPlane.CreateTransformedArea(matrix.Inverse);
      var bounds = newShape.GetBounds();
      double width = bounds.Width;
      // The scale factor equals the target width divided by the current width. For example, a
      // width of 200 and a target of 300 give 100 / 200 + 1 = 1.5.
      double offset = (RegionProperty - width) / width + 1.0;

      var copyConstr = constr.Clone();
      var oldRegionType = rectRegionCopy.RegionType;

      newShape.Normalize();
      newShape.Scale(offset, 1);

      var methodConstruction = FacesHelper.GetFacesFrom(newShape);
      // Placing the scaled faces at the old bounds minimum keeps the left edge fixed. The origin
      // and X axis are copied from the view-based construction.
      methodConstruction.Location = bounds.Min;
      methodConstruction.SetOrigin(constr.Origin);
      methodConstruction.SetOrtX(constr.OrtX);

      rectRegionCopy.ConstructionShape = methodConstruction.GetConstruction();
      rectRegionCopy.FullArea = methodConstruction.ShapeOnPlane.CreateTransformedArea(matrix.Inverse);

      // The type is reset here, and the old type saved above lets the restore command bring it
      // back.
      rectRegionCopy.RegionType = RegionTypes.Undefined;

      cumCommand.Insert(new RestoreConstructionCommand(this, rectRegionCopy, copyConstr,
        matrix, oldRegionType));

      return cumCommand;
    }

    public override Command BuildWallTileCommand(WallTileBoardRegion wallTileBoardRegion)
    {
      var newArea = wallTileBoardRegion.FullArea.Clone();

      var newBounds = newArea.GetBounds();
      double width = newBounds.Width;
      double offset = (RegionProperty - width) / width + 1.0;
      newArea.Normalize();
      newArea.Scale(offset, 1);

      // Translating by the old MinX and MinY returns the scaled area to its original corner.
      newArea = newArea.CreateTransformedArea(AffineTransform.GetTranslateInstance(newBounds.MinX, newBounds.MinY));

      wallTileBoardRegion.FullArea = newArea;
      wallTileBoardRegion.SetArea(newArea.Clone());

      // The returned command holds the old width and this region, so running it scales back, for
      // example from 300 to 200.
      return new HorizontalStretchCommand(Description, width, wallTileBoardRegion);
    }
  }
}
