/*
 * Sets a region's height to RegionProperty by scaling it vertically while its top/bottom minimum
 * edge stays fixed. It works like the horizontal stretch, with a few differences: the height
 * change is measured with RegionHelpers, only the height overflow branch runs, and wall tile board
 * regions are left to the base class's null result.
 */
using System;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI;

namespace ApertureCommands
{
  /// <summary>
  /// Команда установки высоты области масштабированием по вертикали
  /// </summary>
  internal class VerticalStretchCommand : RegionTransformCommand
  {
    /// <summary>
    /// This is the only constructor, so Region stays null and the current region is always
    /// targeted.
    /// </summary>
    public VerticalStretchCommand(string description, double regionProperty) : base(description, regionProperty)
    { }

    protected override Command ApplyTransform(VisibleRegion rectRegionCopy, LightConstruction constr, AffineTransform matrix)
    {
      var cumCommand = new CumulativeCommand(Description);
      // The difference is taken from RegionHelpers' height of the region rather than from the
      // construction's bounds.
      double diff = RegionProperty - RegionHelpers.GetRegionHeight(rectRegionCopy).Value;
      cumCommand.Insert(BuildOverflowCommand(rectRegionCopy, constr, matrix, false, true));

      var copyConstr = constr.Clone();
      var oldRegionType = rectRegionCopy.RegionType;

      var rectShape = constr.ShapeOnPlane.CreateTransformedArea(matrix.Inverse);
      var rectShapeBounds = rectShape.GetBounds();
      double oldHeight = rectShapeBounds.Height;
      // Example: a height of 400 and a difference of 100 give 100 / 400 + 1 = 1.25.
      double offset = diff / oldHeight + 1.0;

      rectShape.Normalize();
      rectShape.Scale(1, offset);

      var methodConstruction = FacesHelper.GetFacesFrom(rectShape);
      // The scaled faces start at the old minimum corner. The origin and axis are copied from the
      // view construction.
      methodConstruction.Location = rectShapeBounds.Min;
      methodConstruction.SetOrigin(constr.Origin);
      methodConstruction.SetOrtX(constr.OrtX);

      rectRegionCopy.ConstructionShape = methodConstruction.GetConstruction();
      rectRegionCopy.FullArea = methodConstruction.ShapeOnPlane.CreateTransformedArea(matrix.Inverse);

      rectRegionCopy.RegionType = RegionTypes.Undefined;

      // The clone and old type captured before the changes let undo restore the previous shape.
      cumCommand.Insert(new RestoreConstructionCommand(this, rectRegionCopy, copyConstr, matrix, oldRegionType));

      return cumCommand;
    }
  }
}
