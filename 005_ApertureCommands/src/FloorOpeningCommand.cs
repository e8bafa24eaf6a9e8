/*
 * Applies a light setup from LightCommands to the current aperture. The command is enabled only
 * for a non-horizontal empty aperture. It is shown only when HasFloorFace also finds a qualifying
 * downward-facing plane face on the back half, or on the front half when there is no back half.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;

namespace ApertureCommands
{
  public class FloorOpeningCommand : ApertureCommandBase
  {
    protected override void OnInitialize()
    {
      LightCommands.ApplyAperture(Get.CurAperture);
    }

    public override bool IsAvailable
    {
      get
      {
        if (!this.IsEnabled)
          return false;
        return FloorOpeningCommand.HasFloorFace(Get.CurAperture);
      }
    }

    public override bool IsEnabled
    {
      get
      {
        Aperture curAperture = Get.CurAperture;
        if (curAperture == null || curAperture.IsHorizontal())
          return false;
        return curAperture is EmptyAperture;
      }
    }

    public static bool HasFloorFace(Aperture aperture)
    {
      Aperture aperture1 = aperture;
      HalfAperture halfAperture;
      if (aperture1 == null)
      {
        halfAperture = (HalfAperture) null;
      }
      else
      {
        halfAperture = aperture1.BackHalf;
        if (halfAperture == null)
        {
          Aperture aperture2 = aperture;
          halfAperture = aperture2 == null ? (HalfAperture) null : aperture2.FrontHalf;
        }
      }
      HalfAperture half = halfAperture;
      if (half == null)
        return false;
      // A face qualifies only if its plane normal matches minus Z within 0.01 and its length is at
      // least 200. For example, a face of length 199.9 is rejected, while one of length 200 is
      // accepted.
      double num = 200.0;
      foreach (ConstructionFace face in half.Faces)
      {
        if (face.Surface is PlaneSurface surface && surface.GlobalPlane.Normal.Equals(-Priteza.Geom3D.Vector3D.OrtZ, 0.01) && face.Length >= num)
          return true;
      }
      return false;
    }
  }
}
