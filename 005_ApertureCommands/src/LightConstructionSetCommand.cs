/*
 * Rebuilds the current mural from a stored list of construction faces. The old faces are
 * invalidated and cleared, the saved ones are added back, an optional connector is restored, and
 * the light construction is reapplied before a geometry change is signaled. It acts on
 * Get.CurMural rather than a stored mural, so that mural must be the intended one when the command
 * runs.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;

namespace ApertureCommands
{
	/// <summary>
	/// Command that restores the faces and the placement of the current mural.
	/// </summary>
	internal class LightConstructionSetCommand : UndoCommand
	{
		private readonly List<ConstructionFace> faces;
		private readonly LightConstruction lightConstruction;
		private AbstractConnector connector;

		/// <summary>
		/// Passes a null connector, which leaves the mural's current connector in place.
		/// </summary>
		public LightConstructionSetCommand(Command parent, List<ConstructionFace> faces,
		                                   LightConstruction lightConstruction)
			: this(parent, faces, lightConstruction, null)
		{
		}

		public LightConstructionSetCommand(Command parent, List<ConstructionFace> faces,
		                                   LightConstruction lightConstruction, AbstractConnector connector)
			: base(parent)
		{
			this.faces = faces;
			this.lightConstruction = lightConstruction;
			this.connector = connector;
		}

		protected override Command DoCommand()
		{
			Mural mural = Get.CurMural;
			bool isVertical;

			// Each old face is invalidated before the list is cleared, while it can still be
			// reached.
			foreach (ConstructionFace face in mural.Faces)
			{
				ChangeManager.Invalidate(face, ChangeAspect.ParentChild);
			}

			mural.Faces.Clear();
			foreach (ConstructionFace face in faces)
			{
				mural.Faces.Add(face);
			}

			if (connector != null)
			{
				mural.Connector = connector;
			}

			isVertical = mural is VerticalMural;
			lightConstruction.SetTo(mural, isVertical, true, true);
			// Only non-vertical murals take their mounting height from the light construction.
			if (!isVertical)
			{
				mural.GlobalMountingHeight = lightConstruction.MountingHeight;
			}

			ChangeManager.Invalidate(mural, ChangeAspect.Geometry);
			return base.DoCommand();
		}
	}
}
