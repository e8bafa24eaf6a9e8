/*
 * Renames the current aperture to the name stored by SetApertureName. Until that method is called,
 * the stored name is null and is passed on as null.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Geom2D;

namespace ApertureCommands
{
  public class NamedApertureCommand : ApertureCommandBase
  {
    private string apertureName;

    protected override void OnInitialize()
    {
      _ = Get.CurLevel.CurrentAperture;
      ApertureUtilities.RenameAperture(this.apertureName);
    }

    public void SetApertureName(string name)
    {
      this.apertureName = name;
    }

    public override bool IsAvailable
    {
      get
      {
        return Get.CurAperture != null;
      }
    }
  }
}
