/*
 * Collects selection candidates at a 2D point. On the current level, each aperture whose ground
 * shape contains the point becomes a SelectApertureCommand item, except custom closed holes.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Geom2D;

namespace ApertureCommands
{
  public class ApertureSelectionTool : ElementSelection
  {
    protected override void PopulateAt(Point2D point)
    {
      Priteza.Datamodel.Architect.Level curLevel = Get.CurLevel;
      if (curLevel == null)
        return;
      foreach (Aperture aperture in curLevel.Apertures)
      {
        if (aperture.Type != ApertureTypes.CustomClosedHole && aperture.ShapeOnGround.Contains(point))
          this.Add((IToolItem) new SelectApertureCommand(aperture));
      }
    }
  }
}
