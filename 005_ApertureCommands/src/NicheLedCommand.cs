/*
 * Applies a niche LED location, fixed at construction, to the current aperture. Its enabled and
 * available checks match those of FloorOpeningCommand: a non-horizontal empty aperture that is
 * shown only when HasFloorFace finds a qualifying downward face.
 */
using Priteza.Datamodel.Architect.Apertures;
using static Priteza.Datamodel.Architect.Lights.LightTemplateProperties;
using Priteza.Framework;

namespace ApertureCommands
{
  public class NicheLedCommand : ApertureCommandBase
  {
    public NicheLedCommand(NicheLedLocations ledLocation)
    {
      this.LedLocation = ledLocation;
    }

    protected override void OnInitialize()
    {
      LightCommands.ApplyNicheLedLocations(Get.CurAperture, this.LedLocation);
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

    /// <summary>
    /// Set once in the constructor and read on each run.
    /// </summary>
    private NicheLedLocations LedLocation { get; set; }
  }
}
