/*
 * Gives aperture menu commands one shared availability test, and subscribes each command instance
 * to the document manager so that closing the main document calls Reset on it.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Forms;

namespace ApertureCommands
{
  public abstract class ApertureCommandBase : MenuCommand
  {
    public static bool IsSupportedAperture(Aperture aperture)
    {
      if (aperture == null)
        return false;
      // Only a hole owned by a room floor is rejected here; every other non-null aperture passes.
      if (aperture.Type == ApertureTypes.Hole && aperture.Owner is Priteza.Datamodel.Architect.RoomFloor)
        return false;
      return true;
    }

    protected ApertureCommandBase()
    {
      Get.DocumentManager.OnCloseMainDocument += new DocumentManager.MainDocumentHandler(this.HandleCloseMainDocument);
    }

    private void HandleCloseMainDocument()
    {
      this.Reset();
    }
  }
}
