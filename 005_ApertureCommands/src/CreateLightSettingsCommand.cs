/*
 * Adds settings tying a light to a lighting mode, invalidates the light, and returns an undo
 * command built from this command, the light and the new settings.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
  internal class CreateLightSettingsCommand : LightCommandBase
  {
    public CreateLightSettingsCommand(Light light, LightingMode lightingMode)
    {
      Description = "Create light settings";

      Light = light;
      LightingMode = lightingMode;
    }

    private Light Light { get; set; }

    private LightingMode LightingMode { get; set; }

    protected override Command DoCommand()
    {
      var lightSettings = new LightSettings(LightingMode, Light);
      Light.LightSettings.Add(lightSettings);
      Light.Invalidate();
      return new RemoveLightSettingsCommand2(this, Light, lightSettings);
    }
  }
}
