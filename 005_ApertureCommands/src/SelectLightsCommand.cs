using System.Collections.Generic;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;

namespace ApertureCommands
{
	/// <summary>
	/// Command for making selection of lights.
	/// </summary>
	public sealed class SelectLightsCommand : LightCommandBase
	{
		#region Constructors
		/// <summary>
		/// Создает новый экземпляр класса <see cref="SelectLightsCommand"/>.
		/// </summary>
		/// <param name="lights">Новый список выделенных освещений.</param>
		public SelectLightsCommand(ICollection<Light> lights)
		{
			Considerable = false;
			if (lights == null)
				throw new System.ArgumentNullException("lights");

			Lights = lights;
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Получает список выделяемых освещений.
		/// </summary>
		/// <value>The lights.</value>
		private ICollection<Light> Lights { get; set; }
		#endregion Properties

		#region Command methods
		/// <summary>
		/// Выполнить команду.
		/// </summary>
		protected override Command DoCommand()
		{
			// The old selection is copied before DeselectAll so undo can restore it.
			ICollection<Light> selecteds = new List<Light>(Priteza.Framework.Get.Document.Lights.Selected);

			//Deselect all before
			Priteza.Framework.Get.Document.Lights.DeselectAll();

			//Highlight new objects
			foreach (Light light in Lights)
			{
				Priteza.Framework.Get.Document.Lights.Select(light);
			}

			return new SelectLightsCommand(selecteds);
		}
		#endregion Command methods
	}
}
