/*
 * Moves the room's current object to the next one in the room object list, skipping objects in the
 * current object's group when something outside it exists. The face is switched to the new
 * object's parent face. The returned command stores the previous object and face.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using System.Linq;

namespace ApertureCommands
{
	public class SelectNextObjectCommand : RoomCommandBase3
	{
		public SelectNextObjectCommand(string descr)
			: base(descr)
		{
			base.Considerable = false;
		}

		protected override Command DoCommand()
		{
			if (base.EffectiveRoom == null || base.EffectiveRoom.CurrentRoomObject == null)
			{
				return Command.DoNothing;
			}
			RoomObject currentRoomObject = base.EffectiveRoom.CurrentRoomObject;
			ConstructionFace constructionFace = base.EffectiveRoom.CurrentFace;
			RoomObject roomObject = FindNextObject(base.EffectiveRoom.CurrentRoomObject);
			base.EffectiveRoom.CurrentRoomObject = roomObject;
			base.EffectiveRoom.SetParentFaceAsCurrent(roomObject);
			// The object and face from before the change go into the returned command so the old
			// state can be restored.
			return new SetCurrentRoomObjectAndFaceCommand(this, currentRoomObject, constructionFace);
		}

		private RoomObject FindNextObject(RoomObject current)
		{
			RoomObject candidate = base.EffectiveRoom.RoomObjects.Next(current) as RoomObject;
			// Recursion moves past members of the current object's group, and the Any check stops
			// it looping forever when every object is in that group.
			if (candidate != null && candidate.Group != null && candidate.Group.Contains(base.EffectiveRoom.CurrentRoomObject) && base.EffectiveRoom.RoomObjects.Any((RoomObject other) => !candidate.Group.Contains(other)))
			{
				return FindNextObject(candidate);
			}
			return candidate;
		}
	}
}
