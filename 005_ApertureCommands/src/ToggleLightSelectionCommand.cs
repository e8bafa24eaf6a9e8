/*
 * Toggles the selection of a light together with all lights of its container, and updates the
 * document's current light. The group is fixed at construction, and the returned undo is a toggle
 * of the same group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Класс для переключения выделения освещения и установки текущего освещения.
	/// </summary>
	internal class ToggleLightSelectionCommand : LightCommandBase
	{
		#region Constructors
		internal ToggleLightSelectionCommand(Light currentLight)
		{
			if (currentLight == null)
			{
				throw new ArgumentNullException("curLight");
			}

			Considerable = false;
			CurLight = currentLight;

			List<Light> lights;
			if (CurLight.Container == null)
			{
				lights = new List<Light>();
				lights.Add(CurLight);
			}
			else
			{
				lights = CurLight.Container.GetLights();
			}

			Lights = lights;
		}

		private ToggleLightSelectionCommand(List<Light> xlights)
		{
			if (xlights == null)
			{
				throw new ArgumentNullException("lights");
			}

			Considerable = false;
			Lights = xlights;
		}
		#endregion Constructors

		#region Properties
		public Light CurLight { get; set; }

		private List<Light> Lights { get; set; }
		#endregion Properties

		#region Command methods
		protected override Command DoCommand()
		{
			ICollection<Light> selectedLights = Priteza.Framework.Get.Document.Lights.Selected;

			// With nothing selected, the whole group and the document's current light are added.
			if (!selectedLights.Any())
			{
				foreach (Light l in Lights)
				{
					selectedLights.Add(l);
				}

				selectedLights.Add(Priteza.Framework.Get.Document.Lights.Current);
			}
			else 
			{
				// The group's first light decides the direction: if it is selected the whole group
				// is deselected, otherwise the whole group is selected.
				if (selectedLights.Contains(Lights[0]))
				{
					foreach (Light l in Lights)
					{
						selectedLights.Remove(l);
					}
				}
				else
				{
					foreach (Light l in Lights)
					{
						selectedLights.Add(l);
					}
				}
			}

			// The current light becomes the group's first light if that light is selected,
			// otherwise the first remaining selected light; with nothing selected it stays
			// unchanged. For a container of A, B and C, toggling off moves Current to another
			// selected light if there is one.
			if (selectedLights.Contains(Lights[0]))
			{
				Priteza.Framework.Get.Document.Lights.Current = Lights[0];
			}
			else if (selectedLights.Count > 0)
			{
				Priteza.Framework.Get.Document.Lights.Current = selectedLights.FirstOrDefault();
			}

			ChangeManager.Invalidate(Lights[0], ChangeAspect.Document);

			return new ToggleLightSelectionCommand(Lights);
		}
		#endregion Command methods
	}
}
