/*
 * Mirrors the current aperture along a direction fixed at construction, through
 * MirrorApertureCommand. It is offered only for custom openings and custom holes. It runs only
 * when the current aperture is an EmptyAperture; for any other aperture OnInitialize returns
 * without doing anything.
 */
using DralaVan;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Geom2D;

namespace ApertureCommands
{
  public class MirrorApertureCommand2 : ApertureCommandBase
  {
    private readonly Vector2D mirrorDirection;

    /// <param name="title">The menu entry's title, the name of the mirror axis.</param>
    public MirrorApertureCommand2(Vector2D mirrorDirection, string title)
    {
      this.mirrorDirection = mirrorDirection;
      this.Title = title;
    }

    protected override void OnInitialize()
    {
      EmptyAperture emptyAperture = Get.CurAperture as EmptyAperture;
      if (emptyAperture == null)
        return;
      new MirrorApertureCommand(CommandsStrings.MIRROR, emptyAperture, this.mirrorDirection).Invoke(true);
    }

    public override bool IsAvailable
    {


      get
      {
        Aperture curAperture = Get.CurAperture;
        if (curAperture == null)
          return false;
        if (curAperture.Type == ApertureTypes.CustomOpening || curAperture.Type == ApertureTypes.CustomHole)
          return true;
        return false;
      }
    }
  }
}
