/*
 * Shows an aperture in a chosen view mode. It selects the stored aperture if it differs from the
 * current one, switches to the move/rotate/mirror work mode when needed, and then changes the view
 * mode.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
  public sealed class ViewApertureCommand : ApertureCommandBase
  {
    /// <summary>
    /// This field is static and mutable, so every instance switches to the same shared view mode.
    /// </summary>
    public static ViewModes ApertureViewMode = ViewModes.ModelView;
    private Aperture aperture;

    protected override void OnInitialize()
    {
      if (Get.CurAperture != this.aperture)
        ApertureUtilities.SelectAperture(this.aperture, false);
      if (Get.UIManager.WorkMode != WorkModes.MoveRotateMirror)
        Get.UIManager.SwitchWorkMode(WorkModes.MoveRotateMirror);
      Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", (object) ViewApertureCommand.ApertureViewMode);
    }

    public override void Reset()
    {
      base.Reset();
      this.aperture = (Aperture) null;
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
