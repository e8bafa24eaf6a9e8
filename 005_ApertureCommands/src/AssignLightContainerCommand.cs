/*
 * Moves one light into or out of a light container as an undoable step. DoCommand reads the
 * light's current container and acts only when exactly one of the current and requested containers
 * is set. It returns a command for the opposite move as its undo. Assigning adds the container to
 * the document's list if it is absent, and unassigning drops the old container once it has no
 * lights left.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
	/// <summary>
	/// Назначить освещению контейнер освещения.
	/// </summary>
	class AssignLightContainerCommand : LightCommandBase
	{
		private LightContainer container;
		private Light curLight;

		#region Constructors
		public AssignLightContainerCommand(Light light, LightContainer container)
		{
			Description = "AssignLightContainer";

			this.curLight = light ?? throw new System.ArgumentNullException("light");
			this.container = container;
		}
		#endregion Constructors

		#region Command methods
		protected override Command DoCommand()
		{
			LightContainer prev = curLight.Container;

			if (prev == null)
			{
				// The light has no container and none is requested, so there is nothing to do or
				// undo.
				if (container == null)
					return DoNothing;

				container.InsertLight(curLight);

				if (!Priteza.Framework.Get.Document.LightContainers.Contains(container))
					Priteza.Framework.Get.Document.LightContainers.Add(container);

				return new AssignLightContainerCommand(curLight, null);
			}

			if (container == null)
			{
				// The old container is dropped from the document once its last light leaves, and
				// undo puts it back.
				prev.RemoveLight(curLight);

				if (prev.LightsCount == 0 && Priteza.Framework.Get.Document.LightContainers.Contains(prev))
					Priteza.Framework.Get.Document.LightContainers.Remove(prev);

				return new AssignLightContainerCommand(curLight, prev);
			}

			return DoNothing;
		}
		#endregion Command methods
	}
}
