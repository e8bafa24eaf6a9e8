/*
 * Removes every room object from the effective room, one at a time, and gathers the undo step for
 * each removal into one cumulative command. Groups are removed through RemoveGroupCommand and
 * single objects through CreateRemoveRoomObjectCommand. Two placement flags on
 * CabinetPlacementBase are switched on for the whole loop and always switched off again in the
 * finally block.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;

namespace ApertureCommands
{
	internal class DeleteAllRoomObjectsCommand : RoomCommandBase3
	{
		public DeleteAllRoomObjectsCommand(string description)
			: base(description)
		{
		}

		protected override Command DoCommand()
		{
			if(EffectiveRoom == null)
				return DoNothing;

			var cumCommand = new UndoCumulativeCommand(this);
			var currentObject = EffectiveRoom.RoomObjects.Current;
			// The count is taken up front because the list shrinks as objects go; each pass
			// removes index 0 and stops early if the list is already empty.
			int count = EffectiveRoom.RoomObjects.Count;

			CabinetPlacementBase.UseMirroredLayout = true;
			CabinetPlacementBase.AllowOverlap = true;
			try
			{
				for(int i = 0; i < count; i++)
				{
					if(EffectiveRoom.RoomObjects.Count == 0)
						return cumCommand;

					var roomElement = EffectiveRoom.RoomObjects[0];
					if(roomElement == null)
						return cumCommand;

					// Removing an Impact forces a full layout update.
					if(roomElement is Impact)
						Get.SaniSelector.LayoutManager.NeedFullUpdate = true;

					// Special case - this is a group object
					cumCommand.Insert(roomElement.Group != null
						? new RemoveGroupCommand(roomElement.Group).Perform()
						: CreateRemoveRoomObjectCommand(roomElement, false, -1, null, true, true));
					// After each removal, a selection command for the object that was current at
					// the start is added to the cumulative command.
					cumCommand.Add(new PointerSelectCommand(currentObject));

					ChangeManager.Invalidate(roomElement, ChangeAspect.Remove);
				}
			}
			finally
			{
				CabinetPlacementBase.UseMirroredLayout = false;
				CabinetPlacementBase.AllowOverlap = false;
			}

			return cumCommand;
		}
	}
}
