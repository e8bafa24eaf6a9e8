/*
 * Removes one settings entry from a light and invalidates the light; the returned command adds the
 * same entry back as the undo.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;

namespace ApertureCommands
{
	class RemoveLightSettingsCommand : LightCommandBase
	{
		public RemoveLightSettingsCommand(Light light, LightSettings lightSettings)
		{
			Description = "Create light settings";
			Light = light;
			LightSettings = lightSettings;
		}

		Light Light { get; set; }

		LightSettings LightSettings { get; set; }

		protected override Command DoCommand()
		{
			Light.LightSettings.Remove(LightSettings);
			Light.Invalidate();
			return new AddLightSettingsCommand(this, Light, LightSettings);
		}
	}
}
