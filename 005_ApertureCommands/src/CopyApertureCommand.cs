/*
 * Copies an aperture to the application clipboard. The aperture is the one passed to the
 * constructor, or the current aperture when none was passed or Reset has cleared it. Holes are
 * rebuilt from their separated shapes as new Hole objects with inner orientation; every other type
 * is duplicated by Copier.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands
{
  public partial class CopyApertureCommand : ApertureCommandBase
  {
    private Aperture sourceAperture;

    protected override void OnInitialize()
    {
      Priteza.Framework.Clipboard.Clipboard.SetData(this.CreateClipboardData());
    }

    public override void Reset()
    {
      base.Reset();
      // Clearing the field makes later runs fall back to the current aperture.
      this.sourceAperture = (Aperture) null;
    }

    public CopyApertureCommand()
    {
    }

    public CopyApertureCommand(Aperture aperture)
      : this()
    {
      this.sourceAperture = aperture;
    }

    private IClipboardData CreateClipboardData()
    {
      Aperture aperture = this.sourceAperture ?? Get.CurAperture;
      Aperture data;
      if (aperture.Type == ApertureTypes.Hole)
        data = (Aperture) new Hole(ShapeTools.GetSeparatedShapes((Shape) aperture.Shape, true), SurfaceOrientationType.Inner);
      else
        data = Copier.Copy(aperture);
      // The copy is cast to ISerializable for the clipboard payload, so an aperture type that does
      // not implement it would fail here with an invalid cast.
      return (IClipboardData) new ClipboardData((System.Runtime.Serialization.ISerializable) data);
    }

    public override bool IsAvailable
    {
      get
      {
        Aperture curAperture = Get.CurAperture;
        if (curAperture == null)
          return false;
        if (Get.UIManager.WorkMode != WorkModes.MoveRotateMirror)
          return false;
        if (!ApertureCommandBase.IsSupportedAperture(curAperture))
          return false;
        return true;
      }
    }
  }
}
