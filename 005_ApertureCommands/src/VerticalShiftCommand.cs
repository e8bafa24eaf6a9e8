using Priteza.Framework.Command;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin.Controls;
using Priteza.Geom2D;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Util;

namespace ApertureCommands
{
  /// <summary>
  /// Команда вертикального смещения прямоугольных областей
  /// </summary>
  internal class VerticalShiftCommand : RegionTransformCommand
  {
    public VerticalShiftCommand(string description, double regionProperty) : base(description, regionProperty)
    { }

    public VerticalShiftCommand(string description, double regionProperty, Region region)
      : base(description, regionProperty, region, ViewModes.Undefined)
    {
    }

    protected override Command ApplyTransform(VisibleRegion rectRegionCopy, LightConstruction Construction, AffineTransform matrix)
    {
      // получили размеры пятна образца
      var rectArea = rectRegionCopy.Surface.MainRegion.FullArea.GetBounds();

      // An offset equal to or beyond the main region height is rejected, so the region stays
      // inside it.
      if (RegionProperty >= rectArea.Height)
      {
        return Command.DoNothing;  // результирующее изменение формы в случае расширения ограничивается пределами коробки
      }

      // величина верхне-левого смещения области, вычислялась как разница смещения полной области, в 
      //окружении в котором находится объект, с верхне-левым смещением основного региона.
      var currRectArea = rectRegionCopy.Surface.MainRegion.FullArea.GetBounds();
      // For example, main MinY 0 and region MinY 40 give offset 40; with target 100 the move is
      // 60.
      double offset = rectRegionCopy.FullArea.GetBounds().MinY - currRectArea.MinY;
      double newHeight = RegionProperty - offset;

      var movingMatrix = AffineTransform.GetTranslateInstance(0, newHeight);
      Construction.Location = movingMatrix.Transform(Construction.Location);

      var newArea = new Area(Construction.ShapeOnPlane);
      newArea.Transform(matrix.Inverse);
      rectRegionCopy.FullArea = newArea;
      if (Region == null)
      {
        // The returned command carries the old offset, so running it puts the region back.
        return new VerticalShiftCommand(Description, offset);
      }
      return new VerticalShiftCommand(Description, offset, Region);
    }
  }
}
