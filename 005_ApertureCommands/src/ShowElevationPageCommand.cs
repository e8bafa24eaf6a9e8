/*
 * Opens the elevation page for the selected elevation mark. IsElevationMarkSelected gates the
 * command: the draft-element manager must be in overview mode, and the current element must be a
 * visible elevation mark.
 */
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI;

namespace ApertureCommands
{
  public class ShowElevationPageCommand : DraftElementCommandBase
  {
    protected override void OnInitialize()
    {
      ShowElevationPageCommand.ShowElevationPage2();
    }

    public static bool IsElevationMarkSelected()
    {

      if (DraftElementManager.Mode != DraftElementsMode.Overview)
        return false;
      DraftElement curDraftElement = Get.CurDraftElement;
      if (curDraftElement == null || !curDraftElement.Visible)
        return false;
      return curDraftElement is ElevationMark;
    }

    /// <summary>
    /// Does not check the overview mode; it needs only a visible current elevation mark and
    /// otherwise returns without action.
    /// </summary>
    public static void ShowElevationPage2()
    {
      ElevationMark curDraftElement = Get.CurDraftElement as ElevationMark;
      if (curDraftElement == null || !curDraftElement.Visible)
        return;
      // The new associated mode keeps the mark's work mode category and pairs the mark's elevation
      // data with the elevation view mode.
      Get.OperationManager.Execute("UserControl Output::ShowElevationPage(AssociatedMode)", (object) new AssociatedMode((Priteza.Datamodel.Common.AbstractChild) curDraftElement.ElevationData, curDraftElement.AssociatedMode.WorkModeCategory, (int)ViewModes.ElevationView));
    }

    public override bool IsEnabled
    {
      get
      {
        return ShowElevationPageCommand.IsElevationMarkSelected();
      }
    }

    public override bool IsAvailable
    {
      get
      {
        return this.IsEnabled;
      }
    }
  }
}
