using System;
using System.Collections.Generic;
using static Priteza.Framework.Get;

namespace SanitaryBrowser
{
  /// <summary>
  /// The property grid of the object dialogs: a PropertyGridControl whose root is the shown object.
  /// </summary>
  public class ObjectPropertyGrid : PropertyGridControl
  {
    public void ApplySkin()
    {
      SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());
      LoadNavigationIcons();
    }

    public void SelectObject(object selectedObject)
    {
      SetRootObject(selectedObject);
    }

    public void SetIDMObject(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject)
    {
      SetRootObject(idmObject);
    }
  }
}
