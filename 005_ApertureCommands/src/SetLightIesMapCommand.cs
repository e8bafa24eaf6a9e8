/*
 * Assigns an IES light map to a light through the light-setting base. It adjusts a spot light's
 * cone to match and returns a command that restores the earlier map.
 */
using DralaVan;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Установить ies-карту для освещения.
	/// </summary>
	class SetLightIesMapCommand : LightSettingCommand
	{
		private readonly IesLightMap map;

		#region Constructors
		/// <summary>
		/// Конструктор SetLightIesMapCommand.
		/// </summary>
		/// <param name="map">Карта.</param>
		public SetLightIesMapCommand(IesLightMap map, Light light, bool transactionCommand) : base(light, transactionCommand)
		{
			Description = CommandsStrings.SET_LIGTH_IES_MAP;
			this.map = map;
		}

		public SetLightIesMapCommand(IesLightMap map, bool transactionCommand) : base(transactionCommand)
		{
			Description = CommandsStrings.SET_LIGTH_IES_MAP;
			this.map = map;
		}
		#endregion Constructors

		protected override Command ApplyChange(Light light)
		{
			// The old map is copied before it is replaced; a light with no map yields null, so the
			// undo clears the map.
			IesLightMap prevMap = light.IesMap?.Copy();

			light.IesMap = map;

			// For a spot light, Cutoff follows the map's largest angle, or is set to 20 when the
			// map is cleared; other light types keep their settings.
			if (light is SpotLight)
			{
				if (map != null)
				{
					// Установить угол освещения по кривой распределения.
					double maxAngle = map.GetMaxAngle();
					((SpotLight)light).Cutoff = maxAngle;
				}
				else
				{
					((SpotLight)light).Cutoff = 20;
				}
			}
			ChangeManager.Invalidate(light, ChangeAspect.Document);
			return new SetLightIesMapCommand(prevMap, light, PreviousAutoSettings);
		}
	}
}
