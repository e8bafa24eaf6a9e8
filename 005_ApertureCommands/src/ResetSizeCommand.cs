/*
 * Resets the current room object to its default size and returns an undo command built from its
 * old width, height and thickness. The old values are read before ResetSize runs, and the change
 * is reported to ChangeManager.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
	public class ResetSizeCommand : RoomCommandBase3
	{
		public ResetSizeCommand(string descr)
			: base(descr)
		{
		}

		protected override Command DoCommand()
		{
			RoomObject roomObject = Get.CurRoomObject;
			if (roomObject == null)
			{
				return Command.DoNothing;
			}
			// These values must be captured before ResetSize, because the undo commands set them
			// back.
			double width = roomObject.Width;
			double height = roomObject.Height;
			double thickness = roomObject.Thickness;
			roomObject.ResetSize();
			ChangeManager.Invalidate(roomObject, ChangeAspect.Size);
			// Each Set command carries an old dimension, so undoing the reset restores the size it
			// had before.
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
			undoCumulativeCommand.Insert(new SetWidthCommand("", WorkModes.RoomObjects, width, true));
			undoCumulativeCommand.Insert(new SetHeightCommand("", WorkModes.RoomObjects, height));
			undoCumulativeCommand.Insert(new SetThicknessCommand("", WorkModes.RoomObjects, thickness));
			return undoCumulativeCommand;
		}
	}
}
