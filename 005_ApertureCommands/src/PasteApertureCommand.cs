/*
 * Switches to the tool that places apertures from the clipboard. The command is offered only when
 * the clipboard holds an Aperture or a subclass and a wall is current.
 */
using System;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
  public class PasteApertureCommand : ApertureCommandBase
  {
    protected override void OnInitialize()
    {
      Get.UIManager.SetCurrentToolType(ToolTypes.EditApertureIfClipboardContainsData);
    }

    public override bool IsAvailable
    {
      get
      {
        Type objectType = Clipboard.GetObjectType();
        if (objectType == null)
          return false;
        if (Get.CurWall == null)
          return false;
        Type c = typeof (Aperture);
        // An object of exactly the Aperture type returns true directly; any other type passes only
        // if it derives from Aperture.
        if (objectType != c)
          return objectType.IsSubclassOf(c);
        return true;
      }
    }
  }
}
