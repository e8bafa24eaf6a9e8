/*
 * Builds a portal light for a non-null aperture when constructed and gives the base creation
 * command a zero location. On execution it does nothing for hollows or apertures owned by a mural;
 * otherwise the base command runs.
 */
using System;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;

namespace ApertureCommands
{
  internal class CreatePortalLightCommand : CreateLightBase
  {
    public CreatePortalLightCommand(Aperture aperture) : base(Point2D.Zero)
    {
      if (aperture == null)
        throw new ArgumentNullException("aperture");

      Considerable = false;
      var portalLight = new PortalLight(aperture, aperture.Document);
      this.CreatedLight = portalLight;
    }

    protected override Command DoCommand()
    {
      var light = CreatedLight as PortalLight;
      if (light == null)
        return DoNothing;
      if (light.Aperture as Hollow != null)
        return DoNothing;
      if (light.Aperture.Owner as Mural != null)
        return DoNothing;
      return base.DoCommand();
    }
  }
}
