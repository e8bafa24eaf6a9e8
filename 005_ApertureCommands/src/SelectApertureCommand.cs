/*
 * Selects the aperture given at construction through ApertureSelectCommand2. The command is
 * offered only while that aperture is not already current.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;

namespace ApertureCommands
{
  public class SelectApertureCommand : ApertureCommandBase
  {
    private Aperture aperture;

    public SelectApertureCommand(Aperture aperture)
    {
      this.aperture = aperture;
    }

    protected override void OnInitialize()
    {
      new ApertureSelectCommand2(this.aperture).Invoke(true);
    }

    public override void Reset()
    {
      // After a reset the field is null, so the command is available whenever any aperture is
      // current.
      this.aperture = (Aperture) null;
    }

    public override bool IsAvailable
    {


      get
      {
        return this.aperture != Get.CurAperture;
      }
    }
  }
}
