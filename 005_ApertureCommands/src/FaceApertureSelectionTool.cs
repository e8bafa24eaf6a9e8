/*
 * Collects selection candidates at a point on the current room's visible face. Each aperture on
 * that face whose shape on the plane contains the point is added as a SelectApertureCommand item.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureCommands
{
  public class FaceApertureSelectionTool : ElementSelection
  {
    protected override void PopulateAt(Point2D point)
    {
      if (Get.CurRoom == null || Get.CurRoom.CurrentVisibleFace == null)
        return;
      foreach (ApertureOnFace aperturesOnFace in ApertureOnFace.GetAperturesOnFace(Get.CurRoom.CurrentVisibleFace, true, (ConstructionFace) null))
      {
        if (aperturesOnFace.ShapeOnPlane.Contains(point))
          this.Add((IToolItem) new SelectApertureCommand(aperturesOnFace.Aperture));
      }
    }
  }
}
