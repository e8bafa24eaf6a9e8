/*
 * Moves the room's current object to the previous one in the room object list, skipping members of
 * the current object's group when an object outside it exists. The face is switched to the new
 * object's parent face, and the old object and face go into the returned command.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using System.Linq;

namespace ApertureCommands
{
	public class SelectPreviousObjectCommand : RoomCommandBase3
	{
		public SelectPreviousObjectCommand(string descr)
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
			RoomObject roomObject = FindPreviousObject(base.EffectiveRoom.CurrentRoomObject);
			base.EffectiveRoom.CurrentRoomObject = roomObject;
			base.EffectiveRoom.SetParentFaceAsCurrent(roomObject);
			return new SetCurrentRoomObjectAndFaceCommand(this, currentRoomObject, constructionFace);
		}

		/// <summary>
		/// Works like FindNextObject but steps backward with Prev.
		/// </summary>
		private RoomObject FindPreviousObject(RoomObject a)
		{
			RoomObject c = base.EffectiveRoom.RoomObjects.Prev(a) as RoomObject;
			// The group test always uses the object that was current at the start, since
			// CurrentRoomObject changes only after the search returns.
			if (c != null && c.Group != null && c.Group.Contains(base.EffectiveRoom.CurrentRoomObject) && base.EffectiveRoom.RoomObjects.Any((RoomObject b) => !c.Group.Contains(b)))
			{
				return FindPreviousObject(c);
			}
			return c;
		}
	}
}
