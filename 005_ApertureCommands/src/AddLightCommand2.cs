/*
 * Adds a given light to the document's light collection and makes it the current light, returning
 * an undo command built from this command, the previously current light and the new one. Nothing
 * is added without a connector or a current room.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
  internal class AddLightCommand2 : LightCommandBase
  {
    private readonly Light _light;
    private readonly AbstractConnector connector;
    private readonly bool roomAfterwards;

    public AddLightCommand2(Light light, AbstractConnector connector, bool roomAfterwards = false)
    {
      Description = CommandsStrings.CREATE_LIGTH;
      _light = light;
      this.connector = connector;
      this.roomAfterwards = roomAfterwards;
    }

    protected override Command DoCommand()
    {

      if (connector == null)
        return DoNothing;

      if (Get.CurRoom == null)
        return DoNothing;

      // A light already in the collection is only selected, so the same light is never added
      // twice.
      if(Get.Document.Lights.Contains(_light))
      {
        new LightSelectCommand(_light).Invoke(true);
        return DoNothing;
      }

      var curLigth = ((MultiselectCollection<Light>)Get.Document.Lights).Current;

      Get.Document.Lights.Add(_light);

      // Unless roomAfterwards is set, the new light is made visible through an undoable command
      // and given 1600 lumens before it becomes current.
      if(!roomAfterwards)
      {
        new LightVisibilityCommand(_light,true,false).InvokeWithUndo(true);
        _light.IntensityLumen = 1600;
      }
      Get.CurLight = _light;
      ((MultiselectCollection<Light>)Get.Document.Lights).DeselectAll();
      ChangeManager.Invalidate(_light, ChangeAspect.Basic);

      return new RemoveLightCommand2(this, curLigth, _light);
    }
  }
}
