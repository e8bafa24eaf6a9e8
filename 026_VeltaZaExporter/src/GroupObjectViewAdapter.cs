/*
 * Drives a group-object view with its own three-light rig in place of the lighting the base
 * adapter sets up. The constructor narrows the camera's angle of view, creates three standalone
 * spot lights and sets the view's LightingSetupVersion to 2. AddStaticLights installs only those
 * three lights. UpdateLights re-aims them from the camera's tilt and pan whenever the adapter is
 * initialized and its lights are dirty. SetCamera invalidates the lights so that a camera change
 * leads to re-aiming.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;
using GalmeRel;

namespace VeltaZa.Exporter
{
  /// <summary>
  /// Specialized class for group object adapters.
  /// </summary>
  public class GroupObjectViewAdapter : LevelViewAdapter
  {
    public GroupObjectViewAdapter(bool advancedGraphics = false)
      : base(ViewCapabilities.ForGroupObjectAdapter(advancedGraphics))
    {
      // PI/12 radians is an angle of view of 15 degrees.
      ViewCamera.AngleOfView = (float)(System.Math.PI / 12);

      //replacing lighting with the custom one
      lightA = new SpotLight();
      lightA.IsStandalone = true;
      lightA.IsStandaloneEnabled = true;

      lightB = new SpotLight();
      lightB.IsStandalone = true;
      lightB.IsStandaloneEnabled = true;

      lightC = new SpotLight();
      lightC.IsStandalone = true;
      lightC.IsStandaloneEnabled = true;

      // Properties is read, changed and assigned back, so the new setup version goes through the
      // setter.
      ViewProperties vp = Properties;
      vp.LightingSetupVersion = 2;
      Properties = vp;
    }


    private SpotLight lightA;
    private SpotLight lightB;
    private SpotLight lightC;

    /// <summary>
    /// This method should be overridden if exporter supports lighting.
    /// It should calculate lights parameters and update it with call of RemoveAll/AddLight methods.
    /// </summary>
    public override void UpdateLights()
    {
      if (IsInitialized && AreLightsDirty)
      {

        // recalculate light vectors if camera has been changed
        Vector3D u, r;
        // a is the cross product of the two camera vectors and gives a third axis. Each light
        // direction starts from r and is pushed off by half of u and a with different signs: A by
        // -(u+a)/2, B by -(u-a)/2, C by -(-u+a)/2.
        Camera.CalculateUpForward(ViewCamera.Tilt, ViewCamera.Pan, out u, out r);
        Vector3D a = Vector3D.Cross(u, r);

        // Only light A casts shadows, and it is the brightest at gray 127; B at 31 and C at 57 are
        // dim fills.
        lightA.Shadow = true;
        lightA.Color = System.Drawing.Color.FromArgb(127, 127, 127);
        lightA.Direction = (r - (u + a) / 2) / 2;
        lightA.Direction.Normalize();
        lightA.Connector.Location = Point3D.NaN;

        lightB.Shadow = false;
        lightB.Color = System.Drawing.Color.FromArgb(31, 31, 31);
        lightB.Direction = (r - (u - a) / 2) / 2;
        lightB.Direction.Normalize();
        lightB.Connector.Location = Point3D.NaN;

        lightC.Shadow = false;
        lightC.Color = System.Drawing.Color.FromArgb(57, 57, 57);
        lightC.Direction = (r - (-u + a) / 2) / 2;
        lightC.Direction.Normalize();
        lightC.Connector.Location = Point3D.NaN;
      }

      // The base update runs on every call, whether or not the directions were recomputed above.
      base.UpdateLights();
    }

    protected override void AddStaticLights()
    {
      // The base lights are added first and then cleared, so after this call only lights A, B and
      // C remain; reversing the order would leave the base lights in place.
      base.AddStaticLights();

      RemoveAllLights();
      AddLight(lightA);
      AddLight(lightB);
      AddLight(lightC);
    }

    public override void SetCamera(Camera camera)
    {
      base.SetCamera(camera);

      // forcing lights to update
      InvalidateLights();
    }
  }
}
