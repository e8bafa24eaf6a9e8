/*
 * Sets a light's global-illumination source flag through the light-setting command base, which
 * calls ApplyChange for each light. One constructor targets a given light, and the other passes
 * only the transaction flag to the base.
 */
using DralaVan;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;

namespace ApertureCommands
{
	/// <summary>
	/// Класс команды установки освещению флага источника света.
	/// </summary>
	class SetLightGiSourceCommand : LightSettingCommand
	{
		private readonly bool giSource;

		#region Constructors
		/// <summary>
		/// Конструктор SetLightGiSourceCommand.
		/// </summary>
		/// <param name="gi">True, если есть GI.</param>
		public SetLightGiSourceCommand(bool gi, Light light, bool transactionCommand) : base(light,transactionCommand)
		{
			Description = CommandsStrings.SET_LIGTH_IS_GI_SOURCE;
			giSource = gi;
		}

		public SetLightGiSourceCommand(bool value, bool transactionCommand) : base(transactionCommand)
		{
			Description = CommandsStrings.SET_LIGTH_IS_GI_SOURCE;
			giSource = value;
		}
		#endregion Constructors

		protected override Command ApplyChange(Light light)
		{
			light.IsGiSource = giSource;
			// The undo command holds the opposite flag value.
			return new SetLightGiSourceCommand(!giSource, light, PreviousAutoSettings);
		}
	}
}
