/*
 * On undo, first runs the base undo and then restores the door's element parameters. Each saved
 * element is paired with the first element of the same type on the door that has not yet been
 * matched, so the pairing is one to one and follows the order of the list.
 */
using System;
using System.Collections.Generic;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;

namespace ApertureCommands
{
	internal sealed class DoorElementsUndoCommand : UndoCommand
	{
		private DoorAperture Door { get; set; }

		private List<ApertureElement> OriginalElements { get; set; }

		public DoorElementsUndoCommand(DoorAperture aperture, List<ApertureElement> originalElements, Command command)
			: base(command)
		{
			if (aperture == null)
			{
				throw new ArgumentNullException("door");
			}
			if (originalElements == null)
			{
				throw new ArgumentNullException("originalElements");
			}
			this.Door = aperture;
			this.OriginalElements = originalElements;
		}

		protected override void DoUndo()
		{
			base.DoUndo();
			List<ApertureElement> list = new List<ApertureElement>();
			foreach (ApertureElement originalElement in this.OriginalElements)
			{
				foreach (ApertureElement elementsOfType in this.Door.GetElementsOfType(originalElement))
				{
					// Two saved handles, for example, go to the first and second handle. A saved
					// element with no unmatched partner is skipped.
					if (!list.Contains(elementsOfType))
					{
						originalElement.CopyParameters(elementsOfType);
						list.Add(elementsOfType);
						break;
					}
				}
			}
		}
	}
}
