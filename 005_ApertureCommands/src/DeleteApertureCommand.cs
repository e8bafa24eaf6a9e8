/*
 * Deletes either the aperture given to the constructor or, when none was given, the current
 * aperture, through ApertureUtilities. Reset drops the stored aperture, and the base class calls
 * Reset when the main document closes.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;

namespace ApertureCommands
{
  public partial class DeleteApertureCommand : ApertureCommandBase
  {
    private Aperture apertureToDelete;

    protected override void OnInitialize()
    {
      if (this.apertureToDelete != null)
        ApertureUtilities.DeleteAperture(this.apertureToDelete);
      else
        ApertureUtilities.DeleteCurrentAperture();
    }

    public override void Reset()
    {
      base.Reset();
      this.apertureToDelete = (Aperture) null;
    }

    public DeleteApertureCommand()
    {
    }

    public DeleteApertureCommand(Aperture aperture)
      : this()
    {
      this.apertureToDelete = aperture;
    }

    public override bool IsAvailable
    {


      get
      {
        ITool activeTool = UIManager.GetActiveTool();
        // A missing active tool is treated the same as a tool that handles the Delete key itself;
        // in both cases the command stays unavailable.
        bool toolHandlesDelete = activeTool == null || activeTool.HandlesDeleteKeyItself;
        if (Get.CurAperture == null || toolHandlesDelete)
          return false;
        if (!ApertureCommandBase.IsSupportedAperture(Get.CurAperture))
          return false;
        return true;
      }
    }
  }
}
